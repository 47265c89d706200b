using UnityEngine;

/// <summary>
/// 第三方视频观看位置枚举
/// </summary>
public enum ThirdVedioWatchPos
{
	//home进入视频领取
	HomeEnterVideo = 0,

	//首页视频领取
	PanelMain,

	//游戏暂停视频领取
	GamePause,

	//选择人物的视屏领取
	PanelSelectRole,

	//选择章节的视频领取
	PanelSelectChapter,

	//成功界面开始的视频广告
	PanelSuccess = 101,

	//失败界面开始的视频广告
	PanelFailed = 201

}
