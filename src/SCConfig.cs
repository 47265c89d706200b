using UnityEngine;

/// <summary>
/// 时间控制枚举
/// </summary>
public enum TimeValue
{
	/// <summary>
	/// 领导的时间
	/// </summary>
	time = 0, //timeScale

	/// <summary>
	/// 子弹的速度
	/// </summary>
	speed

}
public enum trapType {
    Nul,
    风车,
    电塔
}
