// Stand-in for Unity's LayerMask (bit mask of layers; layer names of the project's layer table).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers plus the project's named layers (GUI = 10 is the layer the code
        // also uses by number for UI models and the GUI camera's raycasts).
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "World", 8 }, { "GUI", 10 }, { "missionMap", 13 }, { "guideGUI", 14 }, { "guideMidGUI", 17 },
        };

        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
