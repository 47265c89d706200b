/*
 * Inspector attribute that records an enum member's name, the isShowWithEqual flag, and the int
 * values that member is compared against through params.
 */
using UnityEngine;
using System;

/// <summary>
/// 随着枚举类型参数的变化决定显隐
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithEnumAttribute : PropertyAttribute
{
    public string enumName;
    public bool isShowWithEqual;
    public int[] enumIndexs;

    public VisibilityWithEnumAttribute(string enumName, bool isShowWithEqual, params int[] enumIndexs)
    {
        this.enumName = enumName;
        this.isShowWithEqual = isShowWithEqual;
        this.enumIndexs = enumIndexs;
    }
}
