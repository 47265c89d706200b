/*
 * Holds a guide step number and three transforms, editable in the Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class GuideEvent
{
    public int guideStep;

    public Transform btn;
    public Transform btnTop;
    public Transform btnPa;
}
