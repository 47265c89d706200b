// Stand-ins for Unity's asset types. Art is blank here: a Sprite, Texture, AudioClip, Material or
// Mesh only carries its name and the values scripts set on it. TextAsset holds the text of
// a file under Assets/Resources.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Shader.Find answers a new shader for any name, where Unity gives null for one it cannot
    /// find. Sprite.bounds is always a one-unit square whatever the texture. Mesh.CombineMeshes
    /// does nothing. Matrix4x4 holds no elements, so identity carries none of the diagonal ones
    /// Unity's has.
    /// </summary>
    public class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D();
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); } }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            color = source.color;
            mainTexture = source.mainTexture;
            shader = source.shader;
            name = source.name;
        }

        public void SetFloat(string property, float value) { properties[property] = value; }
        public float GetFloat(string property) { return properties.TryGetValue(property, out object v) ? (float)v : 0f; }
        public void SetInt(string property, int value) { properties[property] = value; }
        public void SetColor(string property, Color value) { properties[property] = value; if (property == "_Color") color = value; }
        public Color GetColor(string property) { return properties.TryGetValue(property, out object v) ? (Color)v : color; }
    }

    public class Mesh : Object
    {
        public void CombineMeshes(CombineInstance[] combine) { }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public struct Matrix4x4
    {
        public static Matrix4x4 identity { get { return new Matrix4x4(); } }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; } = "";
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }
}
