/*
 * Extension helpers: fetch a component or add it when absent, and cut the text after the last
 * occurrence of a separator.
 */
using UnityEngine;

public static class MethodExtension
{
    public static T GetOrAddComponent<T>(this GameObject go) where T : UnityEngine.Component
    {
        // Returns the existing component when there is one, so repeated calls never add
        // duplicates.
        T component = go.GetComponent<T>();

        if (null == component)
        {
            component = go.AddComponent<T>();
        }

        return component;
    }

    /// <summary> 
    /// 从字符串里截取出某个字符串后方的内容 
    /// 返回数据
    /// value :传入的截取开始
    /// </summary> 
    public static string GetSubString(this string str, string value)
    {
        string name = string.Empty;
        // Example: "UI/Coin".GetSubString("/") gives "Coin"; with no match the whole string is
        // returned.
        int index = str.LastIndexOf(value);
        if (index < 0)
            name = str;
        else
            name = str.Substring(index + value.Length);
        return name;
    }

}
