/*
 * Captures and restores a recorded object's world position and rotation, its local scale, and each
 * renderer's lightmap index and scale-offset. Renderers are matched only by their order in
 * GetComponentsInChildren, so a prefab must keep the renderer order it had when it was saved.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LightmapData
{
    public Vector4 lightmapTilingOffset;
    public int lightmapIndex;
}

[System.Serializable]
public class RecordDataChild
{
    public LightmapData lightmap;

}

[System.Serializable]
public class RecordData {
    public int prefabId;
    public Vector3 position;
    public Vector3 localScale;
    public Quaternion rotation;

    public List<RecordDataChild> childData;
}


public class RecordUtil
{
    public static RecordData Serialized(Transform trans, int prefabId)
    {
        RecordData info = new RecordData();
        info.prefabId = prefabId;
        info.position = trans.position;
        info.rotation = trans.rotation;
        info.localScale = trans.localScale;
        info.childData = new List<RecordDataChild>();

        Renderer[] rs = trans.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rs.Length; i++)
        {
            info.childData.Add(SerializedChild(rs[i]));
        }
        return info;
    }

    private static RecordDataChild SerializedChild(Renderer render)
    {
        RecordDataChild child = new RecordDataChild();
        child.lightmap = new LightmapData();
        child.lightmap.lightmapIndex = render.lightmapIndex;
        child.lightmap.lightmapTilingOffset = render.lightmapScaleOffset;
        return child;
    }

    public static void Deserialize(Transform trans, RecordData info)
    {
        trans.position = info.position;
        trans.rotation = info.rotation;
        trans.localScale = info.localScale;
        Renderer[] rs = trans.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rs.Length; i++)
        {
            // A record with fewer entries than renderers leaves the extra renderers with their
            // prefab lightmap settings, and extra entries are ignored.
            if (info.childData.Count > i)
            {
                DeserializeChild(rs[i], info.childData[i]);
            }
        }
    }

    private static void DeserializeChild(Renderer render, RecordDataChild info)
    {
        // The index picks the scene's lightmap texture, and the Vector4 holds the scale in xy and
        // the offset in zw within that texture.
        render.lightmapIndex = info.lightmap.lightmapIndex;
        render.lightmapScaleOffset = info.lightmap.lightmapTilingOffset;
    }

}
