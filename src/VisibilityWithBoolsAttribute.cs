/*
 * Multi-bool form of the visibility attribute: takes several bool member names through params,
 * with the flag first because a params array must come last.
 */
using UnityEngine;
using System;

/// <summary>
/// 随着布尔类型参数的变化决定显隐(用于数组)
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolsAttribute : PropertyAttribute
{
    public bool isShowWithTrue;
    public string[] boolNames;

    public VisibilityWithBoolsAttribute(bool isShowWithTrue, params string[] boolNames)
    {
        this.isShowWithTrue = isShowWithTrue;
        this.boolNames = boolNames;
    }
}
