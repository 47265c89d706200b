// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic, Text, Image and RawImage (Unity's UI module):
// components that keep what they would show (text, sprite, texture, color, fill) and draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static Material defaultGraphicMaterial;

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public virtual Material defaultMaterial { get { return defaultGraphicMaterial ?? (defaultGraphicMaterial = new Material { name = "Default UI Material" }); } }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }

        /// <summary>
        /// This gives null here, and the overrides below also give null when there is no picture.
        /// Unity falls back to a white texture.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }

        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        [SerializeField] Sprite m_Sprite;
        [System.NonSerialized] Sprite m_OverrideSprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
        public Type type { get { return m_Type; } set { m_Type = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }

        /// <summary>Sizes the RectTransform to the shown sprite's pixel size.</summary>
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            // Unity divides the sprite's size by its pixels-per-unit ratio and sets anchorMax to
            // anchorMin. This stub uses the raw sprite rect and leaves the anchors as they are.
            if (s != null) rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public override Texture mainTexture { get { return m_Texture; } }

        /// <summary>Sizes the RectTransform to the texture's pixel size times the shown uv part.</summary>
        public override void SetNativeSize()
        {
            if (m_Texture != null) rectTransform.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
        }
    }
}
