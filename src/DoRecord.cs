/*
 * Turns a scene's recorded child objects into data and rebuilds them later. In the editor,
 * SerializeObjects stores each child RecordInfo as a RecordData entry and deletes the object, so
 * only recordDataList stays saved in the scene. At runtime Awake starts a coroutine that
 * instantiates the listed prefabs from Resources one batch per frame, and GetRemainCount reports
 * how many entries are left.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class DoRecord : MonoBehaviour
{
	/// <summary>
	/// Holds the last instance to run Awake, and is set before loading starts.
	/// </summary>
	public static DoRecord Instance = null;
	
	public List<RecordData> recordDataList = new List<RecordData>();
	
	
	void Awake()
	{
		Instance = this;

        StartCoroutine(LoadByStep());
	}
	
	IEnumerator LoadByStep()
	{
        // Each frame loads every entry that shares the first entry's prefabId. The loop ends only
        // once InstantiatePrefab has removed every entry.
        while(recordDataList.Count > 0)
        {
            InstantiatePrefab(recordDataList[0].prefabId );
            yield return null;
        }		
	}
	
	/// <summary>
	/// 获取没有加载的物件数量
	/// </summary>
	/// <returns>The remain count.</returns>
	public int GetRemainCount()
	{
		return recordDataList == null ? 0 : recordDataList.Count;
	}
	
	private void InstantiatePrefab( int prefabId)
	{
		// Walks backwards so RemoveAt(i) never shifts an entry that has not been visited yet. With
		// ids [A, B, A] and prefabId A, it removes index 2, then index 0, leaving [B].
		for(int i = recordDataList.Count-1 ; i >= 0 ; i--)
		{
            RecordData tempData = recordDataList[i];
            if (prefabId != tempData.prefabId)
            {
                continue;
            }
			
			string prefabName = DoRecordConfig.getInstance().GetPrefabName(tempData.prefabId);
			// An entry whose id has no configured prefab is logged and dropped from the list.
			if(string.Empty == prefabName)
			{
				Debug.LogError(string.Format("___error prefabId = {0}",tempData.prefabId));
			}
			else
			{
				GameObject clone = UnityEngine.Object.Instantiate( Resources.Load(prefabName, typeof(GameObject))) as GameObject;
				clone.transform.parent = this.transform;
				clone.gameObject.SetActive(true);
			
				RecordInfo info = clone.GetComponent<RecordInfo>();
				info.Deserialize(tempData);
			}
			recordDataList.RemoveAt(i);
		}		
	}
	
	[ContextMenu("SerializeObjects")]
	public void SerializeObjects()
	{
		RecordInfo[] allInfos = this.GetComponentsInChildren<RecordInfo>();
		if(null != allInfos && allInfos.Length > 0)
		{
			// Reverse iteration deletes the later children first, so the saved list runs opposite
			// to hierarchy order. DestroyImmediate is used because this runs from the context menu
			// in edit mode, where Destroy is not allowed.
			for(int i = allInfos.Length-1 ; i >=0 ; i--)
			{
				recordDataList.Add(allInfos[i].Serialized());
				UnityEngine.Object.DestroyImmediate(allInfos[i].gameObject);
			}
		}
	}

	[ContextMenu("DeserializeObjects")]
	public void DeserializeObjects()
	{
		if(null == recordDataList || recordDataList.Count <= 0)
			return;
		
		for(int i = 0 ; i < recordDataList.Count ; i++)
		{
			string prefabName = DoRecordConfig.getInstance().GetPrefabName(recordDataList[i].prefabId);
			if(string.Empty == prefabName)
			{
				Debug.Log(recordDataList[i].prefabId);
			}
			else
			{
				GameObject clone = UnityEngine.Object.Instantiate( Resources.Load(prefabName, typeof(GameObject))) as GameObject;
				clone.transform.parent = this.transform;
				clone.gameObject.SetActive(true);
				
				RecordInfo info = clone.GetComponent<RecordInfo>();
				info.Deserialize(recordDataList[i]);			
			}
		}	
		// The list is cleared as a whole, including entries skipped for an unknown prefab id.
		recordDataList.Clear();
	}
	
	private void DeserializeObjectsAndUseCombineMeshes()
	{
		if(null == recordDataList || recordDataList.Count <= 0)
			return;
		
		Dictionary<string , GameObject> combineMeshes = new Dictionary<string, GameObject>();
		for(int i = recordDataList.Count-1 ; i >= 0; i--)
		{
			string prefabName = DoRecordConfig.getInstance().GetPrefabName(recordDataList[i].prefabId);
			if(string.Empty == prefabName)
			{
				continue;
			}
			GameObject clone = UnityEngine.Object.Instantiate( Resources.Load(prefabName, typeof(GameObject))) as GameObject;
			clone.gameObject.SetActive(true);
			RecordInfo info = clone.GetComponent<RecordInfo>();
			info.Deserialize(recordDataList[i]);
			recordDataList.RemoveAt(i);
				
				
			MeshRenderer renderer = clone.GetComponent<MeshRenderer>();
			// Clones with children or several materials stay directly under this object. The rest
			// are grouped by prefab name under one root each.
			if(clone.transform.childCount > 0 || renderer.materials.Length > 1)
			{
				clone.transform.parent = this.transform;
			}
			else
			{								
				GameObject rootObj = null;
				
				combineMeshes.TryGetValue(prefabName , out rootObj);
				if(null == rootObj)
				{
					rootObj = new GameObject();
					rootObj.name = "combineMeshes_" + clone.name;
					rootObj.AddComponent<CombineMeshes>();
					rootObj.transform.parent = this.transform;
					rootObj.transform.localPosition = Vector3.zero;
					rootObj.transform.localScale = Vector3.one;
					combineMeshes.Add(prefabName , rootObj);
				}
				clone.transform.parent = rootObj.transform;
			}
		}

		// Combining runs only after every clone has been parented, so each root merges its whole
		// group at once.
		foreach(GameObject go in combineMeshes.Values)
		{
            CombineMeshes func = go.GetComponent<CombineMeshes>();
            func.GetChildMaterial();
            func.Combine();
        }
	}
}
