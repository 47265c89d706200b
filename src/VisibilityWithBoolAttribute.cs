/*
 * Inspector attribute for one field: records the name of a bool member and whether the field is
 * shown when that bool is true.
 */
using UnityEngine;
using System;

/// <summary>
/// 随着布尔类型参数的变化决定显隐
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolAttribute : PropertyAttribute
{
    public string boolName;
    public bool isShowWithTrue;

    public VisibilityWithBoolAttribute(string boolName, bool isShowWithTrue)
    {
        this.boolName = boolName;
        this.isShowWithTrue = isShowWithTrue;
    }
}
