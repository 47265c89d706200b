using UnityEngine;

/// <summary>
/// 选择角色时的 领导类型
/// </summary>
public enum SelfType
{
	Player,
	//人物
	Enemy,
	//敌人
	GoodDog,				//好狗
}
