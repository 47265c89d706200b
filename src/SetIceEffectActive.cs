/*
 * Fades the tint of a set of mesh materials once a countdown runs out, and restores the colours
 * when disabled. OnEnable saves each renderer's first-material _TintColor and resets the timer to
 * life. Update counts down and, once the timer passes zero, lowers the tints every frame.
 * OnDisable writes the saved colours back, so the next enable starts from the original look.
 */
using UnityEngine;

public class SetIceEffectActive : MonoBehaviour
{
    public MeshRenderer[] meshRenderer_Materials;
    public Color[] co;
    public float life;
    float curLife;
    public float destroyTime;

    private bool isChangeColor;
    /// <summary>
    /// Working channels shared by all renderers; OnEnable leaves them holding the last renderer's
    /// colour.
    /// </summary>
    float r, g, b, a;
    void OnEnable()
    {
        co = new Color[meshRenderer_Materials.Length];
        isChangeColor = false;
        curLife = life;
        for (int i = 0; i < meshRenderer_Materials.Length; i++)
        {
            co[i] = meshRenderer_Materials[i].materials[0].GetColor("_TintColor");
            r = meshRenderer_Materials[i].materials[0].GetColor("_TintColor").r;
            g = meshRenderer_Materials[i].materials[0].GetColor("_TintColor").g;
            b = meshRenderer_Materials[i].materials[0].GetColor("_TintColor").b;
            a = meshRenderer_Materials[i].materials[0].GetColor("_TintColor").a;
        }

    }

    void OnDisable()
    {
        for (int i = 0; i < meshRenderer_Materials.Length; i++)
        {
            meshRenderer_Materials[i].materials[0].SetColor("_TintColor", co[i]);
        }
    }

    void Update()
    {
        // At normal speed scaled time is used; at any other scale, including a pause, real time is
        // used, so the countdown still ends.
        if (Time.timeScale == 1)
        {
            curLife -= Time.deltaTime;
        }
        else
        {
            curLife -= Time.unscaledDeltaTime;
        }

        if (curLife < 0)
        {
            SetChangeColor();
        }
    }
    public void SetChangeColor()
    {
        for (int i = 0; i < meshRenderer_Materials.Length; i++)
        {

            // Each channel stops at zero once it reaches it; RGB drops 0.5 and alpha 1 per second
            // of frame time, e.g. alpha 1 reaches 0 after about one second.
            if (r <= 0)
                r = 0f;
            else
                r = meshRenderer_Materials[i].materials[0].GetColor("_TintColor").r - Time.deltaTime * 0.5f;
            if (g <= 0)
                g = 0;
            else
                g = meshRenderer_Materials[i].materials[0].GetColor("_TintColor").g - Time.deltaTime * 0.5f;
            if (b <= 0)
                b = 0;
            else
                b = meshRenderer_Materials[i].materials[0].GetColor("_TintColor").b - Time.deltaTime * 0.5f;
            if (a <= 0)
                a = 0;
            else
                a = meshRenderer_Materials[i].materials[0].GetColor("_TintColor").a - Time.deltaTime;

            meshRenderer_Materials[i].materials[0].SetColor("_TintColor", new Color(r, g, b, a));
        }
    }
}
