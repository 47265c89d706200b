using UnityEngine;

//	新更换枪获取状态

/// <summary>
/// 状态
/// </summary>
public enum GunState
{
	Idle, //待机
	Shoot, //射击
	ShowPre, //展示前奏
	ShowOver, //展示尾奏
	RefreshBullet,//上子弹
	ShootReady,//蓄势待射

}
