/*
 * Assigns fixed draw orders to a list of UI panels, so each panel's non-UI renderers draw above
 * its own canvas and below the next panel's canvas. Start gives panel i canvas order 2i and its
 * renderers 2i + 1. It records the renderer order per panel so renderers created later can be
 * given the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIDepth : MonoBehaviour
{
    public static UIDepth self;

    public RectTransform[] panelRTFs;

    public Dictionary<RectTransform, int> panelRenderOrderDic = new Dictionary<RectTransform, int>();

    void Awake()
    {
        self = this;
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            Canvas canvas = panelRTFs[i].GetComponent<Canvas>();

            if (panelRTFs[i].GetComponent<GraphicRaycaster>() == null)
            {
                panelRTFs[i].gameObject.AddComponent<GraphicRaycaster>();
            }
            canvas.overrideSorting = true;//排序方式：重写顺序  

            // Example: panel 1 gets canvas order 2 and renderers 3, below panel 2's canvas at 4.
            // Each entry must carry a Canvas.
            canvas.sortingOrder = 2 * i;
            Renderer[] renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);

            int depth = 2 * i + 1;
            for (int j = 0; j < renders.Length; j++)
            {
                renders[j].sortingOrder = depth;
            }

            panelRenderOrderDic.Add(panelRTFs[i], depth);
        }
    }

    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders)
    {
        // The dictionary indexer throws if panelRTF was not in panelRTFs when Start ran.
        int depth = panelRenderOrderDic[panelRTF];
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = depth;
        }
    }
}
