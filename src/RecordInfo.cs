/*
 * Marks a scene object for recording and hands the saving and restoring of its transform and
 * lightmaps to RecordUtil under its prefabId.
 */
using UnityEngine;

public class RecordInfo : MonoBehaviour {
	
	public int prefabId;
	[HideInInspector]
	public bool isInViewRect;
	
	public RecordData Serialized()
	{
		return RecordUtil.Serialized(this.transform, prefabId);
	}
	
	public void Deserialize(RecordData info)
	{
		RecordUtil.Deserialize(this.transform , info);
	}
}
