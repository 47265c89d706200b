
/// <summary>
/// 视频观看位置枚举
/// </summary>
public enum VedioWatchPos
{
	//复活视频
	ReviveVideo = -101,

	//商店视频
	ShopVideo = -1,

	//选择奥特曼视频
	SelectAotemanVideo = -2,

	//弹窗金币视频
	GoldTanChuanVideo = -3,

	//弹窗钻石视频
	DiamondTanChuanVideo = -4,

	//成功获取视频
	SuccessVideo = -201



}
