/// <summary>
/// 任务关联的枚举类型
/// </summary>
public enum TaskAwrdType
{
	/// <summary>
	/// 爆头数量
	/// </summary>
	HeadKillNum = 0,

	/// <summary>
	/// 击中手部数量
	/// </summary>
	ShotArmsNum,

	/// <summary>
	/// 击中腿部数量
	/// </summary>
	ShotLegsNum,

	/// <summary>
	/// 中毒数量
	/// </summary>
	ShotVenomNum,

	/// <summary>
	/// 获得钻石数量
	/// </summary>
	GetDiamondNum,

	/// <summary>
	/// 满血通过
	/// </summary>
	FullBloodPassNum,

	/// <summary>
	/// 消灭小怪数量
	/// </summary>
	KillNomoreEnemyNum,

	/// <summary>
	/// 消灭大怪数量
	/// </summary>
	KillBigEnemyNum,

	/// <summary>
	/// 消灭爬着数量
	/// </summary>
	KillCrawEnemylNum,

	/// <summary>
	/// 射击油桶数量
	/// </summary>
	ShotOildrumNum,

	/// <summary>
	/// 射击猪头数量
	/// </summary>
	ShotPigNum,

	/// <summary>
	/// 解救人质数量
	/// </summary>
	SaveHostageNum,

	/// <summary>
	/// 使用技能数量
	/// </summary>
	UseSkillNum,

	/// <summary>
	/// 钻石升级枪数量
	/// </summary>
	UpgradeGunNum,

	/// <summary>
	/// 通过奖励关键
	/// </summary>
	FinishLuckAwardNum,

	/// <summary>
	/// 连续爆头数量
	/// </summary>
	ContinuousHeadKillNum,

	/// <summary>
	/// 观看视频数量
	/// </summary>
	WatchVideoNum,

	/// <summary>
	/// 完成奖励关卡数量
	/// </summary>
	FinishAwardLevelNum,

	/// <summary>
	/// 领取在线奖励数量
	/// </summary>
	GetOnlineAwardNum
}
