/*
 * Lazily built singleton that reads the SceneModel text asset from Resources, one "id,prefabName"
 * per line, into an id-to-name map that DoRecord uses to load prefabs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class DoRecordConfig
{
    private static DoRecordConfig instance;
    /// <summary>
    /// The map is static, so it is shared and filled once by the first getInstance call.
    /// </summary>
    private static Dictionary<int, string> mapConfig = new Dictionary<int, string>();

    public DoRecordConfig()
    {
    }

    public static DoRecordConfig getInstance()
    {
        if (instance == null)
        {
            instance = new DoRecordConfig();
            instance.initConfig();
        }
        return instance;
    }
    private List<string> prefabNames;
    private void initConfig()
    {
        GetListFile();
        for (int i = 0; i < prefabNames.Count; i++)
        {
            string[] strs = prefabNames[i].Split(new char[] { ',' });
            // For "12,Tree" this maps 12 to "Tree". An empty or non-numeric first field makes
            // int.Parse throw, and a line without a comma fails on strs[1]. Only the first line
            // for an id is kept.
            int index = int.Parse(strs[0]);
            string prefabName = strs[1];
            if(!mapConfig.ContainsKey(index))
                mapConfig.Add(index, prefabName);
        }
    }

    public Dictionary<int , string> getConfig()
    {
        return mapConfig;
    }

    public string GetPrefabName(int index)
    {
        string prefabName;
        if (mapConfig.TryGetValue(index, out prefabName))
        {
            return prefabName;
        }        
        // DoRecord compares against this empty string to detect an unknown id.
        return string.Empty;
    }

    private void GetListFile()
    {
        prefabNames = new List<string>();

        TextAsset ta = Resources.Load<TextAsset>("SceneModel");

        StringReader sr = new StringReader(ta.text);

        string str = sr.ReadLine();
        while (str != null)
        {
            prefabNames.Add(str);
            str = sr.ReadLine();
        }
        sr.Close();
        sr.Dispose();
    }
}
