using UnityEngine;
using System;

/// <summary>
/// 隐藏
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class HideAttribute : PropertyAttribute
{

}
