/*
 * Runs the level-selection screen. It reads progress, currency, owned guns and timers from the
 * DataManager singleton, shows the levels on five swipeable pages, and sends each button to the
 * game, a shop or a reward panel through UIManager. Awake works out the unlocked pages and the
 * selected level from the saved unlocked chapter. SetBaseInfo then fills the current-level fields
 * that SetDragInit and SetPanelInit display, so those calls must keep that order. Update polls
 * DataManager every frame to hide bought offers, refresh red dots and countdowns, reroll the
 * discounted gun and advance the tutorial, and most actions push the opened panel onto
 * DataManager.Instance.uiPanels, which SetBack pops.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the selected level and the shown page, both derived from DataManager progress, plus the
/// cached data of the discounted gun offer.
/// </summary>
public class ChoiceLevelPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points at whichever panel woke most recently.
	/// </summary>
	public static ChoiceLevelPanel instance;

	/// <summary>
	/// One shared generator serves both the discounted-gun reroll and the chance roll that opens
	/// the video page.
	/// </summary>
	private System.Random ran = new System.Random();

	public Button backBtn;

	public Button playgameBtn;

	public Button leftBtn;

	public Button rightBtn;

	public PageInfo[] PageBtns;

	public ChoiceEndLessLevel[] endlessBtns;

	public ChoiceAwardLevel[] awardBtns;

	public SnipeLevelManager[] snipeBtns;

	public Button onLineReward;

	public Button sevensDayBtn;

	public Button turntableBtn;

	public Button taskBtn;

	public Button gunsBtn;

	public Button faceBookBtn;

	public Button recommendBtn;

	public Button upgradeBtn;

	public Button gunsBag;

	public Button VipBtn;

	public Button IKnow;

	public Button videoPass;

	public Button limitSaleBtn;

	public Text onLineTimeText;

	public Text discountTimeStr;

	/// <summary>
	/// Seconds left on a countdown that WaitForTimeDOClick lowers by the frame time on each Update,
	/// clamped at zero.
	/// </summary>
	public float disappearTime;

	/// <summary>
	/// Chapter id of the selected level. SetBaseInfo matches it against every levelID and snipe
	/// levelId, and the play paths pass it to LevelManager.loadGameLevel.
	/// </summary>
	public int curLevelID;

	public int unLockPage;

	/// <summary>
	/// Page of the selected level, as stored on its level button. SetDragInit reads it to place the
	/// page strip, while pageID tracks the page shown after swipes.
	/// </summary>
	public int curPageID;

	/// <summary>
	/// Level id copied from the matching button. SetLeftBtn compares it with the saved unlocked
	/// chapter so the arrows never step past progress.
	/// </summary>
	public int curLevelNum;

	/// <summary>
	/// 1-based position of the selected level on its page. Together with curMastNum it bounds the
	/// arrow buttons and forms the label, for example 3/10.
	/// </summary>
	public int curLevelindex;

	/// <summary>
	/// Number of level buttons on the selected level's page, and the upper bound SetLeftBtn checks
	/// against.
	/// </summary>
	public int curMastNum;

	/// <summary>
	/// Required gun level copied from the matching level button by SetBaseInfo.
	/// </summary>
	private int gunNeedLV;

	private string levelMessageStr;

	private string levelDifficuteStr;

	public Text timeCutText;

	public Text timeCutText1;

	public Text timeCutText2;

	public Text timeCutText3;

	public Text timeCutText4;

	private bool clickGunBag = true;

	private int disCountGunId;

	private string discountGunNane;

	private int discountGunPrice;

	private int discountGunStarNum;

	private Sprite recommendGunSp;

	public Text curLevel;

	public Text gunNameText;

	public Text gunLvText;

	public bool warningIsShow;

	public GameObject warning;

	public Text levelMessageText;

	public Text levelDifficuteText;

	public Text rewardCountText;

	public RecommendPanel recommendPage;

	public Image recommendGunImg;

	public Text recommendGunName;

	public int passId;

	private Vector3 startDragPos;

	private Vector3 endDragPos;

	public Transform pages;

	/// <summary>
	/// Page currently shown, from 1 to 5. SetUnlockPage sets it from progress, and each swipe moves
	/// it by one; SetLeftDrag refuses to go past 5 and SetRightDrag refuses to go below 1.
	/// </summary>
	public int pageID;

	public GameObject[] dragIndexImg;

	/// <summary>
	/// Gates swipes. It is cleared when a page tween starts and set again in the tween's
	/// OnComplete, so a new drag is ignored until the half-second move ends.
	/// </summary>
	private bool isStartDrag;

	private string lastSignTime;

	private string lastHourTime;

	private int disCountGunIndex;

	/// <summary>
	/// Set by Update when the player owns the gun currently on discount. While
	/// isChangeReconMendeGun is on, this triggers an immediate reroll and the flag is cleared
	/// again.
	/// </summary>
	public bool isRestDiscountGun;

	public GameObject awardRedPoint;

	public GameObject onlineRedPoint;

	public GameObject taskRedPoint;

	public GameObject gunsRedPoint;

	public GameObject discountImg;

	public GameObject shadowImg;

	public bool isClick;

	public GameObject praisepage;

	public GameObject newLevelModelTip;

	public GameObject newLevelModelTipPanel;

	public GameObject AwardLevelModelTip;

	public GameObject EndlessLevelModelTip;

	public GameObject snipeLevelModelTip;

	public GameObject unlockTip;

	public GameObject awardTip;

	public Text unlockLevel;

	public Text snipeLevelIDText;

	public GameObject SnipePanel;

	public Button snipePlayBtn;

	public Button snipeVIPPlayBtn;

	/// <summary>
	/// Lets snipePlayBtn start the snipe level without VIP.
	/// </summary>
	public bool isCanPlaySnipe;

	public Button snipeGunAWM;

	public Button snipeGunM12;

	public Button moneys;

	public Button yesBuyBtn;

	public Button noBuyBtn;

	public Button mouthCardBtn;

	/// <summary>
	/// Records which snipe offer was opened last: 1 for the snipeGunAWM button, 2 for snipeGunM12
	/// and 3 for moneys. The buy confirmation passes it to SetBuySnipeRecoumend.
	/// </summary>
	public int snipeGunI;

	public GameObject snipeBuyPanel;

	public GameObject snipeGunAWMObj;

	public GameObject snipeGunM12Obj;

	public GameObject moneysObj;

	public Image WenHao;

	public Button upgradeBtn2;

	public Text gunNameText2;

	public Text gunLvText2;

	public bool warningIsShow2;

	public GameObject warning2;

	public Text usingText;

	private string nowSignTime;

	private long nowSignTimeNum;

	/// <summary>
	/// When true, the video page opens as soon as SetShowVideoAwardPage runs. When false, it opens
	/// after a two-second wait with a 35 in 100 chance.
	/// </summary>
	public bool isEveryShow;

	public float showCd;

	public GameObject videoPage;

	private GameObject tip;

	public GameObject levelTitle;

	public GameObject endlessTitle;

	public GameObject awardTitle;

	public GameObject snipeTitle;

	public TeachStep step1;

	public TeachStep step3;

	public TeachStep step5;

	public TeachStep step6;

	/// <summary>
	/// The calls run in a fixed order. SetUnlockPage sets pageID and the lock flags, and
	/// SetBaseInfo turns curLevelID into curPageID and the level text fields. SetDragInit and
	/// SetPanelInit then display those fields, so running SetBaseInfo later would leave them
	/// showing stale or default values.
	/// </summary>
	private void Awake()
	{
		instance = this;
		isStartDrag = true;
		isRestDiscountGun = false;
		// This local copy is the index ShowRecommend reuses when less than an hour has passed.
		disCountGunIndex = DataManager.Instance.disCountGunIndex;
		passId = DataManager.Instance.savePassChapterI;
		curLevelID = DataManager.Instance.saveUnclockChapterI;
		lastSignTime = DataManager.Instance.lastSignTime;
		lastHourTime = DataManager.Instance.lastHourTime;
		isClick = false;
		clickGunBag = false;
		ShowSecondGun();
		SetUnlockPage();
		SetBaseInfo();
		SetDragInit();
		SetPanelInit(curLevelID);
		RecommendSnipeGun();
	}

	/// <summary>
	/// Each band of ten chapters unlocks one more page. For example, saveUnclockChapterI 13 falls
	/// in the second branch: pageID becomes 2, pages 0 and 1 unlock and page 1 is marked isTrue.
	/// The later checks only set award, endless and snipe buttons to unlocked and never lock them
	/// again, so with 13 award buttons 0 and 1, endless button 0 and every snipe button open.
	/// </summary>
	public void SetUnlockPage()
	{
		if (DataManager.Instance.saveUnclockChapterI < 10)
		{
			pageID = 1;
			PageBtns[0].isUnclock = true;
			PageBtns[1].isUnclock = false;
			PageBtns[2].isUnclock = false;
			PageBtns[3].isUnclock = false;
			PageBtns[4].isUnclock = false;
			PageBtns[0].isTrue = true;
		}
		else if (DataManager.Instance.saveUnclockChapterI < 20)
		{
			pageID = 2;
			PageBtns[0].isUnclock = true;
			PageBtns[1].isUnclock = true;
			PageBtns[2].isUnclock = false;
			PageBtns[3].isUnclock = false;
			PageBtns[4].isUnclock = false;
			PageBtns[1].isTrue = true;
		}
		else if (DataManager.Instance.saveUnclockChapterI < 30)
		{
			pageID = 3;
			PageBtns[0].isUnclock = true;
			PageBtns[1].isUnclock = true;
			PageBtns[2].isUnclock = true;
			PageBtns[3].isUnclock = false;
			PageBtns[4].isUnclock = false;
			PageBtns[2].isTrue = true;
		}
		else if (DataManager.Instance.saveUnclockChapterI < 40)
		{
			pageID = 4;
			PageBtns[0].isUnclock = true;
			PageBtns[1].isUnclock = true;
			PageBtns[2].isUnclock = true;
			PageBtns[3].isUnclock = true;
			PageBtns[4].isUnclock = false;
			PageBtns[3].isTrue = true;
		}
		else
		{
			pageID = 5;
			PageBtns[0].isUnclock = true;
			PageBtns[1].isUnclock = true;
			PageBtns[2].isUnclock = true;
			PageBtns[3].isUnclock = true;
			PageBtns[4].isUnclock = true;
			PageBtns[4].isTrue = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 4)
		{
			awardBtns[0].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 13)
		{
			awardBtns[1].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 24)
		{
			awardBtns[2].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 29)
		{
			awardBtns[3].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 39)
		{
			awardBtns[4].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 9)
		{
			endlessBtns[0].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 18)
		{
			endlessBtns[1].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 25)
		{
			endlessBtns[2].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 29)
		{
			endlessBtns[3].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 39)
		{
			endlessBtns[4].isUnlock = true;
		}
		if (DataManager.Instance.saveUnclockChapterI >= 6)
		{
			for (int i = 0; i < snipeBtns.Length; i++)
			{
				snipeBtns[i].isUnclock = true;
			}
		}
		// SetPraise sets isShowPrase before showing the page, so reaching chapter 5 and later 10
		// shows it at most once while that flag stays true.
		if (DataManager.Instance.saveUnclockChapterI == 5 || DataManager.Instance.saveUnclockChapterI == 10)
		{
			SetPraise();
		}
	}

	/// <summary>
	/// The second gun slot counts as in use only for VIP players with selectGunIs2 at 0 or above.
	/// Otherwise WenHao shows instead of the gun name, the slot reads UNUSED, and warningIsShow2
	/// mirrors the same state.
	/// </summary>
	public void ShowSecondGun()
	{
		if (DataManager.Instance.isBuyVip && DataManager.Instance._savePlayers.selectGunIs2 >= 0)
		{
			gunNameText2.gameObject.SetActive(true);
			warningIsShow2 = true;
			WenHao.gameObject.SetActive(false);
			usingText.text = "USEING";
		}
		else
		{
			WenHao.gameObject.SetActive(true);
			gunNameText2.gameObject.SetActive(false);
			warningIsShow2 = false;
			usingText.text = "UNUSED";
		}
	}

	/// <summary>
	/// Shows snipe progress as current over maximum, for example 3/20.
	/// </summary>
	public void SetSnipePageInit()
	{
		snipeLevelIDText.text = DataManager.Instance.snipeLevelId + "/" + DataManager.Instance.maxSnipeLevelNum;
	}

	/// <summary>
	/// Clears the dot, then lights it if any gun is not owned, the player level reaches its
	/// roleLimit, and its diamond or gold price is strictly below that balance. For example,
	/// payGold 1000 with 1500 gold at level 5 and roleLimit 3 qualifies, but a price equal to the
	/// balance does not. Update calls this every frame.
	/// </summary>
	public void SetGunsIsCanShowRedPoint()
	{
		gunsRedPoint.SetActive(false);
		for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
		{
			if ((DataManager.Instance._savePlayers.haveGuns[i].payDiamond < DataManager.Instance.diamondNum || DataManager.Instance._savePlayers.haveGuns[i].payGold < DataManager.Instance.goldNum) && DataManager.Instance._savePlayers.level >= DataManager.Instance._savePlayers.haveGuns[i].roleLimit && !DataManager.Instance._savePlayers.haveGuns[i].isHave)
			{
				gunsRedPoint.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Scans every page's level buttons for curLevelID and copies the match's page, index, count,
	/// texts, gun level and rewards; the rewards go straight into DataManager for the next game.
	/// The loops do not stop at a match, so a later duplicate id wins, and with no match the fields
	/// keep their previous values.
	/// </summary>
	public void SetBaseInfo()
	{
		for (int i = 0; i < PageBtns.Length; i++)
		{
			for (int j = 0; j < PageBtns[i].levelBtns.Length; j++)
			{
				if (curLevelID == PageBtns[i].levelBtns[j].levelID)
				{
					curPageID = PageBtns[i].levelBtns[j].pageID;
					curLevelNum = PageBtns[i].levelBtns[j].levelID;
					curLevelindex = PageBtns[i].levelBtns[j].levelIndex;
					curMastNum = PageBtns[i].levelBtns.Length;
					levelMessageStr = PageBtns[i].levelBtns[j].levelMessage;
					levelDifficuteStr = PageBtns[i].levelBtns[j].levelDifficute;
					gunNeedLV = PageBtns[i].levelBtns[j].gunNeedLv;
					DataManager.Instance.awardgoldNum = PageBtns[i].levelBtns[j].goldCount;
					DataManager.Instance.awarddiamondNum = PageBtns[i].levelBtns[j].diamondCount;
					DataManager.Instance.awardExp = PageBtns[i].levelBtns[j].expCount;
					DataManager.Instance.awardClips = PageBtns[i].levelBtns[j].clipCount;
				}
			}
		}
		// Snipe items are checked after normal buttons, so for an id found in both places the
		// snipe rewards are the ones kept.
		for (int k = 0; k < snipeBtns.Length; k++)
		{
			for (int l = 0; l < snipeBtns[k].mSnipeItem.Length; l++)
			{
				if (curLevelID == snipeBtns[k].mSnipeItem[l].levelId)
				{
					DataManager.Instance.awardgoldNum = snipeBtns[k].mSnipeItem[l].awardGoldNum;
					DataManager.Instance.awarddiamondNum = snipeBtns[k].mSnipeItem[l].awardDiamondNum;
					DataManager.Instance.awardExp = snipeBtns[k].mSnipeItem[l].awardExpNum;
					DataManager.Instance.awardClips = snipeBtns[k].mSnipeItem[l].awardClipNum;
				}
			}
		}
		// Writes the name of the selected primary gun, and for VIP players with a second gun
		// chosen, that gun's name too.
		for (int m = 0; m < DataManager.Instance._savePlayers.haveGuns.Length; m++)
		{
			if (DataManager.Instance._savePlayers.selectGunIs == DataManager.Instance._savePlayers.haveGuns[m].gunId)
			{
				gunNameText.text = DataManager.Instance._savePlayers.haveGuns[m].gunName;
			}
			if (DataManager.Instance.isBuyVip && DataManager.Instance._savePlayers.selectGunIs2 >= 0 && DataManager.Instance._savePlayers.selectGunIs2 == DataManager.Instance._savePlayers.haveGuns[m].gunId)
			{
				gunNameText2.text = DataManager.Instance._savePlayers.haveGuns[m].gunName;
			}
		}
	}

	/// <summary>
	/// Every button is routed to the single OnButtonClick handler, which tells them apart by
	/// GameObject. After that, Start requests a screen advertisement, schedules the video page,
	/// restores the discount offer, resolves the online reward cycle and sets the task dot.
	/// </summary>
	private void Start()
	{
		EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(playgameBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(onLineReward.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(sevensDayBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(turntableBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(taskBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(gunsBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(faceBookBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(recommendBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(upgradeBtn2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(gunsBag.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(VipBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(limitSaleBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(IKnow.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(videoPass.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(snipePlayBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(snipeVIPPlayBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(snipeGunAWM.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(snipeGunM12.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(moneys.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(yesBuyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(noBuyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(mouthCardBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		DataManager.Instance.OpenScreenAdvertisement(35);
		if (DataManager.Instance.saveUnclockChapterI >= 0)
		{
			SetShowVideoAwardPage();
		}
		ShowRecommend();
		// The online reward button hides when the cycle count is 0. A day past lastOnlineTime
		// restarts the cycle at 1 and shows it again, and because that check runs second, it wins.
		if (DataManager.Instance.OnlineAwardCount == 0)
		{
			onLineReward.gameObject.SetActive(false);
		}
		if (DataManager.Instance.JudgeTimeIsMoreOneDay(DataManager.Instance.lastOnlineTime))
		{
			DataManager.Instance.OnlineAwardCount = 1;
			onLineReward.gameObject.SetActive(true);
		}
		// The task dot is cleared first and lights if any chosen task isFinishi.
		taskRedPoint.SetActive(false);
		for (int i = 0; i < DataManager.Instance.choiseTasks.Count; i++)
		{
			if (DataManager.Instance.choiseTasks[i].isFinishi)
			{
				taskRedPoint.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Polls DataManager every frame instead of waiting for events. Bought offers hide their
	/// buttons, countdown texts refresh, the discount is rerolled as soon as its gun is owned, red
	/// dots follow reward state, and the tutorial advances.
	/// </summary>
	private void Update()
	{
		if (DataManager.Instance.isBuyMouthCard)
		{
			mouthCardBtn.gameObject.SetActive(false);
		}
		if (DataManager.Instance.isBuyGunsBag)
		{
			gunsBag.gameObject.SetActive (false);
		}
		if (DataManager.Instance.isBuyVip)
		{
			VipBtn.gameObject.SetActive(false);
			snipeVIPPlayBtn.gameObject.SetActive(false);
		}
		if (DataManager.Instance.shareFacebook == 1)
		{
			faceBookBtn.gameObject.SetActive(false);
		}
		DataManager.Instance.ShowResidueTime();
		WaitForTimeDOClick();
		SetGunsIsCanShowRedPoint();
		// Passes laetInEndlessTime, a fixed tick span and the five countdown texts to DataManager,
		// which fills in the texts.
		DataManager.Instance.JudgeTimeIsMoreMinit(DataManager.Instance.laetInEndlessTime, 2400000000L, timeCutText, false, timeCutText1, timeCutText2, timeCutText3, timeCutText4);
		DataManager.Instance.ShowResidueTime(discountTimeStr);
		// Sets isRestDiscountGun when the gun at the current disCountGunIndex is owned. This loop
		// never clears the flag; only the reroll below does.
		for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
		{
			if (DataManager.Instance._savePlayers.haveGuns[i].gunId == DataManager.Instance.reconmendGun[DataManager.Instance.disCountGunIndex].gunId && DataManager.Instance._savePlayers.haveGuns[i].isHave)
			{
				isRestDiscountGun = true;
			}
		}
		onLineTimeText.text = DataManager.Instance.onLineTimeStr;
		if (DataManager.Instance.isChangeReconMendeGun)
		{
			if (isRestDiscountGun)
			{
				isRestDiscountGun = false;
				// ran.Next(0, Length) yields an index from 0 to Length - 1. This path takes any
				// index, then stores the current time as ticks in lastHourTime, persists it, and
				// reloads, the same bookkeeping ShowRecommend performs after an hour.
				int num = ran.Next(0, DataManager.Instance.reconmendGun.Length);
				DataManager.Instance.disCountGunIndex = num;
				SetDisCountInit(num);
				ChangeReconmend();
				System.DateTime now = System.DateTime.Now;
				nowSignTimeNum = now.Ticks;
				nowSignTime = now.Ticks.ToString();
				DataManager.Instance.lastHourTime = nowSignTime;
				DataManager.Instance.SetLastHoruTime();
				DataManager.Instance.SetSaveData();
				DataManager.Instance.SetLoadData();
			}
		}
		else
		{
			discountTimeStr.gameObject.SetActive(false);
			discountImg.SetActive(false);
			shadowImg.SetActive(true);
		}
		// The turntable dot needs both a positive getAawardCount and isShowTurnTableRedPoint.
		if (DataManager.Instance.getAawardCount > 0 && DataManager.Instance.isShowTurnTableRedPoint)
		{
			awardRedPoint.SetActive(true);
		}
		else
		{
			awardRedPoint.SetActive(false);
		}
		// The online dot lights once onLineTime reaches 0, the same condition OnButtonClick
		// requires before the online button does anything.
		if (DataManager.Instance.onLineTime <= 0f)
		{
			onlineRedPoint.SetActive(true);
		}
		else
		{
			onlineRedPoint.SetActive(false);
		}
		// Tutorial state machine: guireStep 1, 2 and 3 each advance one step on isNext, 6 advances
		// on isShowAwardlevelGuird, and 7 and 8 advance on isNext. Step 8 also clears isNeedGuide,
		// ending the guide at 9. Blocks that clear isNext keep the following block from firing in
		// the same frame, and every step is saved immediately.
		if (DataManager.Instance.isNeedGuide)
		{
			if (DataManager.Instance.guireStep == 1 && DataManager.Instance.isNext)
			{
				DataManager.Instance.isNext = false;
				DataManager.Instance.guireStep = 2;
				DataManager.Instance.OpenGuide(step1);
				DataManager.Instance.SetSaveData();
			}
			if (DataManager.Instance.guireStep == 2 && DataManager.Instance.isNext)
			{
				DataManager.Instance.guireStep = 3;
				DataManager.Instance.isNext = false;
				DataManager.Instance.OpenGuide(step1);
				DataManager.Instance.SetSaveData();
			}
			if (DataManager.Instance.guireStep == 3 && DataManager.Instance.isNext)
			{
				DataManager.Instance.guireStep = 4;
				DataManager.Instance.OpenGuide(step3);
				DataManager.Instance.SetSaveData();
			}
			if (DataManager.Instance.guireStep == 6 && DataManager.Instance.isShowAwardlevelGuird)
			{
				DataManager.Instance.isShowAwardlevelGuird = false;
				DataManager.Instance.isNext = false;
				DataManager.Instance.guireStep = 7;
				DataManager.Instance.OpenGuide(step5);
				DataManager.Instance.SetSaveData();
			}
			if (DataManager.Instance.guireStep == 7 && DataManager.Instance.isNext)
			{
				DataManager.Instance.isNext = false;
				DataManager.Instance.guireStep = 8;
				DataManager.Instance.OpenGuide(step1);
				DataManager.Instance.SetSaveData();
			}
			if (DataManager.Instance.guireStep == 8 && DataManager.Instance.isNext)
			{
				DataManager.Instance.isNeedGuide = false;
				DataManager.Instance.isNext = false;
				DataManager.Instance.guireStep = 9;
				DataManager.Instance.OpenGuide(step6);
				DataManager.Instance.SetSaveData();
			}
		}
	}

	/// <summary>
	/// Shows one snipe offer. The snipeGunM12 button appears while haveGuns[13] is not owned, then
	/// the snipeGunAWM button while haveGuns[12] is not owned, and the moneys button once both are
	/// owned. These indices match the ones SetBuySnipeRecoumend charges for.
	/// </summary>
	public void RecommendSnipeGun()
	{
		if (!DataManager.Instance._savePlayers.haveGuns[13].isHave)
		{
			snipeGunM12.gameObject.SetActive(true);
			snipeGunAWM.gameObject.SetActive(false);
			moneys.gameObject.SetActive(false);
		}
		else if (!DataManager.Instance._savePlayers.haveGuns[12].isHave)
		{
			snipeGunM12.gameObject.SetActive(false);
			snipeGunAWM.gameObject.SetActive(true);
			moneys.gameObject.SetActive(false);
		}
		else
		{
			snipeGunM12.gameObject.SetActive(false);
			snipeGunAWM.gameObject.SetActive(false);
			moneys.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Compares the clicked object with each button in turn. The checks are separate ifs rather
	/// than an else chain; only the two snipe gun offers return early, and only when their gun is
	/// already owned.
	/// </summary>
	private void OnButtonClick(GameObject go, object _args, params object[] _params)
	{
		int num = ((_params.Length != 0) ? ((int)_params[0]) : 0);
		if (go == playgameBtn.gameObject)
		{
			SetPlayGame();
		}
		if (go == backBtn.gameObject)
		{
			SetBack();
		}
		if (go == leftBtn.gameObject)
		{
			SetLeftBtn();
		}
		if (go == rightBtn.gameObject)
		{
			SetRightBtn();
		}
		if (go == sevensDayBtn.gameObject)
		{
			SetSevenDaySign();
		}
		if (go == turntableBtn.gameObject)
		{
			SetTurntable();
		}
		if (go == taskBtn.gameObject)
		{
			SetTask();
		}
		if (go == gunsBtn.gameObject)
		{
			ChoiceGun();
		}
		if (go == upgradeBtn.gameObject)
		{
			// The upgrade buttons set selectGunid before opening the store, so the store knows
			// which slot's gun to show.
			DataManager.Instance.selectGunid = DataManager.Instance._savePlayers.selectGunIs;
			ChoiceGun();
		}
		if (go == upgradeBtn2.gameObject)
		{
			DataManager.Instance.selectGunid = DataManager.Instance._savePlayers.selectGunIs2;
			SetSecondGunInfo();
		}
		// The online reward only fires once the countdown has reached 0.
		if (go == onLineReward.gameObject && DataManager.Instance.onLineTime <= 0f)
		{
			SetWatchVideoGetAward();
		}
		if (go == faceBookBtn.gameObject)
		{
			SetFaceBookShare();
		}
		if (go == recommendBtn.gameObject)
		{
			SetRecommend();
		}
		if (go == gunsBag.gameObject)
		{
			clickGunBag = true;
			BuyGunsBag();
		}
		if (go == VipBtn.gameObject)
		{
			SetVip();
		}
		if (go == limitSaleBtn.gameObject)
		{
			SetLimitSale();
		}
		if (go == IKnow.gameObject)
		{
			GotoAwardLevel();
		}
		if (go == videoPass.gameObject)
		{
			VideoPassAward();
		}
		if (go == mouthCardBtn.gameObject)
		{
			GetMouthCard();
		}
		// The snipe level starts if isCanPlaySnipe is set or the player is VIP; otherwise the VIP
		// offer opens. The start steps match the normal path in SetPlayGame: close this panel,
		// record curSelectChapterI, then load.
		if (go == snipePlayBtn.gameObject)
		{
			if (isCanPlaySnipe || DataManager.Instance.isBuyVip)
			{
				DataManager.Instance.ClossGuide();
				SoundManager.self.SetPlayUIBtnSound(SoundManager.self.ClickStartGame);
				Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
				GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GamePanel", "next");
				DataManager.Instance.curSelectChapterI = curLevelID;
				LevelManager.instance.loadGameLevel(curLevelID);
			}
			else
			{
				DataManager.Instance.myPayType = PayType.Vip;
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
				DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
				GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
			}
		}
		if (go == snipeVIPPlayBtn.gameObject)
		{
			if (DataManager.Instance.isBuyVip)
			{
				DataManager.Instance.ClossGuide();
				SoundManager.self.SetPlayUIBtnSound(SoundManager.self.ClickStartGame);
				Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
				GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GamePanel", "next");
				DataManager.Instance.curSelectChapterI = curLevelID;
				LevelManager.instance.loadGameLevel(curLevelID);
			}
			else
			{
				DataManager.Instance.myPayType = PayType.Vip;
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
				DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
				GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
			}
		}
		if (go == snipeGunAWM.gameObject)
		{
			// snipeGunI is stored before the ownership check, so it changes even when the method
			// returns early.
			snipeGunI = 1;
			if (DataManager.Instance._savePlayers.haveGuns[12].isHave)
			{
				return;
			}
			snipeGunAWMObj.SetActive(true);
			snipeGunM12Obj.SetActive(false);
			moneysObj.SetActive(false);
			snipeBuyPanel.SetActive(true);
		}
		if (go == snipeGunM12.gameObject)
		{
			snipeGunI = 2;
			if (DataManager.Instance._savePlayers.haveGuns[13].isHave)
			{
				return;
			}
			snipeGunAWMObj.SetActive(false);
			snipeGunM12Obj.SetActive(true);
			moneysObj.SetActive(false);
			snipeBuyPanel.SetActive(true);
		}
		if (go == moneys.gameObject)
		{
			snipeGunI = 3;
			snipeBuyPanel.SetActive(true);
			snipeGunAWMObj.SetActive(false);
			snipeGunM12Obj.SetActive(false);
			moneysObj.SetActive(true);
		}
		// Confirms whichever offer snipeGunI last recorded.
		if (go == yesBuyBtn.gameObject)
		{
			SetBuySnipeRecoumend(snipeGunI);
		}
		if (go == noBuyBtn.gameObject)
		{
			snipeBuyPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Sets myPayType to MouthCard before opening GunsBag, the same pattern SetVip and BuyGunsBag
	/// follow with their own pay types.
	/// </summary>
	public void GetMouthCard()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		DataManager.Instance.myPayType = PayType.MouthCard;
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
		DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
	}

	public void SetExitSnipePanel()
	{
		SnipePanel.SetActive(false);
	}

	/// <summary>
	/// Cases 1 and 2 buy haveGuns[12] and haveGuns[13] with diamonds when the balance covers the
	/// price. For example, 500 diamonds against a price of 300 leaves 200 and marks the gun owned,
	/// while a price of 600 opens GoldLackPagePanel instead. Case 3 starts a store purchase and
	/// adds 8500 diamonds and 70000 gold only when its callback reports success. Any other id
	/// changes nothing but still saves.
	/// </summary>
	public void SetBuySnipeRecoumend(int id)
	{
		switch (id)
		{
		case 1:
			if (DataManager.Instance.diamondNum - DataManager.Instance._savePlayers.haveGuns[12].payDiamond >= 0)
			{
				DataManager.Instance.diamondNum -= DataManager.Instance._savePlayers.haveGuns[12].payDiamond;
				DataManager.Instance._savePlayers.haveGuns[12].isHave = true;
				snipeBuyPanel.SetActive(false);
				DataManager.Instance.awardtype = AwardType.GetGun;
				DataManager.Instance.gunsp = 1;
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
				DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
			}
			else
			{
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
				DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
				GMGSDK.SendPageLog(false, "GunStorePagePanel", "GoldLackPagePanel", "next");
			}
			break;
		case 2:
			if (DataManager.Instance.diamondNum - DataManager.Instance._savePlayers.haveGuns[13].payDiamond >= 0)
			{
				DataManager.Instance.diamondNum -= DataManager.Instance._savePlayers.haveGuns[13].payDiamond;
				DataManager.Instance._savePlayers.haveGuns[13].isHave = true;
				snipeBuyPanel.SetActive(false);
				DataManager.Instance.awardtype = AwardType.GetGun;
				DataManager.Instance.gunsp = 3;
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
				DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
			}
			else
			{
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
				DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
				GMGSDK.SendPageLog(false, "GunStorePagePanel", "GoldLackPagePanel", "next");
			}
			break;
		case 3:
			Payment.Instance.StartBuyItem(ItemIdEnum.Moneybag, ItemIdEnum.Moneybag, 17, delegate(bool payResult)
			{
				// isPaying is reset whether or not the payment succeeded.
				DataManager.Instance.isPaying = false;
				if (payResult)
				{
					DataManager.Instance.diamondNum += 8500;
					DataManager.Instance.goldNum += 70000;
					snipeBuyPanel.SetActive(false);
					DataManager.Instance.awardtype = AwardType.MoneyBag;
					Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
					DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
				}
			});
			break;
		}
		DataManager.Instance.SetSaveData();
	}

	/// <summary>
	/// Plays a rewarded video for the current ADPos; success runs OnlineRewardEvent and failure
	/// runs Failue.
	/// </summary>
	public void SetWatchVideoGetAward()
	{
		DataManager.Instance.OnVideoGiftPackgeClick(DataManager.Instance.ADPos, OnlineRewardEvent, Failue);
	}

	/// <summary>
	/// Sets isOpenLimitSale before opening the shop, and closes this panel first, unlike SetVip,
	/// which opens GunsBag on top of it.
	/// </summary>
	private void SetLimitSale()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		DataManager.Instance.isOpenLimitSale = true;
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
		DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
	}

	/// <summary>
	/// Opens GunsBag on top of this panel with PayType.Vip, the same steps the snipe play buttons
	/// take for non-VIP players.
	/// </summary>
	public void SetVip()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		DataManager.Instance.myPayType = PayType.Vip;
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
		DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
	}

	/// <summary>
	/// Clears isEveryTimeShowGunBag so OnEnable stops opening offers automatically, and opens the
	/// gun bag offer only while it has not been bought.
	/// </summary>
	public void BuyGunsBag()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		DataManager.Instance.isEveryTimeShowGunBag = false;
		if (!DataManager.Instance.isBuyGunsBag)
		{
			DataManager.Instance.myPayType = PayType.GUNBAG;
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
			DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
			GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
		}
	}

	/// <summary>
	/// Opens the first unbought offer in a fixed order: PayType.Diamond0_99, then PayType.Vip, then
	/// PayType.GUNBAG. When all three are bought, nothing opens.
	/// </summary>
	private void ShowBags()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		DataManager.Instance.isEveryTimeShowGunBag = false;
		if (!DataManager.Instance.isBuy_0_99_Diamond)
		{
			DataManager.Instance.myPayType = PayType.Diamond0_99;
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
			DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
			GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
		}
		else if (!DataManager.Instance.isBuyVip)
		{
			DataManager.Instance.myPayType = PayType.Vip;
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
			DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
			GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
		}
		else if (!DataManager.Instance.isBuyGunsBag)
		{
			DataManager.Instance.myPayType = PayType.GUNBAG;
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunsBag);
			DataManager.Instance.uiPanels.Add(EnumUIType.GunsBag);
			GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunsBag", "next");
		}
	}

	public void SetPraise()
	{
		if (!DataManager.Instance.isShowPrase)
		{
			DataManager.Instance.isShowPrase = true;
			praisepage.SetActive(true);
		}
	}

	/// <summary>
	/// For VIP players, opens the gun store for the second slot, falling back to selectGunid 0 when
	/// no second gun is chosen. Non-VIP players get the VIP offer instead.
	/// </summary>
	public void SetSecondGunInfo()
	{
		if (DataManager.Instance.isBuyVip)
		{
			if (DataManager.Instance._savePlayers.selectGunIs2 < 0)
			{
				DataManager.Instance.selectGunid = 0;
			}
			ChoiceGun();
		}
		else
		{
			Debug.Log("不是VIP");
			SetVip();
		}
	}

	/// <summary>
	/// Only shows the recommend page; the data it needs was already pushed into it by
	/// SetDisCountInit.
	/// </summary>
	public void SetRecommend()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		recommendPage.gameObject.SetActive(true);
	}

	/// <summary>
	/// With discounts on and more than an hour since lastHourTime, draws random indices until one
	/// is neither owned nor already discounted, stores that index and the current time as ticks,
	/// and persists both. Within the hour, it redisplays the index loaded in Awake. With discounts
	/// off, the timer and badge hide and the shadow shows.
	/// </summary>
	private void ShowRecommend()
	{
		if (DataManager.Instance.isChangeReconMendeGun)
		{
			if (DataManager.Instance.JudgeTimeIsMoreOneHour(DataManager.Instance.lastHourTime))
			{
				int num = ran.Next(0, DataManager.Instance.reconmendGun.Length);
				while (FindDiscountGun(num))
				{
					num = ran.Next(0, DataManager.Instance.reconmendGun.Length);
				}
				DataManager.Instance.disCountGunIndex = num;
				SetDisCountInit(num);
				ChangeReconmend();
				System.DateTime now = System.DateTime.Now;
				nowSignTimeNum = now.Ticks;
				nowSignTime = now.Ticks.ToString();
				DataManager.Instance.lastHourTime = nowSignTime;
				DataManager.Instance.SetLastHoruTime();
				DataManager.Instance.SetSaveData();
				DataManager.Instance.SetLoadData();
			}
			else
			{
				SetDisCountInit(disCountGunIndex);
				ChangeReconmend();
			}
		}
		else
		{
			discountTimeStr.gameObject.SetActive(false);
			discountImg.SetActive(false);
			shadowImg.SetActive(true);
		}
	}

	/// <summary>
	/// Returns true for an index the reroll must skip: a gun already owned, or the one currently
	/// discounted.
	/// </summary>
	public bool FindDiscountGun(int index)
	{
		if (DataManager.Instance.reconmendGun[index].isHave || DataManager.Instance.disCountGunIndex == index)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Copies the reconmendGun entry into the private fields and the recommend page. A nonzero
	/// goldPrice makes it a gold offer; otherwise daimendPrice is used, so goldPrice 0 with
	/// daimendPrice 120 gives a diamond price of 120. It then sets isDiscount on owned-list guns
	/// whose gunId matches and clears it on all others.
	/// </summary>
	public void SetDisCountInit(int gunIndex)
	{
		disCountGunId = DataManager.Instance.reconmendGun[gunIndex].gunId;
		discountGunStarNum = DataManager.Instance.reconmendGun[gunIndex].starNum;
		discountGunNane = DataManager.Instance.reconmendGun[gunIndex].gunNane;
		recommendGunSp = DataManager.Instance.reconmendGun[gunIndex].gunImg;
		recommendPage.gunID = disCountGunId;
		if (DataManager.Instance.reconmendGun[gunIndex].goldPrice != 0)
		{
			discountGunPrice = DataManager.Instance.reconmendGun[gunIndex].goldPrice;
			recommendPage.isGold = true;
		}
		else
		{
			discountGunPrice = DataManager.Instance.reconmendGun[gunIndex].daimendPrice;
			recommendPage.isGold = false;
		}
		recommendPage.starNum = discountGunStarNum;
		recommendPage.gunName = discountGunNane;
		recommendPage.gunSp = recommendGunSp;
		recommendPage.gunPrice = discountGunPrice;
		for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
		{
			if (disCountGunId == DataManager.Instance._savePlayers.haveGuns[i].gunId)
			{
				DataManager.Instance._savePlayers.haveGuns[i].isDiscount = true;
			}
			else
			{
				DataManager.Instance._savePlayers.haveGuns[i].isDiscount = false;
			}
		}
	}

	/// <summary>
	/// Shows the sprite and name cached by SetDisCountInit, so it must run after that method.
	/// </summary>
	public void ChangeReconmend()
	{
		recommendGunImg.sprite = recommendGunSp;
		recommendGunName.text = discountGunNane;
	}

	/// <summary>
	/// On success, sets shareFacebook to 1, which Update also uses to keep the button hidden. It
	/// then grants 30 of WatchVideoGetDiamond through AwardPagePanel and saves.
	/// </summary>
	public void SetFaceBookShare()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		GMGSDK.ShareFacebook(delegate(bool isSuccess)
		{
			if (isSuccess)
			{
				DataManager.Instance.shareFacebook = 1;
				faceBookBtn.gameObject.SetActive(false);
				DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
				DataManager.Instance.gunsp = 1;
				DataManager.Instance.awardNum = 30;
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
				DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
				GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "AwardPagePanel", "next");
				DataManager.Instance.SetSaveData();
			}
		});
	}

	/// <summary>
	/// Records where the pointer was when the drag began; ignored while a page tween runs.
	/// </summary>
	public void SetStartDrag()
	{
		if (isStartDrag)
		{
			startDragPos = Input.mousePosition;
		}
	}

	/// <summary>
	/// Uses only horizontal movement. A pointer that ended left of where it started (start.x -
	/// end.x &gt; 0) shows the next page, one that ended to the right shows the previous page, and
	/// no horizontal movement does nothing.
	/// </summary>
	public void SetEndDrag()
	{
		if (isStartDrag)
		{
			endDragPos = Input.mousePosition;
			if (startDragPos.x - endDragPos.x > 0f)
			{
				SetLeftDrag();
			}
			else if (startDragPos.x - endDragPos.x < 0f)
			{
				SetRightDrag();
			}
		}
	}

	/// <summary>
	/// Moves the page strip 683 units left over half a second and advances pageID, stopping at page
	/// 5. The selected level becomes the highest unlocked level on the new page: with
	/// saveUnclockChapterI 25, page 2 selects 19 and page 3 selects 25, and page 5 caps at
	/// ChapterMaxNum. Indicators, fields and text then refresh.
	/// </summary>
	public void SetLeftDrag()
	{
		if (pageID == 5)
		{
			return;
		}
		isStartDrag = false;
		pages.DOLocalMoveX(pages.localPosition.x - 683f, 0.5f).OnComplete(delegate
		{
			isStartDrag = true;
		});
		pageID++;
		if (pageID == 1)
		{
			PageBtns[0].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= 10) ? 9 : DataManager.Instance.saveUnclockChapterI);
		}
		else if (pageID == 2)
		{
			PageBtns[1].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= 20) ? 19 : DataManager.Instance.saveUnclockChapterI);
		}
		else if (pageID == 3)
		{
			PageBtns[2].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= 30) ? 29 : DataManager.Instance.saveUnclockChapterI);
		}
		else if (pageID == 4)
		{
			PageBtns[3].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= 40) ? 39 : DataManager.Instance.saveUnclockChapterI);
		}
		else if (pageID == 5)
		{
			PageBtns[4].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= DataManager.Instance.ChapterMaxNum) ? DataManager.Instance.ChapterMaxNum : DataManager.Instance.saveUnclockChapterI);
		}
		// Lights only the indicator at index pageID - 1, so page 3 lights dragIndexImg[2].
		for (int i = 0; i < dragIndexImg.Length; i++)
		{
			if (i == pageID - 1)
			{
				dragIndexImg[i].SetActive(true);
			}
			else
			{
				dragIndexImg[i].SetActive(false);
			}
		}
		SetBaseInfo();
		SetPanelInit(curLevelID);
	}

	/// <summary>
	/// Mirrors SetLeftDrag: moves the strip 683 units right and lowers pageID, stopping at page 1,
	/// with the same per-page choice of level.
	/// </summary>
	public void SetRightDrag()
	{
		if (pageID == 1)
		{
			return;
		}
		isStartDrag = false;
		pages.DOLocalMoveX(pages.localPosition.x + 683f, 0.5f).OnComplete(delegate
		{
			isStartDrag = true;
		});
		pageID--;
		if (pageID == 1)
		{
			PageBtns[0].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= 10) ? 9 : DataManager.Instance.saveUnclockChapterI);
		}
		else if (pageID == 2)
		{
			PageBtns[1].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= 20) ? 19 : DataManager.Instance.saveUnclockChapterI);
		}
		else if (pageID == 3)
		{
			PageBtns[2].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= 30) ? 29 : DataManager.Instance.saveUnclockChapterI);
		}
		else if (pageID == 4)
		{
			PageBtns[3].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI >= 40) ? 39 : DataManager.Instance.saveUnclockChapterI);
		}
		else if (pageID == 5)
		{
			PageBtns[4].SetClickPageBtn();
			curLevelID = ((DataManager.Instance.saveUnclockChapterI < DataManager.Instance.ChapterMaxNum) ? DataManager.Instance.saveUnclockChapterI : DataManager.Instance.ChapterMaxNum);
		}
		for (int i = 0; i < dragIndexImg.Length; i++)
		{
			if (i == pageID - 1)
			{
				dragIndexImg[i].SetActive(true);
			}
			else
			{
				dragIndexImg[i].SetActive(false);
			}
		}
		SetBaseInfo();
		SetPanelInit(curLevelID);
	}

	/// <summary>
	/// Positions the strip for page curPageID in steps of 683, from 1366 for page 1 down to -1366
	/// for page 5, so page 4 sits at -683. This matches the 683-unit swipe tweens. Any other
	/// curPageID leaves the strip and indicators untouched.
	/// </summary>
	public void SetDragInit()
	{
		switch (curPageID)
		{
		case 1:
			pages.localPosition = new Vector3(1366f, 0f, 0f);
			dragIndexImg[0].SetActive(true);
			dragIndexImg[1].SetActive(false);
			dragIndexImg[2].SetActive(false);
			dragIndexImg[3].SetActive(false);
			dragIndexImg[4].SetActive(false);
			break;
		case 2:
			pages.localPosition = new Vector3(683f, 0f, 0f);
			dragIndexImg[0].SetActive(false);
			dragIndexImg[1].SetActive(true);
			dragIndexImg[2].SetActive(false);
			dragIndexImg[3].SetActive(false);
			dragIndexImg[4].SetActive(false);
			break;
		case 3:
			pages.localPosition = new Vector3(0f, 0f, 0f);
			dragIndexImg[0].SetActive(false);
			dragIndexImg[1].SetActive(false);
			dragIndexImg[2].SetActive(true);
			dragIndexImg[3].SetActive(false);
			dragIndexImg[4].SetActive(false);
			break;
		case 4:
			pages.localPosition = new Vector3(-683f, 0f, 0f);
			dragIndexImg[0].SetActive(false);
			dragIndexImg[1].SetActive(false);
			dragIndexImg[2].SetActive(false);
			dragIndexImg[3].SetActive(true);
			dragIndexImg[4].SetActive(false);
			break;
		case 5:
			pages.localPosition = new Vector3(-1366f, 0f, 0f);
			dragIndexImg[0].SetActive(false);
			dragIndexImg[1].SetActive(false);
			dragIndexImg[2].SetActive(false);
			dragIndexImg[3].SetActive(false);
			dragIndexImg[4].SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Writes the index/count label, for example 3/10, and the level texts from fields SetBaseInfo
	/// filled, so SetBaseInfo must run first.
	/// </summary>
	public void SetPanelInit(int levelId)
	{
		curLevel.text = curLevelindex + "/" + curMastNum;
		levelMessageText.text = levelMessageStr;
		levelDifficuteText.text = levelDifficuteStr;
	}

	/// <summary>
	/// Steps to the next chapter on the same page, but only while the index is below the page count
	/// and the current level is below the saved unlocked chapter. For example, index 3 of 10, level
	/// 12, unlocked 14 moves to 13. The sound plays as soon as the page bound passes, even if the
	/// unlock check then blocks the move.
	/// </summary>
	public void SetLeftBtn()
	{
		if (curLevelindex < curMastNum)
		{
			SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
			if (curLevelNum < DataManager.Instance.saveUnclockChapterI)
			{
				curLevelID++;
				SetBaseInfo();
				SetPanelInit(curLevelID);
			}
		}
	}

	/// <summary>
	/// Steps back one chapter while the index is above 1, so it never leaves the page.
	/// </summary>
	public void SetRightBtn()
	{
		if (curLevelindex > 1)
		{
			SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
			curLevelID--;
			SetBaseInfo();
			SetPanelInit(curLevelID);
		}
	}

	/// <summary>
	/// Shrinks a pressed page button to 0.8 scale over 0.05 seconds, only if its PageInfo is
	/// unlocked. The object must carry a PageInfo component.
	/// </summary>
	public void PointDownEvent(GameObject go)
	{
		if (go.GetComponent<PageInfo>().isUnclock)
		{
			go.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.05f);
		}
	}

	public void WaitForTimeDOClick()
	{
		if (disappearTime > 0f)
		{
			disappearTime -= Time.deltaTime;
		}
		else
		{
			disappearTime = 0f;
		}
	}

	/// <summary>
	/// Registers SetBack in UIManager.PanelAction and resets ADPos to -1 each time the panel opens.
	/// If isEveryTimeShowGunBag is set, the first unbought offer from ShowBags opens immediately.
	/// </summary>
	private void OnEnable()
	{
		Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
		DataManager.Instance.ADPos = -1;
		if (DataManager.Instance.isEveryTimeShowGunBag)
		{
			ShowBags();
		}
	}

	/// <summary>
	/// Saves progress and unregisters SetBack, checking first that the action list is not empty.
	/// </summary>
	private void OnDisable()
	{
		DataManager.Instance.SetSaveData();
		if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
		{
			Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
		}
	}

	public void SetShowVideoAwardPage()
	{
		if (isEveryShow)
		{
			videoPage.SetActive(true);
		}
		else
		{
			StartCoroutine(WaitForTimeShowVideo(2f));
		}
	}

	/// <summary>
	/// ran.Next(0, 100) returns 0 to 99, so pro acts as a percentage: 35 is true for the 35 values
	/// 0 through 34, and 0 is never true.
	/// </summary>
	private bool SetProbability(int pro)
	{
		int num = ran.Next(0, 100);
		if (num < pro)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Waits the given seconds, then opens the video page if the 35 percent roll succeeds.
	/// </summary>
	private IEnumerator WaitForTimeShowVideo(float time)
	{
		yield return new WaitForSeconds(time);
		if (SetProbability(35))
		{
			videoPage.SetActive(true);
		}
	}

	/// <summary>
	/// Picks one of three paths by curLevelID. The award level, when the DataManager timer check
	/// passes, only shows awardTip and sets isNext; IKnow or videoPass continue from there. The
	/// snipe level opens SnipePanel, and any other level closes the panel, records
	/// curSelectChapterI and loads the level. An award level whose timer check fails matches no
	/// branch, so the click does nothing.
	/// </summary>
	public void SetPlayGame()
	{
		if (curLevelID == DataManager.Instance.awardLevelId && DataManager.Instance.JudgeTimeIsMoreMinit(DataManager.Instance.laetInEndlessTime, 2400000000L, timeCutText, false))
		{
			DataManager.Instance.ClossGuide();
			awardTip.SetActive(true);
			DataManager.Instance.isNext = true;
		}
		else if (curLevelID == DataManager.Instance.snipeId)
		{
			SnipePanel.SetActive(true);
		}
		else if (curLevelID != DataManager.Instance.awardLevelId)
		{
			DataManager.Instance.ClossGuide();
			SoundManager.self.SetPlayUIBtnSound(SoundManager.self.ClickStartGame);
			Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
			GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GamePanel", "next");
			DataManager.Instance.curSelectChapterI = curLevelID;
			LevelManager.instance.loadGameLevel(curLevelID);
		}
	}

	/// <summary>
	/// Plays a rewarded video; success runs SuccedCallBack and failure runs Failue.
	/// </summary>
	private void VideoPassAward()
	{
		DataManager.Instance.OnVideoGiftPackgeClick(-5, SuccedCallBack, Failue);
	}

	/// <summary>
	/// Stores the current time as ticks in laetInEndlessTime, the value the award-level check in
	/// SetPlayGame reads, then hides awardTip and grants 600 of WatchVideoGetGold.
	/// </summary>
	public void SuccedCallBack()
	{
		System.DateTime now = System.DateTime.Now;
		nowSignTimeNum = now.Ticks;
		nowSignTime = now.Ticks.ToString();
		DataManager.Instance.laetInEndlessTime = nowSignTime;
		DataManager.Instance.SetLaetInEndlessTime();
		DataManager.Instance.ClossGuide();
		awardTip.SetActive(false);
		DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
		DataManager.Instance.awardNum = 600;
		DataManager.Instance.gunsp = 4;
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
		DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "AwardPagePanel", "next");
	}

	/// <summary>
	/// Reads adResoutType as left by DataManager. A reached limit spawns a tip asking the player to
	/// come back tomorrow, and the other results spawn the load-failure tip; every tip comes from
	/// the UI pool, parented to this panel at local y 160.
	/// </summary>
	public void Failue()
	{
		switch (DataManager.Instance.adResoutType)
		{
		case AdPlayResultCode.FINISHED:
			break;
		case AdPlayResultCode.LIMIT_REACHED:
			tip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1f, 1f, 1f), Quaternion.identity, transform);
			tip.transform.localScale = new Vector3(1f, 1f, 1f);
			tip.transform.localPosition = new Vector3(0f, 160f, 0f);
			tip.GetComponent<TipText>().tip.text = "Video has reached its limit. Come back tomorrow!";
			return;
		default:
			tip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1f, 1f, 1f), Quaternion.identity, transform);
			tip.transform.localScale = new Vector3(1f, 1f, 1f);
			tip.transform.localPosition = new Vector3(0f, 160f, 0f);
			tip.GetComponent<TipText>().tip.text = "Video failed to load!";
			return;
		}
		tip = GameManager.instance.UIPool.SetSpawn(DataManager.Instance.tipObj, new Vector3(1f, 1f, 1f), Quaternion.identity, transform);
		tip.transform.localScale = new Vector3(1f, 1f, 1f);
		tip.transform.localPosition = new Vector3(0f, 160f, 0f);
		tip.GetComponent<TipText>().tip.text = "Video failed to load!";
	}

	/// <summary>
	/// Records the entry time as ticks in laetInEndlessTime, then enters the award level.
	/// SetLaetInEndlessTime runs after loadGameLevel and persists the time already stored.
	/// </summary>
	private void GotoAwardLevel()
	{
		System.DateTime now = System.DateTime.Now;
		DataManager.Instance.ClossGuide();
		awardTip.SetActive(false);
		nowSignTimeNum = now.Ticks;
		nowSignTime = now.Ticks.ToString();
		DataManager.Instance.laetInEndlessTime = nowSignTime;
		DataManager.Instance.ClossGuide();
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.ClickStartGame);
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GamePanel", "next");
		DataManager.Instance.curSelectChapterI = curLevelID;
		LevelManager.instance.loadGameLevel(curLevelID);
		DataManager.Instance.SetLaetInEndlessTime();
	}

	/// <summary>
	/// Closes the panel on top of uiPanels, removes that entry and opens PanelMain. uiPanels must
	/// not be empty, or indexing Count - 1 throws. Remove deletes the first equal entry, which is
	/// the top one only when that panel type appears once in the list.
	/// </summary>
	public void SetBack()
	{
		DataManager.Instance.isShowNewSnipeLevelImg = false;
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[(int)QuickAudioType.MENU]);
		Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
		DataManager.Instance.uiPanels.Remove(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "PanelMain", "back");
	}

	/// <summary>
	/// Opens the sign-in panel on top of this one without closing it, and pushes it onto uiPanels.
	/// </summary>
	public void SetSevenDaySign()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.SevenDaySignInPagePanel);
		DataManager.Instance.uiPanels.Add(EnumUIType.SevenDaySignInPagePanel);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "SevenDaySignInPagePanel", "next");
	}

	/// <summary>
	/// Closes this panel before opening the turntable; SetTask and ChoiceGun follow the same swap.
	/// </summary>
	public void SetTurntable()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TurntablePanel);
		DataManager.Instance.uiPanels.Add(EnumUIType.TurntablePanel);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "TurntablePanel", "next");
	}

	/// <summary>
	/// Ends any running guide, then swaps this panel for the gun store and pushes it onto uiPanels.
	/// </summary>
	public void ChoiceGun()
	{
		if (DataManager.Instance.isNeedGuide)
		{
			DataManager.Instance.ClossGuide();
		}
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
		DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "GunStorePagePanel", "next");
	}

	public void SetTask()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TaskPanel);
		DataManager.Instance.uiPanels.Add(EnumUIType.TaskPanel);
		GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "TaskPanel", "next");
	}

	/// <summary>
	/// Resets onLineTime to 180 and grants the next reward in a three-step cycle: 300
	/// WatchVideoGetGold at count 1, 400 AwardEXP at 2, and 25 WatchVideoGetDiamond at 3. After
	/// step 3 the count returns to 0 and the button hides until Start finds a day has passed since
	/// lastOnlineTime.
	/// </summary>
	public void OnlineRewardEvent()
	{
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
		DataManager.Instance.isStartCut = true;
		DataManager.Instance.onLineTime = 180f;
		TaskManager.instence.curGetOnlineAwardNum++;
		System.DateTime now = System.DateTime.Now;
		nowSignTimeNum = now.Ticks;
		nowSignTime = now.Ticks.ToString();
		switch (DataManager.Instance.OnlineAwardCount)
		{
		case 1:
			DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
			DataManager.Instance.awardNum = 300;
			DataManager.Instance.gunsp = 4;
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
			DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
			GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "AwardPagePanel", "next");
			DataManager.Instance.lastOnlineTime = nowSignTime;
			DataManager.Instance.OnlineAwardCount = 2;
			break;
		case 2:
			DataManager.Instance.awardtype = AwardType.AwardEXP;
			DataManager.Instance.awardNum = 400;
			DataManager.Instance.gunsp = 0;
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
			DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
			GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "AwardPagePanel", "next");
			DataManager.Instance.lastOnlineTime = nowSignTime;
			DataManager.Instance.OnlineAwardCount = 3;
			break;
		case 3:
			DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
			DataManager.Instance.gunsp = 1;
			DataManager.Instance.awardNum = 25;
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
			DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
			GMGSDK.SendPageLog(false, "ChoiceLevelPanel", "AwardPagePanel", "next");
			DataManager.Instance.OnlineAwardCount = 0;
			onLineReward.gameObject.SetActive(false);
			DataManager.Instance.lastOnlineTime = nowSignTime;
			break;
		}
		DataManager.Instance.SetLastOnlineTime();
		DataManager.Instance.SetSaveData();
		DataManager.Instance.SetLoadData();
	}

	/// <summary>
	/// Each title setter shows exactly one of the four titles and hides the other three.
	/// </summary>
	public void SetNomoreLevelTitle()
	{
		levelTitle.SetActive(true);
		endlessTitle.SetActive(false);
		awardTitle.SetActive(false);
		snipeTitle.SetActive(false);
	}

	public void SetEndlessTitle()
	{
		levelTitle.SetActive(false);
		endlessTitle.SetActive(true);
		awardTitle.SetActive(false);
		snipeTitle.SetActive(false);
	}

	public void SetAwardTitle()
	{
		levelTitle.SetActive(false);
		endlessTitle.SetActive(false);
		awardTitle.SetActive(true);
		snipeTitle.SetActive(false);
	}

	public void SetSnipeLevelTitle()
	{
		levelTitle.SetActive(false);
		endlessTitle.SetActive(false);
		awardTitle.SetActive(false);
		snipeTitle.SetActive(true);
	}
}
