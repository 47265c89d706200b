/*
 * Builds a list of T objects from an XML file under Resources. ReadElements stores the path,
 * LoadXML parses the file's text, and each child element of the root becomes a new T. Each public
 * field whose name matches an attribute receives that attribute's text, converted to the field's
 * type. The statics exist once per closed type, such as ReadXML<Foo>.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.Xml.Linq;

public static class ReadXML<T> where T : class
{
    private static string path;
    private static T target;

    /// <summary>
    /// 设置Xml文件的加载路径
    /// </summary>
    /// <param name="p"></param>
    private static void SetXmlPath(string p)
    {
        path = p;
    }

    /// <summary>
    /// 加载Xml
    /// </summary>
    private static XElement LoadXML()
    {
        if (path == null) return null;
        TextAsset textAsset = (TextAsset)Resources.Load(path);
        XElement root = XElement.Parse(textAsset.text);
        return root;
    }

    /// <summary>
    /// 创建初始化对象
    /// </summary>
    private static void CreateInitiate()
    {
        Type t = typeof(T);
        // T needs a public parameterless constructor, because GetConstructor returns null without
        // one.
        ConstructorInfo ctorInfo = t.GetConstructor(Type.EmptyTypes);
        target = (T)ctorInfo.Invoke(null);
    }

    /// <summary>
    /// 读取Xml文件的数据，将其存放到一个列表中
    /// </summary>
    /// <param name="path">要读取的Xml文件路径（相对于Resources目录下的路径）</param>
    /// <returns></returns>
    public static List<T> ReadElements(string path)
    {
        SetXmlPath(path);
        List<T> targetList = new List<T>();
        XElement root = LoadXML();
        // Every element yields a distinct object, because CreateInitiate constructs a new T for
        // each element.
        foreach (XElement xml in root.Elements())
        {
            targetList.Add(ReadElement(xml));
        }
        return targetList;
    }

    /// <summary>
    /// 读取Xml文件的某一行
    /// </summary>
    /// <param name="xml"></param>
    /// <returns></returns>
    private static T ReadElement(XElement xml)
    {
        if (target != null)
            target = null;
        CreateInitiate();
        Type targetInfo = target.GetType();
        FieldInfo[] fieldInfos = targetInfo.GetFields();
        string xmlItemKey = string.Empty;
        foreach (FieldInfo fi in fieldInfos)
        {
            xmlItemKey = fi.Name;
            if (xml.Attribute(xmlItemKey) != null)
            {
                // For <Item id="3" name="AK"/> and fields int id and string name, id becomes 3 and
                // name becomes "AK". Fields with no matching attribute keep their defaults, and
                // text that cannot be converted makes Convert.ChangeType throw.
                fi.SetValue(target, Convert.ChangeType(xml.Attribute(xmlItemKey).Value, fi.FieldType));
            }
        }
        return target;
    }
}
