/*
 * Holds shared price and timer constants and picks the level-up price by level band.
 */
using UnityEngine;

public class CommonData : MonoBehaviour 
{
    public static int oneshotItemCoin = 400;
    public static int randomItemCoin = 1000;
    public static int rewardRetryCash = 10;
    public static int friendpointCooltime = 86400;
    private static int randomLevelupCash1 = 30;
    private static int randomLevelupCash2 = 50;
    private static int randomLevelupCash3 = 70;

    /// <summary>
    /// Level 10 or below costs 30, levels 11 to 20 cost 50, and higher levels cost 70.
    /// </summary>
    public static int GetRandomLevelUpCash(int level)
    {
        if (level <= 10)
        {
            return randomLevelupCash1;
        }
        else if (level <= 20)
        {
            return randomLevelupCash2;
        }
        return randomLevelupCash3;
    }
}
