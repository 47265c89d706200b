using UnityEngine;

/// <summary>
/// 场景物品类型
/// </summary>
public enum SceneItemType
{
	None,
	Gold,
	Hp,
	PigHead,
	Dog
}
