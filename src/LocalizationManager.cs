/*
 * Lazily created singleton that loads the English text asset from Resources. It maps each
 * key=value line into a dictionary that GetValue reads, and GetValue returns null for an unknown
 * key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{

    private static LocalizationManager _instance;
    private const string chinese = "Chinese";
    private const string english = "English";
    public const string language = english;

    public LocalizationManager() 
    {
       
        TextAsset ta = Resources.Load<TextAsset>(english);     
        string contents = ta.text;
        // Each line drops the '\r' a CRLF file leaves before its '\n'. The line
        // "Play=Start" maps "Play" to "Start", and for "a=b=c" the "=c" part is dropped.
        string[] allItem = contents.Split('\n');
        for (int i = 0; i < allItem.Length; i++)
        {
            if (allItem[i] == null)
                continue;
            string[] item = allItem[i].TrimEnd('\r').Split('=');
            if (item.Length < 2)
                continue;
            // Dictionary.Add throws on a repeated key, so each key may appear only once in the
            // file.
            dic.Add(item[0], item[1]);          
        }
    }

    public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// This field is initialized before the constructor body runs, even though it is declared below
    /// it.
    /// </summary>
    private Dictionary<string, string> dic = new Dictionary<string, string>();
    public string GetValue(string key)
    {
        if(!dic.ContainsKey(key))
        {
            return null;
        }
        string str = null;
        dic.TryGetValue(key, out str);
        return str;
    }



}
