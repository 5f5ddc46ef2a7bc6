// Stand-in for UnityEngine.LayerMask, written for this project. Built-in layers: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI; the project's own layers default to 8 Player, 9 Wall, 10 AirWall, and the host program names (or renames) layers with LayerMask.SetLayerName.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] _names = CreateDefaultNames();

        static string[] CreateDefaultNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Player";
            names[9] = "Wall";
            names[10] = "AirWall";
            return names;
        }

        /// <summary>The layer with this name, or -1.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            for (int i = 0; i < 32; i++)
                if (_names[i] == layerName) return i;
            return -1;
        }

        /// <summary>
        /// Host set-up (no Unity member; the editor's tag manager does this): names a layer, as the project's settings
        /// would. A name given to another layer before moves here; null or "" clears the layer's name.
        /// </summary>
        public static void SetLayerName(int layer, string name)
        {
            if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException("layer", "A layer is a number from 0 to 31.");
            if (!string.IsNullOrEmpty(name))
                for (int i = 0; i < 32; i++)
                    if (_names[i] == name) _names[i] = null;
            _names[layer] = string.IsNullOrEmpty(name) ? null : name;
        }
    }
}
