/*
 * Defines three equipment slots, Shoulders, Bracers and Boots, numbered 0 to 2.
 */
namespace InventoryContexts
{
    public enum Slot
    {
        Shoulders = 0,
        Bracers = 1,
        Boots = 2,
    }
}
