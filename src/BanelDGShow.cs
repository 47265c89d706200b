/*
 * Component whose enable hook runs no code.
 */
using UnityEngine;
using DG.Tweening;

public class BanelDGShow : MonoBehaviour
{
    private void OnEnable()
    {
    }
}
