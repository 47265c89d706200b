// Stand-in for UnityEngine.LayerMask: the layers the game names, by their usual numbers.
namespace UnityEngine
{
    [System.Serializable]
    public struct LayerMask
    {
        /// <summary>
        /// Layer names are fixed here; Unity reads them from project settings.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Ground", "Enemy", "Trigger", "Talk" };
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        public static int NameToLayer(string layerName)
        {
            int i = System.Array.IndexOf(names, layerName);
            return layerName == "" ? -1 : i;
        }
    }
}
