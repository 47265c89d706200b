/*
 * Holds the player's saved progress, currency, purchase flags, tasks and timers in one scene-wide
 * singleton, and runs several countdowns. Awake sets Instance and resets session flags, then loads
 * everything from PlayerPrefs and writes it straight back, so every key exists from the first run
 * on. Timestamps are kept as strings of DateTime.Now.Ticks; the Judge* and ShowResidueTime helpers
 * parse them and compare the gap to tick thresholds (one hour is 36000000000 ticks). Update drives
 * the online-reward countdown, recomputes the recommended-gun flag and sets the experience
 * multiplier each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class DataManager : MonoBehaviour
{
	//是否是垃圾手机 手机与平板使用的动画不同，gmg测试
	[System.NonSerialized]
	public bool isGarbagePhone;
	[System.NonSerialized]
	public bool isTest;
	[System.Serializable]
	public class SavePlayer
	{
		public int level;
		/// <summary>
		/// Sixteen slots by default. SetLoadData fills any null slot with a new SaveGunProperty, so
		/// later loops can read every slot without null checks.
		/// </summary>
		public SaveGunProperty[] haveGuns = new SaveGunProperty[16];
		public int gunLan;
		[System.NonSerialized]
		public float curHp;
		public float curEp;
		public float lastEp;
		public int selectGunIs;
		public int selectGunIs2;
		public int[] saveSkills = new int[2];
	}

	[System.Serializable]
	public class SaveGunProperty
	{
		public int gunId;
		public int gunLevel;
		public string gunName;
		public bool isHave;
		public bool isUse;
		public bool isDiscount;
		public bool isShowAimpoint;
		public float aimTime;
		public int gunStarNum;
		public int payDiamond;
		public int payGold;
		public int roleLimit;
		public GameGunType mGunType;
	}



	[System.Serializable]
	public class ReconmendGuns
	{
		public int gunId;
		public string gunNane;
		public int goldPrice;
		public int daimendPrice;
		public int starNum;
		public Sprite gunImg;
		public bool isHave;
		public int gunTextureId;
	}

	public int guireStep;
	public bool isNext;
	public ItemIdEnum myItem;
	public List<TaskMess> myTaskMess;
	public List<TaskMess> choiseTasks;
	public ReconmendGuns[] reconmendGun;
	public List<int> taskIndex;
	[System.NonSerialized]
	public int disCountGunIndex;
	/// <summary>
	/// Set in Awake. The last DataManager to wake replaces any earlier one, and other methods here
	/// go through Instance rather than this.
	/// </summary>
	public static DataManager Instance;
	//游戏中的临时枪模
	[NonSerialized]
	public Texture gunSkin;
	public int saveUnclockChapterI = 0;
	public int savePassChapterI;
	public int goldNum = 0;
	public int diamondNum = 0;
	//奖励关数
	public int awardLevelId;
	public int endlessLevelId;
	public int snipeId;
	public bool openReliveCutTime;
	//奖励关数是否显示第一关的右箭头
	public int isShowSevenSign;
	[System.NonSerialized]
	public bool lucky = false;
	public int curPlayerI = 0;
	public int curSelectChapterI = 0;
	public int[] curSelectGunI;
	[NonSerialized]
	public float EnemyShakeTimes = 2f;
	[System.NonSerialized]
	public bool isPaying = false;

	public SavePlayer _savePlayers = new SavePlayer();
	public int ChapterMaxNum = 51;
	public PayConfig[] PayConfigItems;
	[NonSerialized]
	public AwardType awardtype;
	[NonSerialized]
	public bool isShopClick;
	[NonSerialized]
	public int awardNum;
	[NonSerialized]
	public int gunsp;
	[NonSerialized]
	public int HeadKillNum;
	[NonSerialized]
	public int nomoreKillNum;
	public int score;
	public int headKillScor;
	[NonSerialized]
	public bool islive;
	[NonSerialized]
	public bool isLevelUp = false; //玩家是否需要升级
	[NonSerialized]
	public bool UpgradeToGunStore;
	public int selectGunid;
	[NonSerialized]
	public int boci;
	[NonSerialized]
	public int shareFacebook;
	[CNName("榴弹伤害范围")]
	public float Liudan_DamageRadiums = 10f;
	public bool isEveryTimeShowGunBag;

	[NonSerialized]
	public int minute;
	[NonSerialized]
	public int second;
	[NonSerialized]
	public string onLineTimeStr;
	[NonSerialized]
	public string discountTimeStr;
	[NonSerialized]
	public float blood;
	public int maxLevel = 15;
	public bool isNeedGuide;
	[NonSerialized]
	public int goldAndDiamond = 1;
	public int awardgoldNum;
	public int awarddiamondNum;
	public int awardExp;
	public int awardClips;
	[NonSerialized]
	public int awardExpDouble;
	[NonSerialized]
	public int OnlineAwardCount;
	[NonSerialized]
	public int getAawardCount;
	[NonSerialized]
	public int isShowRedPointTask;

	[NonSerialized]
	public bool isShowExpup;

	[NonSerialized]
	public bool isBuyExpDoubleBag;
	[NonSerialized]
	public bool isBuyVip;
	public bool isBuy_0_99_Diamond;
	[NonSerialized]
	public bool isNotBackLastPanel;
	[NonSerialized]
	public bool isShowPrase;
	public List<EnumUIType> uiPanels = new List<EnumUIType>();
	public bool isClick = true;
	/// <summary>
	/// Online-reward countdown in seconds. SetOnlineTime lowers it each frame while isStartCut is
	/// set and clamps it at 0.
	/// </summary>
	public float onLineTime = 180f;
	public float discountTime = 3600f;
	[NonSerialized]
	public bool isStartCut = true;

	public bool isShowNewEndlessLevelImg;
	public bool isShowNewSnipeLevelImg;
	public bool isShowNewAwardLevelImg;
	[NonSerialized]
	public bool isShowTurnTableRedPoint;
	[NonSerialized]
	public int watchVideoTurnTableNum;

	[NonSerialized]
	public bool isBuyGunsBag;
	[NonSerialized]
	public bool isBuyFlashGun;
	[NonSerialized]
	public bool isBuyManicGun;
	public bool isShowAwardlevelGuird = false;
	public int[] gunsBagId;
	public PayType myPayType;
	public bool isShowGunRecomd1;
	public bool isShowGunRecomd2;
	public int demoGunRecomd1;
	public int demoGunRecomd2;
	public int snipeLevelId;
	public int maxSnipeLevelNum;
	public int snipePlayCount;
	public int curPageNum;
	[NonSerialized]
	public bool isGoldLack;
	public bool isOpenLimitSale;
	public bool isBuySuperSale;
	public bool isBuyLimitSale;
	public int SuperSaleNum;
	public int LimitSaleNum;
	public int SignDate;
	public int BoxPanelWatchVideoDiaNum;
	public bool isCanOpenVipBox;
	public GunsChip[] mGunsClips;
	public int curGunClipId;
	public bool getDaliyFreeDiamond;
	public int snipCount;
	public int snipFreeDaliyCount;
	public string lastSinptime;

	public bool isBuyMouthCard;
	public string lastGetMouthAwardtime;
	public int getMouthCardCount;
	public string lastSignTime;

	/// <summary>
	/// 是否改变推荐枪
	/// </summary>
	[NonSerialized]
	public bool isChangeReconMendeGun = false;
	/// <summary>
	/// Written by the ad callback in OnVideoGiftPackgeClick and returned by that method.
	/// </summary>
	private 	bool isLookSuccess = false;
	[NonSerialized]
	public int ADPos;

	/// <summary>
	/// Last result code from the ad callback. It is stored for every push type, before the
	/// Video/Popup filter.
	/// </summary>
	public AdPlayResultCode adResoutType;
	public GameObject tipObj;
	[NonSerialized]
	public string lastTaskTime;
	[NonSerialized]
	public string lastShowStorytime;
	public string lastOpenSuperSaleTime;
	[NonSerialized]
	public string lastHourTime;
	[NonSerialized]
	public string lastOnlineTime;

	public long timeMissing;
	public string lastPlaySnipelevel;

	/// <summary>
	/// Scratch value for JudgeTimeIsMoreOneHour. It is copied to timeMissing only when the limit
	/// has not yet passed.
	/// </summary>
	private long missTime;

	/// <summary>
	/// Returns 0 until SetElectric has stored 1 under "electricTeach". The next three methods use
	/// the same one-way flag pattern for "ChapterOneCameraMove".
	/// </summary>
	public int GetElectricTeach() {
		return PlayerPrefs.GetInt("electricTeach", 0);
	}

	public void SetElectric() {
		PlayerPrefs.SetInt("electricTeach", 1);
	}

	public int GetChapterOneCameraMOve() {
		return PlayerPrefs.GetInt("ChapterOneCameraMove", 0);
	}

	public void SetChapterOneCameraMOve() {
		PlayerPrefs.SetInt("ChapterOneCameraMove", 1);
	}

	//在线奖励倒计时
	public void SetOnlineTime() {
		// Counts down only while isStartCut is true. Once it hits zero nothing here turns it back
		// on, so the countdown stays at "00:00".
		if (isStartCut) {
			// At normal time scale the countdown uses scaled deltaTime. In any other case,
			// including a timeScale of 0, it uses unscaled time, so the countdown keeps running
			// while the game is paused or slowed.
			if (Time.timeScale == 1f) {
				onLineTime -= Time.deltaTime;
			} else {
				onLineTime -= Time.unscaledDeltaTime;
			}
			// Multiplying by 0.016667 divides by 60. Example: 125.3 s gives minute 2 and second 5,
			// and the branch below shows "2:05". Minutes are not padded with a zero.
			minute = (int)(onLineTime * 0.016667);
			second = (int)(onLineTime % 60f);
			// The first frame that goes below zero ends the countdown and shows "00:00" instead of
			// a negative time.
			if (onLineTime < 0f) {
				isStartCut = false;
				onLineTime = 0f;
				onLineTimeStr = "00:00";
			} else if (second < 10) {
				onLineTimeStr = minute + ":0" + second;
			} else {
				onLineTimeStr = minute + ":" + second;
			}
		}
	}

	/// <summary>
	/// Runs every frame: the countdown, the recommended-gun flag, and the experience multiplier,
	/// which is 2 while the double-experience pack is owned and 1 otherwise.
	/// </summary>
	void Update() {
		SetOnlineTime();
		SetReconMend();
		if (isBuyExpDoubleBag) {
			awardExpDouble = 2;
		} else {
			awardExpDouble = 1;
		}
	}

	/// <summary>
	/// Sets the flag to true as soon as any recommended gun is not owned. It is false only when all
	/// are owned, or when reconmendGun is empty.
	/// </summary>
	public void SetReconMend() {
		for (int i = 0; i < reconmendGun.Length; i++) {
			if (!reconmendGun[i].isHave) {
				isChangeReconMendeGun = true;
				return;
			}
		}
		isChangeReconMendeGun = false;
	}


	/// <summary>
	/// Order matters here. Instance must be set before SetLoadData, which reads Instance.curPlayerI
	/// and Instance._savePlayers.level. Saved progress must be loaded before SetSaveData writes it
	/// back.
	/// </summary>
	void Awake() {
		Instance = this;
		isShowExpup = true;
		guireStep = 1;

		boci = 1;
		isShowAwardlevelGuird = false;
		UpgradeToGunStore = false;
		isLevelUp = false;
		lucky = false;
		isShopClick = true;
		islive = false;
		openReliveCutTime = false;
		// Keeps the device screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Instance.isNotBackLastPanel = false;
		watchVideoTurnTableNum = 5;
		isOpenLimitSale = false;
		// Loads and then saves right away. This persists any defaults picked during the load, such
		// as gun slot 0 being owned.
		SetLoadData();
		SetSaveData();
		GetUnclockLevelNum();
		GetPassLevelNum();
		// Each Get/Set pair below reads a timestamp string (default "0") and writes it back, so
		// the key exists before any Judge* call parses it.
		GetLastHourTime();
		SetLastHoruTime();

		GetLastTaskTime();
		SetLastTaskTime();

		GetLastOnlineTime();
		SetLastOnlineTime();

		GetLsaetInEndlessTime();
		SetLaetInEndlessTime();

		GetLastWatchVideoTime();
		SetLastWatchVideoTime();

		GetLastShowStorytime();
		SetLastShowStorytime();
		// The level chooser starts on the highest unlocked chapter. This must follow
		// GetUnclockLevelNum, which fills saveUnclockChapterI.
		curSelectChapterI = saveUnclockChapterI;

		isGarbagePhone = InitData.self.isGarbagePhone;
		isTest = InitData.self.isTest;
	}

	void OnEnable() {
		// Turns the flag on once guide step 6 is reached or when the guide is disabled. This
		// method never turns it off again.
		if (guireStep >= 6 || !(InitData.self.isNeedGuide)) {
			isEveryTimeShowGunBag = true;
		}
	}

	public void ShowVideoTip(string content, Transform parent) {
	}

	/// <summary>
	/// Shows an ad for pos. It calls callback on AD_PLAY_SUCCEED and failueAct, when given, on each
	/// listed failure code. Results of other push types are ignored. The return value is whatever
	/// isLookSuccess holds when the method returns; the SDK callback updates that field whenever it
	/// runs.
	/// </summary>
	public bool OnVideoGiftPackgeClick(int pos, Action callback, Action failueAct = null) {
		// In the Windows editor no ad is shown; callback runs directly.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			callback();
			isLookSuccess = false;
			if (failueAct != null) {
				failueAct();
			}
			return isLookSuccess;
		} else {
			GMGSDK.ShowAdAndVideo(pos, (success, type, resultCode, cdTm) => {

				adResoutType = resultCode;
				if (type == PushType.Video || type == PushType.Popup) {
					switch (resultCode) {
						case AdPlayResultCode.AD_PLAY_ERROR:
							isLookSuccess = false;
							if (failueAct != null) {
								failueAct();
							}
							break;
						case AdPlayResultCode.AD_PLAY_CANCELLED:
							isLookSuccess = false;
							if (failueAct != null) {
								failueAct();
							}
							break;
						case AdPlayResultCode.AD_PLAY_SUCCEED:
							callback();
							isLookSuccess = true;
							break;
						case AdPlayResultCode.AD_PLAY_NETWORK_INVALID:
							isLookSuccess = false;
							if (failueAct != null) {
								failueAct();
							}
							break;
						case AdPlayResultCode.AD_PLAY_GLOBAL_GUARD:
							isLookSuccess = false;
							if (failueAct != null) {
								failueAct();
							}
							break;
						case AdPlayResultCode.AD_PLAY_LACK_OF_COIN:
							isLookSuccess = false;
							if (failueAct != null) {
								failueAct();
							}
							break;
						case AdPlayResultCode.AD_PLAY_NOT_NETWORK:
							isLookSuccess = false;
							if (failueAct != null) {
								failueAct();
							}
							break;
						case AdPlayResultCode.AD_PLAY_ADVERTISING_OVERFLOW:
							isLookSuccess = false;
							if (failueAct != null) {
								failueAct();
							}
							break;

					}
				}
			});
		}

		return isLookSuccess;
	}

	//手动控制插屏
	public void OpenScreenAdvertisement(int pos) {
		// VIP buyers get no interstitial. The result callback ignores every outcome.
		if (!isBuyVip) {

			GMGSDK.ShowAdAndVideo(pos, (success, type, resultCode, id) => {

				return;
			});
		}
	}



	//根据商店物品的描述获取商店里面物品的数量
	public int ReturnGetShopNum(ItemIdEnum type) {
		// Returns numGet of the first PayConfigItems entry whose itemType matches, or 0 when none
		// matches.
		for (int i = 0; i < Instance.PayConfigItems.Length; i++) {
			if (type == Instance.PayConfigItems[i].itemType) {
				return Instance.PayConfigItems[i].numGet;
			}
		}
		return 0;
	}

	//游戏数据加载
	public void SetLoadData() {
		// Level is loaded first because the blood and CurHp defaults below index roleConfigData by
		// this level.
		_savePlayers.level = PlayerPrefs.GetInt("PlayerLevel", 1);
		for (int i = 0; i < _savePlayers.haveGuns.Length; i++) {
			if (_savePlayers.haveGuns[i] == null) {
				_savePlayers.haveGuns[i] = new SaveGunProperty();
			}
			// Only gun slot 0 defaults to owned and in use (default 1). All other slots default to
			// 0, so a new player starts with a single gun.
			if (i == 0) {
				_savePlayers.haveGuns[i].isHave = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "IsHave", 1) == 1 ? true : false;
				_savePlayers.haveGuns[i].isUse = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "isUse", 1) == 1 ? true : false;
			} else {
				_savePlayers.haveGuns[i].isHave = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "IsHave") == 1 ? true : false;
				_savePlayers.haveGuns[i].isUse = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "isUse") == 1 ? true : false;
			}

			// With no saved level, the slot keeps the value it already holds, so levels set in the
			// Inspector act as defaults.
			_savePlayers.haveGuns[i].gunLevel = PlayerPrefs.GetInt("SaveGunI" + i.ToString() + "Level", _savePlayers.haveGuns[i].gunLevel);

		}

		// The load loops size themselves from mGunsClips, saveSkills, taskIndex and choiseTasks as
		// they are now. Entries beyond the saved count get defaults: 0, or -1 for task indexes.
		for (int i = 0; i < mGunsClips.Length; i++) {
			mGunsClips[i].curGunClip = PlayerPrefs.GetInt("curGunClip" + i, 0);
		}

		for (int i = 0; i < _savePlayers.saveSkills.Length; i++) {
			_savePlayers.saveSkills[i] = PlayerPrefs.GetInt("SaveSkillI" + i.ToString(), 0);
		}

		for (int i = 0; i < taskIndex.Count; i++) {
			taskIndex[i] = PlayerPrefs.GetInt("taskIndexI" + i.ToString(), -1);
		}

		// Each chosen task gets back its index and its finished and award flags. It then takes
		// taskObj from the myTaskMess entry with the same index; if several match, the last one
		// wins.
		for (int i = 0; i < choiseTasks.Count; i++) {
			choiseTasks[i].index = PlayerPrefs.GetInt("choiseTasksI" + i.ToString(), -1);
			choiseTasks[i].isFinishi = PlayerPrefs.GetInt("choiseTasksIsFinish" + i.ToString()) == 1 ? true : false;
			choiseTasks[i].isGetAward = PlayerPrefs.GetInt("choiseTasksIsGetAward" + i.ToString()) == 1 ? true : false;
			for (int j = 0; j < myTaskMess.Count; j++) {
				if (myTaskMess[j].index == choiseTasks[i].index) {
					choiseTasks[i].taskObj = myTaskMess[j].taskObj;
				}
			}
		}

		_savePlayers.selectGunIs = PlayerPrefs.GetInt("SaveSelectGunIs", 0);
		_savePlayers.selectGunIs2 = PlayerPrefs.GetInt("SaveSelectGunIs2", -1);
		SignDate = PlayerPrefs.GetInt("SignDate", 0);
		// With no saved value, blood and current HP start at the life value that roleConfigData
		// gives for the current character and loaded level.
		blood = PlayerPrefs.GetFloat("blood", ConfigData.Instance().roleConfigData[Instance.curPlayerI][Instance._savePlayers.level].life);
		_savePlayers.curHp = PlayerPrefs.GetFloat("CurHp", ConfigData.Instance().roleConfigData[Instance.curPlayerI][Instance._savePlayers.level].life);
		_savePlayers.curEp = PlayerPrefs.GetFloat("CurEp", 0);
		_savePlayers.lastEp = PlayerPrefs.GetFloat("LastEp", 0);
		if (isTest) {
			goldNum = PlayerPrefs.GetInt("GoldNum", 1000000);
			diamondNum = PlayerPrefs.GetInt("DiamondNum", 1000000);
		} else {
			goldNum = PlayerPrefs.GetInt("GoldNum", 0);
			diamondNum = PlayerPrefs.GetInt("DiamondNum", 0);
		}
		// InitData only chooses the default. A value already stored under "isNeedGuide" or
		// "isBuyVip" always wins.
		if (InitData.self.isNeedGuide) {
			isNeedGuide = PlayerPrefs.GetInt("isNeedGuide", 1) == 1 ? true : false;
		} else {
			isNeedGuide = PlayerPrefs.GetInt("isNeedGuide", 0) == 1 ? true : false;
		}
		isBuyExpDoubleBag = PlayerPrefs.GetInt("isBuyExpDoubleBag", 0) == 1 ? true : false;
		if (InitData.self.isVip) {
			isBuyVip = PlayerPrefs.GetInt("isBuyVip", 1) == 1 ? true : false;
		} else {
			isBuyVip = PlayerPrefs.GetInt("isBuyVip", 0) == 1 ? true : false;
		}

		isBuyGunsBag = PlayerPrefs.GetInt("isBuyGunsBag", 0) == 1 ? true : false;
		isBuy_0_99_Diamond = PlayerPrefs.GetInt("isBuy_0_99_Diamond", 0) == 1 ? true : false;
		shareFacebook = PlayerPrefs.GetInt("shareFacebook", 0);
		disCountGunIndex = PlayerPrefs.GetInt("disCountGunIndex");
		OnlineAwardCount = PlayerPrefs.GetInt("OnlineAwardCount", 1);
		getAawardCount = PlayerPrefs.GetInt("getAawardCount", 3);
		isShowRedPointTask = PlayerPrefs.GetInt("isShowRedPointTask", 0);
		guireStep = PlayerPrefs.GetInt("guireStep", 1);

		isShowNewEndlessLevelImg = PlayerPrefs.GetInt("isShowNewEndlessLevelImg", 0) == 1 ? true : false;
		isShowNewSnipeLevelImg = PlayerPrefs.GetInt("isShowNewSnipeLevelImg", 0) == 1 ? true : false;
		isShowNewAwardLevelImg = PlayerPrefs.GetInt("isShowNewAwardLevelImg", 0) == 1 ? true : false;
		isShowGunRecomd1 = PlayerPrefs.GetInt("isShowGunRecomd1", 1) == 1 ? true : false;
		isShowGunRecomd2 = PlayerPrefs.GetInt("isShowGunRecomd2", 1) == 1 ? true : false;
		isBuyFlashGun = PlayerPrefs.GetInt("isBuyFlashGun", 0) == 1 ? true : false;
		isBuyManicGun = PlayerPrefs.GetInt("isBuyManicGun", 0) == 1 ? true : false;
		snipeLevelId = PlayerPrefs.GetInt("snipeLevelId", 1);
		isBuySuperSale = PlayerPrefs.GetInt("isBuySuperSale", 0) == 1 ? true : false;
		isBuyLimitSale = PlayerPrefs.GetInt("isBuyLimitSale", 0) == 1 ? true : false;
		SuperSaleNum = PlayerPrefs.GetInt("SuperSaleNum", 1);
		LimitSaleNum = PlayerPrefs.GetInt("LimitSaleNum", 1);
		BoxPanelWatchVideoDiaNum = PlayerPrefs.GetInt("BoxPanelWatchVideoDiaNum", 100);
		isShowPrase = PlayerPrefs.GetInt("isShowPrase", 0) == 1 ? true : false;

		getDaliyFreeDiamond = PlayerPrefs.GetInt("getDaliyFreeDiamond", 0) == 1 ? true : false;
		snipePlayCount = PlayerPrefs.GetInt("snipePlayCount", 1);

		//选择关卡的时候保存狙击点数
		snipCount = PlayerPrefs.GetInt("snipCount", 0);
		snipFreeDaliyCount = PlayerPrefs.GetInt("snipFreeDaliyCount", 3);
		lastSinptime = PlayerPrefs.GetString("lastSinptime", "0");

		getMouthCardCount = PlayerPrefs.GetInt("getMouthCardCount", 0);
		lastGetMouthAwardtime = PlayerPrefs.GetString("lastGetMouthAwardtime", "0");

		isBuyMouthCard = PlayerPrefs.GetInt("isBuyMouthCard", 0) == 1 ? true : false;

		isShowSevenSign = PlayerPrefs.GetInt("isShowSevenSign", 0);
		// The field lastSignTime is stored under the key "FirstSignTime", both here and in
		// SetSaveData.
		lastSignTime = PlayerPrefs.GetString("FirstSignTime", "0");
		// Runs after the gun slots are loaded so that ownership can be copied onto the recommended
		// guns.
		SetRecommendGun();
		GetLastPlaySnipelevel();
		GetLastOpenSuperSaleTime();
		GetLastGetFreeGiftTime();
	}

	//游戏数据保存
	public void SetSaveData() {
		PlayerPrefs.SetInt("PlayerLevel", _savePlayers.level);
		for (int i = 0; i < _savePlayers.haveGuns.Length; i++) {
			PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "Level", _savePlayers.haveGuns[i].gunLevel);
			PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "IsHave", _savePlayers.haveGuns[i].isHave == true ? 1 : 0);
			PlayerPrefs.SetInt("SaveGunI" + i.ToString() + "isUse", _savePlayers.haveGuns[i].isUse == true ? 1 : 0);
		}
		for (int i = 0; i < mGunsClips.Length; i++) {
			PlayerPrefs.SetInt("curGunClip" + i, mGunsClips[i].curGunClip);
		}
		for (int i = 0; i < _savePlayers.saveSkills.Length; i++) {
			PlayerPrefs.SetInt("SaveSkillI" + i.ToString(), _savePlayers.saveSkills[i]);
		}
		for (int i = 0; i < taskIndex.Count; i++) {
			PlayerPrefs.SetInt("taskIndexI" + i.ToString(), taskIndex[i]);
		}
		for (int i = 0; i < choiseTasks.Count; i++) {
			PlayerPrefs.SetInt("choiseTasksI" + i.ToString(), choiseTasks[i].index);
			PlayerPrefs.SetInt("choiseTasksIsFinish" + i.ToString(), choiseTasks[i].isFinishi == true ? 1 : 0);
			PlayerPrefs.SetInt("choiseTasksIsGetAward" + i.ToString(), choiseTasks[i].isGetAward == true ? 1 : 0);
		}
		PlayerPrefs.SetInt("SaveSelectGunIs", _savePlayers.selectGunIs);
		PlayerPrefs.SetInt("SaveSelectGunIs2", _savePlayers.selectGunIs2);
		PlayerPrefs.SetFloat("blood", blood);
		PlayerPrefs.SetFloat("CurHp", _savePlayers.curHp);
		PlayerPrefs.SetFloat("CurEp", _savePlayers.curEp);
		PlayerPrefs.SetFloat("LastEp", _savePlayers.lastEp);


		PlayerPrefs.SetInt("GoldNum", goldNum);
		PlayerPrefs.SetInt("DiamondNum", diamondNum);
		PlayerPrefs.SetInt("isNeedGuide", isNeedGuide == true ? 1 : 0);
		PlayerPrefs.SetInt("disCountGunIndex", disCountGunIndex);
		PlayerPrefs.SetInt("OnlineAwardCount", OnlineAwardCount);
		PlayerPrefs.SetInt("getAawardCount", getAawardCount);

		PlayerPrefs.SetInt("isShowRedPointTask", isShowRedPointTask);

		PlayerPrefs.SetInt("isBuyExpDoubleBag", isBuyExpDoubleBag == true ? 1 : 0);
		PlayerPrefs.SetInt("isBuyVip", isBuyVip == true ? 1 : 0);
		PlayerPrefs.SetInt("SignDate", SignDate);
		PlayerPrefs.SetInt("isBuyGunsBag", isBuyGunsBag == true ? 1 : 0);
		PlayerPrefs.SetInt("isBuy_0_99_Diamond", isBuy_0_99_Diamond == true ? 1 : 0);

		PlayerPrefs.SetInt("shareFacebook", shareFacebook);
		PlayerPrefs.SetInt("guireStep", guireStep);
		PlayerPrefs.SetInt("isShowNewEndlessLevelImg", isShowNewEndlessLevelImg == true ? 1 : 0);
		PlayerPrefs.SetInt("isShowNewSnipeLevelImg", isShowNewSnipeLevelImg == true ? 1 : 0);
		PlayerPrefs.SetInt("isShowNewAwardLevelImg", isShowNewAwardLevelImg == true ? 1 : 0);
		PlayerPrefs.SetInt("isShowGunRecomd1", isShowGunRecomd1 == true ? 1 : 0);
		PlayerPrefs.SetInt("isShowGunRecomd2", isShowGunRecomd2 == true ? 1 : 0);
		PlayerPrefs.SetInt("isBuyFlashGun", isBuyFlashGun == true ? 1 : 0);
		PlayerPrefs.SetInt("isBuyManicGun", isBuyManicGun == true ? 1 : 0);
		PlayerPrefs.SetInt("isBuySuperSale", isBuySuperSale == true ? 1 : 0);
		PlayerPrefs.SetInt("isBuyLimitSale", isBuyLimitSale == true ? 1 : 0);
		PlayerPrefs.SetString("FirstSignTime", lastSignTime);
		PlayerPrefs.SetInt("snipeLevelId", snipeLevelId);

		PlayerPrefs.SetInt("SuperSaleNum", SuperSaleNum);
		PlayerPrefs.SetInt("LimitSaleNum", LimitSaleNum);

		PlayerPrefs.SetInt("BoxPanelWatchVideoDiaNum", BoxPanelWatchVideoDiaNum);
		PlayerPrefs.SetInt("isShowPrase", isShowPrase == true ? 1 : 0);
		PlayerPrefs.SetInt("getDaliyFreeDiamond", getDaliyFreeDiamond == true ? 1 : 0);
		PlayerPrefs.SetInt("snipePlayCount", snipePlayCount);

		PlayerPrefs.SetInt("snipCount", snipCount);
		PlayerPrefs.SetInt("snipFreeDaliyCount", snipFreeDaliyCount);
		PlayerPrefs.SetString("lastSinptime", lastSinptime);

		PlayerPrefs.SetString("lastGetMouthAwardtime", lastGetMouthAwardtime);
		PlayerPrefs.SetInt("isBuyMouthCard", isBuyMouthCard == true ? 1 : 0);
		PlayerPrefs.SetInt("getMouthCardCount", getMouthCardCount);

		PlayerPrefs.SetInt("isShowSevenSign", isShowSevenSign);
		SetLastOpenSuperSaleTime();
		SetLastPlaySnipelevel();

		SetLastGetFreeGiftTime();
		// Flushes all PlayerPrefs changes to storage in one go.
		PlayerPrefs.Save();

	}

	/// <summary>
	/// Compares every gun slot with every recommended gun and copies isHave when gunId matches. If
	/// two slots share an id, the later slot wins.
	/// </summary>
	private void SetRecommendGun() {
		for (int i = 0; i < _savePlayers.haveGuns.Length; i++) {
			for (int j = 0; j < reconmendGun.Length; j++) {
				if (_savePlayers.haveGuns[i].gunId == reconmendGun[j].gunId) {
					reconmendGun[j].isHave = _savePlayers.haveGuns[i].isHave;
				}
			}
		}
	}

	//关卡解锁进度
	public void SetUnclockLevelNum(int index = 0) {
		// Writes only the PlayerPrefs key. saveUnclockChapterI keeps its old value until
		// GetUnclockLevelNum is called again, and SetPassLevelNum works the same way.
		PlayerPrefs.SetInt("saveUnclockChapterI", index);
	}
	//关卡解锁进度
	public int GetUnclockLevelNum() {
		// With everything unlocked, the default is ChapterMaxNum (51). Otherwise only chapter
		// index 0 is open. A stored value still wins in both cases.
		if (InitData.self.isUnclockEveryLeve) {
			saveUnclockChapterI = PlayerPrefs.GetInt("saveUnclockChapterI", ChapterMaxNum);
		} else {
			saveUnclockChapterI = PlayerPrefs.GetInt("saveUnclockChapterI", 0);
		}
		return saveUnclockChapterI;
	}
	//关卡通关进度
	public void SetPassLevelNum(int index = 0) {
		PlayerPrefs.SetInt("savePassChapterI", index);
	}
	//关卡通关进度
	public int GetPassLevelNum() {
		if (InitData.self.isUnclockEveryLeve) {
			savePassChapterI = PlayerPrefs.GetInt("savePassChapterI", ChapterMaxNum);
		} else {
			// The default is -1, one below the default unlock index 0, so with nothing saved no
			// chapter counts as passed.
			savePassChapterI = PlayerPrefs.GetInt("savePassChapterI", -1);
		}
		return savePassChapterI;
	}

	//打开教程
	public void OpenGuide(TeachStep teachStep) {
		// Opens the tutorial panel first, then looks it up through GetUIObject to start the given
		// step.
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTutorial);
		Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().SetStartTeach(teachStep);
	}

	//关闭教程
	public void ClossGuide() {
		// Does nothing when no tutorial panel object exists.
		if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial) == null) {
			return;
		} else {
			Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().SetEndTeach();
		}
	}

	public void SetLastTaskTime() {
		PlayerPrefs.SetString("lastTaskTime", lastTaskTime);
	}

	public void GetLastTaskTime() {
		lastTaskTime = PlayerPrefs.GetString("lastTaskTime", "0");
	}

	public void SetLastShowStorytime() {
		PlayerPrefs.SetString("lastShowStorytime", lastShowStorytime);
	}
	public void GetLastShowStorytime() {
		lastShowStorytime = PlayerPrefs.GetString("lastShowStorytime", "0");
	}

	public void SetLastOpenSuperSaleTime() {
		PlayerPrefs.SetString("lastOpenSuperSaleTime", lastOpenSuperSaleTime);
	}

	public void GetLastOpenSuperSaleTime() {
		lastOpenSuperSaleTime = PlayerPrefs.GetString("lastOpenSuperSaleTime", "0");
	}

	/// <summary>
	/// Returns true when more than a day (864000000000 ticks, 24 hours) has passed since lastTime.
	/// The stored default "0" counts as long ago, so it gives true. long.Parse throws if the string
	/// is not a number.
	/// </summary>
	public bool JudgeTimeIsMoreOneDay(string lastTime) {
		System.DateTime now = System.DateTime.Now;
		long ticksNowTime = now.Ticks;
		long lastTimeNum = long.Parse(lastTime);
		long missTime = ticksNowTime - lastTimeNum;
		if (missTime > 864000000000L)// 1天=864000000000 ticks，1分=600000000 ticks，1小时=36000000000 ticks
		{
			return true;
		} else {
			return false;
		}

	}

	public void SetLastHoruTime() {
		PlayerPrefs.SetString("LastHoruTime", lastHourTime);
	}

	public void GetLastHourTime() {
		lastHourTime = PlayerPrefs.GetString("LastHoruTime", "0");
	}

	public void SetLastOnlineTime() {
		PlayerPrefs.SetString("lastOnlineTime", lastOnlineTime);
	}

	public void GetLastOnlineTime() {
		lastOnlineTime = PlayerPrefs.GetString("lastOnlineTime", "0");
	}

	public void SetLastPlaySnipelevel() {
		PlayerPrefs.SetString("lastPlaySnipelevel", lastPlaySnipelevel);
	}

	public void GetLastPlaySnipelevel() {
		lastPlaySnipelevel = PlayerPrefs.GetString("lastPlaySnipelevel", "0");
	}


	//小时
	public bool JudgeTimeIsMoreOneHour(string lastTime, float hour=1) {
		// The threshold is hour times 36000000000 ticks. For example, hour = 0.5 gives 18000000000
		// ticks, which is 30 minutes. The elapsed ticks go into timeMissing only when that limit
		// has not been passed.
		System.DateTime now = System.DateTime.Now;
		long ticksNowTime = now.Ticks;
		long lastTimeNum = long.Parse(lastTime);
		missTime = (ticksNowTime - lastTimeNum);
		if (missTime > hour * 36000000000)// 1小时=36000000000 ticks
		{
			return true;
		} else {
			timeMissing = missTime;
			return false;
		}

	}
		
	/// <summary>
	/// Hourly cycle based on lastHourTime. After more than an hour it marks the recommended guns
	/// for refresh, stamps now as the new start and saves it, and leaves the text unchanged this
	/// call. Otherwise it shows the time left.
	/// </summary>
	public void ShowResidueTime(Text text) {
		signTime = System.DateTime.Now;
		signTimeNum = signTime.Ticks;
		mistiming2 = signTimeNum - long.Parse(Instance.lastHourTime);
		if (mistiming2 > 36000000000)//1小时
		{
			isChangeReconMendeGun = true;
			// The gun store also calls this when no level chooser has been opened yet.
			if (ChoiceLevelPanel.instance != null) ChoiceLevelPanel.instance.isRestDiscountGun = true;
			Instance.lastHourTime = signTimeNum.ToString();
			Instance.SetLastHoruTime();
		} else {
			// Example: 20 min 15 s elapsed is 12150000000 ticks, leaving 23850000000. That is 39
			// whole minutes of 600000000 ticks with 450000000 left over, which is 45 seconds of
			// 10000000 ticks, so the text reads "39: 45".
			minute2 = (36000000000 - mistiming2) % 36000000000 / 600000000;
			second2 = (36000000000 - mistiming2) % 36000000000 % 600000000 / 10000000;
			if (second2 < 10) {
				text.text = minute2 + ": 0" + second2;
			} else {
				text.text = minute2 + ": " + second2;
			}
		}
	}

	public void SetLaetInEndlessTime() {
		PlayerPrefs.SetString("laetInEndlessTime", laetInEndlessTime);
	}

	public void GetLsaetInEndlessTime() {
		laetInEndlessTime = PlayerPrefs.GetString("laetInEndlessTime", "0");
	}

	public void SetLastWatchVideoTime() {
		PlayerPrefs.SetString("lastWatchVideoTime", lastWatchVideoTime);
		PlayerPrefs.SetInt("lastWatchVideocount", lastWatchVideocount);
	}

	public void GetLastWatchVideoTime() {
		lastWatchVideocount = PlayerPrefs.GetInt("lastWatchVideocount", 0);
		lastWatchVideoTime = PlayerPrefs.GetString("lastWatchVideoTime", "0");
	}

	public void SetLastGetFreeGiftTime() {
		PlayerPrefs.SetString("lastGetFreeGiftTime", lastGetFreeGiftTime);
	}

	public void GetLastGetFreeGiftTime() {
		lastGetFreeGiftTime = PlayerPrefs.GetString("lastGetFreeGiftTime", "0");
	}

	/// <summary>
	/// 判断是否超过指定时间，并显示剩余时间
	/// </summary>
	/// <param name="lastTime"></param>
	/// <param name="time"></param>
	/// <returns></returns>
	public bool JudgeTimeIsMoreMinit(string lastTime, long time, Text TimeText, bool isShowTimeout = false, Text TimeText2 = null, Text TimeText3 = null, Text TimeText4 = null, Text TimeText5 = null) {
		System.DateTime now = System.DateTime.Now;
		long ticksNowTime = now.Ticks;
		long lastTimeNum = long.Parse(lastTime);
		mistiming3 = (ticksNowTime - lastTimeNum);
		if (mistiming3 > time)// 1天=864000000000 ticks，1分=600000000 ticks，1小时=36000000000 ticks
		{
			if (isShowTimeout) {
				TimeText.text = "Time Out";
			} else {
				TimeText.text = string.Empty;
			}
			if (TimeText2 != null) {
				TimeText2.gameObject.SetActive(false);
			}
			if (TimeText3 != null) {
				TimeText3.gameObject.SetActive(false);
			}
			if (TimeText4 != null) {
				TimeText4.gameObject.SetActive(false);
			}
			if (TimeText5 != null) {
				TimeText5.gameObject.SetActive(false);
			}
			return true;
		} else {
			TimeText.gameObject.SetActive(true);
			// Example: time = 72000000000 (2 h) and 18050000000 ticks elapsed leave 53950000000.
			// That is 1 hour, 29 minutes and 55 seconds, shown as "01:29:55". The hour field is
			// left out when it is 0.
			hour = (time - mistiming3) / 36000000000;
			minute3 = (time - mistiming3) % 36000000000 / 600000000;
			second3 = (time - mistiming3) % 36000000000 % 600000000 / 10000000;

			string hourstr;
			string minutestr;
			string secondstr;

			if (hour < 10) {
				hourstr = "0" + hour;
			} else {
				hourstr = hour.ToString();
			}

			if (minute3 < 10) {
				minutestr = "0" + minute3;
			} else {
				minutestr = minute3.ToString();
			}
			if (second3 < 10) {
				secondstr = "0" + second3;
			} else {
				secondstr = second3.ToString();
			}
			if (hour > 0) {
				TimeText.text = hourstr + ":" + minutestr + ":" + secondstr;
			} else {
				TimeText.text = minutestr + ":" + secondstr;
			}
			// Each extra text copies the main text only once saveUnclockChapterI has reached 13,
			// 24, 29 or 39 respectively. Below that threshold it is hidden.
			SetCutTimeTextShow(TimeText, TimeText2, 13);
			SetCutTimeTextShow(TimeText, TimeText3, 24);
			SetCutTimeTextShow(TimeText, TimeText4, 29);
			SetCutTimeTextShow(TimeText, TimeText5, 39);
			return false;
		}

	}
	//设置其他关卡倒计时的显示
	public void SetCutTimeTextShow(Text mText, Text curText,int id) {
		// A null curText is skipped. Otherwise the text is shown with mText's text only when the
		// unlocked chapter index is at least id, and hidden when it is not.
		if (curText != null && Instance.saveUnclockChapterI >= id) {
			curText.gameObject.SetActive(true);
			curText.text = mText.text;
		} else if (curText != null) {
			curText.gameObject.SetActive(false);
		}
	}

	long lastAwardTimeNum;

	/// <summary>
	/// Sets the turntable red-point flag from the "lastAwardTime" timestamp. While getAawardCount
	/// is at least 1 the wait is 5 minutes (3000000000 ticks); at 0 it is a full day.
	/// </summary>
	public void ShowResidueTime() {
		lastAwardTimeNum = long.Parse(PlayerPrefs.GetString("lastAwardTime", "0"));
		if (Instance.getAawardCount >= 1) {
			signTime = System.DateTime.Now;
			signTimeNum = signTime.Ticks;
			mistiming = signTimeNum - lastAwardTimeNum;
			if (mistiming > 3000000000)//5分钟
			{
				Instance.isShowTurnTableRedPoint = true;
			} else {
				Instance.isShowTurnTableRedPoint = false;
			}
		} else {
			signTime = System.DateTime.Now;
			signTimeNum = signTime.Ticks;
			mistiming = signTimeNum - lastAwardTimeNum;
			if (mistiming > 864000000000)//一天时间
			{
				Instance.isShowTurnTableRedPoint = true;
			} else {
				Instance.isShowTurnTableRedPoint = false;
			}
		}
	}

	/// <summary>
	/// Scratch fields for the time helpers above. They hold the result of the last call and are
	/// overwritten on the next one.
	/// </summary>
	private System.DateTime signTime;
	[NonSerialized]
	public long signTimeNum;
	private long mistiming;

	private long mistiming2;
	private long minute2;
	private long second2;

	private long mistiming3;
	private long hour;
	private long minute3;
	private long second3;

	[NonSerialized]
	public string laetInEndlessTime;
	[NonSerialized]
	public string lastWatchVideoTime;
	[NonSerialized]
	public int lastWatchVideocount;
	[NonSerialized]
	public string lastGetFreeGiftTime;

	[System.Serializable]
	public class GunsChip {
		public int gunId;
		public int needGunClip;
		public int curGunClip;//当前的枪强化材料
		public Sprite curGunClipImg;
	}

	static Action<bool,PushType,AdPlayResultCode, int> fu = null;
}
