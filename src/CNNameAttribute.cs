/*
 * Inspector attribute for one field: records the Chinese label the inspector shows in place of
 * the field's name.
 */
using UnityEngine;
using System;

/// <summary>
/// 字段的中文名
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class CNNameAttribute : PropertyAttribute
{
    public string name;

    public CNNameAttribute(string name)
    {
        this.name = name;
    }
}
