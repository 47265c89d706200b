// Stand-in for UnityEngine.Camera: renders nothing; a plain pinhole (or orthographic) projection from
// its transform's position and rotation over the whole Screen (Screen.width x Screen.height).
// Screen points are pixels from the bottom left with z the distance in front of the camera.
// Camera.main is the first enabled camera on an active object tagged "MainCamera". Description data:
//   "Camera": { "fieldOfView": 60, "nearClipPlane": 0.3, "farClipPlane": 1000, "orthographic": false, "orthographicSize": 5, "depth": 0 }
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_NearClipPlane = 0.3f;
        [SerializeField] float m_FarClipPlane = 1000f;
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_Depth;

        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
        public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        // Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
        Vector2 Half
        {
            get
            {
                float h = m_Orthographic ? m_OrthographicSize : Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
                return new Vector2(h * aspect, h);
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = Half;
            float scale = m_Orthographic ? 1f : v.z;
            return new Vector3((v.x / (half.x * scale) + 1) * 0.5f, (v.y / (half.y * scale) + 1) * 0.5f, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = Half;
            float scale = m_Orthographic ? 1f : position.z;
            var v = new Vector3((position.x * 2 - 1) * half.x * scale, (position.y * 2 - 1) * half.y * scale, position.z);
            return transform.position + transform.rotation * v;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }
}
