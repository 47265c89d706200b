// Stand-ins for UnityEngine's renderers and effects: Renderer, MeshRenderer, SkinnedMeshRenderer,
// MeshFilter, LineRenderer, TrailRenderer, ParticleSystem, Light, the legacy Animation and
// StaticBatchingUtility. They draw nothing and hold the values scripts set. A renderer's materials
// are its "materials" data (asset names); with none listed it has one blank material. As in Unity,
// reading material / materials gives this renderer its own copies, sharedMaterial(s) the assets
// themselves. A ParticleSystem plays while its object is active, from the start if main.playOnAwake,
// else from Play, until Stop; it never ends by itself.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        [SerializeField] int m_SortingOrder;
        bool instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
        /// <summary>
        /// These bounds are only a box the size of the lossy scale, centred on the position, and
        /// they ignore any mesh. In Unity they are the world-space box around what the renderer
        /// draws.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        public Material[] sharedMaterials
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material { name = "Default-Material" } };
                return m_Materials.ToArray();
            }
            set { m_Materials = value.ToArray(); instanced = false; }
        }

        public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials = new[] { value }; } }

        public Material[] materials
        {
            get
            {
                Material[] shared = sharedMaterials;
                if (!instanced) m_Materials = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
                instanced = true;
                return m_Materials.ToArray();
            }
            set { sharedMaterials = value; }
        }

        public Material material { get { return materials[0]; } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer { }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[0];
        public Color startColor = Color.white;

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { System.Array.Resize(ref m_Positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public void Clear() { }
    }

    public class ParticleSystem : Component
    {
        [System.Serializable]
        public class MainModule
        {
            public float duration = 5f;
            public bool loop = true;
            public bool playOnAwake = true;
            public Color startColor = Color.white;
        }

        [SerializeField] MainModule m_Main = new MainModule();
        bool? playing;

        public MainModule main { get { return m_Main; } }
        public bool isPlaying { get { return (playing ?? m_Main.playOnAwake) && gameObject.activeInHierarchy; } }
        public bool isStopped { get { return !isPlaying; } }

        /// <summary>
        /// Play() and Stop() without an argument act on this system only. In Unity, the
        /// parameterless calls default to including child systems.
        /// </summary>
        public void Play() { playing = true; }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.Play(); }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.Stop(); }
        /// <summary>
        /// After Pause, isStopped reads true in this stub. In Unity, a paused system is neither
        /// playing nor stopped.
        /// </summary>
        public void Pause() { playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }

        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
    }

    public enum LightType { Spot, Directional, Point, Area }

    public class Light : Behaviour
    {
        public LightType type = LightType.Directional;
        public Color color = Color.white;
        public float range = 10f;
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    /// <summary>The legacy Animation component: holds its clip and a playing flag.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        string playingName;

        public bool isPlaying { get { return playingName != null && isActiveAndEnabled; } }
        public bool Play() { playingName = clip != null ? clip.name : ""; return true; }
        public bool Play(string animation) { playingName = animation; return true; }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { playingName = null; }
    }
}
