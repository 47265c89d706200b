using UnityEngine;

/// <summary>
/// 角色移动状态枚举
/// </summary>
public enum RoleMoveState
{
	Move,
	Stop
}

/// <summary>
/// 开始移动类型
/// </summary>
public enum StartMoveType
{
	Move,
	Stop
}

/// <summary>
/// 角色停止原因枚举
/// </summary>
public enum RoleStopType
{
	//停止原因--事件
	DoEvent,
	//停止原因--受到攻击
	DoHurt,
	//停止原因-- 前面有敌人
	HaveFrontEnemy,
	//停止原因-- 死亡
	DoDead
}

/// <summary>
/// 角色类型
/// </summary>
public enum RoleType
{
	Player,

	Enemy,

	GoodDog,

	BadDog
}
