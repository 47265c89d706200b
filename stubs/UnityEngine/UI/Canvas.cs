// Stand-in for UnityEngine.Canvas and CanvasGroup (Unity's UI module): they keep their
// values; nothing is drawn. CanvasGroup.interactable is honoured by Selectable.IsInteractable.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField] int m_SortingOrder;
        [SerializeField] bool m_OverrideSorting;

        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        public bool overrideSorting { get { return m_OverrideSorting; } set { m_OverrideSorting = value; } }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_IgnoreParentGroups;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
    }
}
