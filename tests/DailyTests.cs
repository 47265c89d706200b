// The daily rewards from the level chooser: seven-day sign-in, turntable, online reward, tasks,
// the chests after a win, and the award page that credits them all.
using System;
using UnityEngine;
using Xunit;

public class DailyTests
{
    static string DayAgo() { return DateTime.Now.AddHours(-25).Ticks.ToString(); }

    static Game OpenChooser(Game game)
    {
        game.Start();
        game.Click("playBtn");
        game.Wait(1);
        return game;
    }

    static void Done(Game game)
    {
        game.Click("AwardPagePanel(Clone)/doneBtn");
        game.Wait(0.5f);
    }

    // Spins once with the given button and waits for the wheel to stop on its prize.
    static void Spin(Game game, string button)
    {
        game.Click(button);
        game.Wait(8);
    }

    [Fact]
    public void SignInGrantsTheDaysRewardOncePerDayInOrder()
    {
        string dir;
        using (var game = OpenChooser(new Game()))
        {
            dir = game.SaveDir;
            game.Click("sevensDayBtn");
            game.Wait(0.5f);
            Assert.Equal(500, DataManager.Instance.goldNum);
            Assert.Equal(1, DataManager.Instance.SignDate);
            Done(game);
            Assert.NotNull(Game.Open(EnumUIType.SevenDaySignInPagePanel));
            game.Key(KeyCode.Escape);
            Assert.Null(Game.Open(EnumUIType.SevenDaySignInPagePanel));
            // The same day: the page opens without a reward.
            game.Click("sevensDayBtn");
            game.Wait(0.5f);
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(500, DataManager.Instance.goldNum);
            Assert.Equal(1, DataManager.Instance.SignDate);
        }
        using (var game = new Game(dir))
        {
            PlayerPrefs.SetString("FirstSignTime", DayAgo());
            OpenChooser(game);
            game.Click("sevensDayBtn");
            game.Wait(0.5f);
            Assert.Equal(10, DataManager.Instance.diamondNum);
            Assert.Equal(2, DataManager.Instance.SignDate);
            Assert.Equal("Signed", game.Find("days/day1/shadow").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void SignInFifthDayGivesTheGunAndTheLastDayEndsTheRow()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("SignDate", 4);
            OpenChooser(game);
            game.Click("sevensDayBtn");
            game.Wait(0.5f);
            Assert.True(DataManager.Instance._savePlayers.haveGuns[1].isHave);
            Assert.Equal(AwardType.GetGun, DataManager.Instance.awardtype);
            Assert.Equal(5, DataManager.Instance.SignDate);
        }
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("SignDate", 7);
            OpenChooser(game);
            game.Click("sevensDayBtn");
            game.Wait(0.5f);
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(7, DataManager.Instance.SignDate);
            Assert.Equal(0, DataManager.Instance.goldNum + DataManager.Instance.diamondNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TurntableFreeSpinsThenDiamondSpinsThenGoldLack()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("snipFreeDaliyCount", 1);
            PlayerPrefs.SetString("lastSinptime", DateTime.Now.Ticks.ToString());
            PlayerPrefs.SetInt("DiamondNum", 5);
            OpenChooser(game);
            game.Click("turntableBtn");
            game.Wait(0.5f);
            Assert.Equal("Free Daily Spin! ", game.Panel<TurntablePanel>().textModel.text);
            // The first spins are scripted: 2000 gold, then 500 EXP.
            Spin(game, "freeGetBtn");
            Assert.Equal(0, DataManager.Instance.snipFreeDaliyCount);
            Assert.Equal(2000, DataManager.Instance.goldNum);
            Done(game);
            Assert.Equal("Pay 5 Diamond! ", game.Panel<TurntablePanel>().textModel.text);
            Spin(game, "freeGetBtn");
            Assert.Equal(0, DataManager.Instance.diamondNum);
            Assert.Equal(AwardType.AwardEXP, DataManager.Instance.awardtype);
            Assert.Equal(500, DataManager.Instance.awardNum);
            Done(game);
            game.Click("freeGetBtn");
            Assert.NotNull(Game.Open(EnumUIType.GoldLackPagePanel));
            Assert.Equal(2, DataManager.Instance.snipCount);
            Assert.Equal(2, TaskManager.instence.curFinishLuckAwardNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TurntableRefillsThreeFreeSpinsADayLater()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("snipFreeDaliyCount", 0);
            PlayerPrefs.SetString("lastSinptime", DayAgo());
            OpenChooser(game);
            game.Click("turntableBtn");
            game.Wait(0.5f);
            Assert.Equal(3, DataManager.Instance.snipFreeDaliyCount);
            Assert.Equal("3", game.Panel<TurntablePanel>().freeNum.text);
        }
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("snipFreeDaliyCount", 0);
            PlayerPrefs.SetString("lastSinptime", DateTime.Now.AddHours(-23).Ticks.ToString());
            OpenChooser(game);
            game.Click("turntableBtn");
            game.Wait(0.5f);
            Assert.Equal(0, DataManager.Instance.snipFreeDaliyCount);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TurntableVideoSpinCreditsTheWeightedPrize()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("snipCount", 5);
            PlayerPrefs.SetInt("snipFreeDaliyCount", 0);
            PlayerPrefs.SetString("lastSinptime", DateTime.Now.Ticks.ToString());
            OpenChooser(game);
            game.Click("turntableBtn");
            game.Wait(0.5f);
            TurntablePanel panel = game.Panel<TurntablePanel>();
            int total = 0;
            foreach (TurntablePanel.SipnReward r in panel.rewards) total += r.probability;
            Assert.Equal(100, total);
            Spin(game, "videoGetBtn");
            TurntablePanel.SipnReward prize = panel.rewards[panel.getRewardId - 1];
            Assert.Equal(panel.getRewardId, prize.id);
            Assert.Equal(prize.rType, DataManager.Instance.awardtype);
            Assert.Equal(prize.RewardNum, DataManager.Instance.awardNum);
            Assert.NotNull(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(0, DataManager.Instance.snipFreeDaliyCount);
            Assert.Equal(6, DataManager.Instance.snipCount);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void OnlineRewardAfterCountdownStepsThroughItsThreeRewards()
    {
        using (var game = OpenChooser(new Game()))
        {
            // The countdown is 180 s; shortened here to keep the test quick.
            Assert.True(DataManager.Instance.onLineTime > 170f);
            DataManager.Instance.onLineTime = 2f;
            game.Click("onLineReward");
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            game.Wait(2.5f);
            Assert.Equal("00:00", DataManager.Instance.onLineTimeStr);
            game.Click("onLineReward");
            Assert.Equal(300, DataManager.Instance.goldNum);
            Assert.Equal(180f, DataManager.Instance.onLineTime, 0);
            Assert.Equal(1, TaskManager.instence.curGetOnlineAwardNum);
            Done(game);
            DataManager.Instance.onLineTime = 0f;
            game.Click("onLineReward");
            Assert.Equal(400f, DataManager.Instance._savePlayers.curEp);
            Done(game);
            DataManager.Instance.onLineTime = 0f;
            game.Click("onLineReward");
            Assert.Equal(25, DataManager.Instance.diamondNum);
            Assert.Equal(0, DataManager.Instance.OnlineAwardCount);
            Done(game);
            Assert.Null(game.TryFind("onLineReward"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void OnlineRewardKeepsItsStepAcrossARestartTheSameDay()
    {
        string dir;
        using (var game = OpenChooser(new Game()))
        {
            dir = game.SaveDir;
            DataManager.Instance.onLineTime = 0f;
            game.Click("onLineReward");
            Assert.Equal(300, DataManager.Instance.goldNum);
        }
        using (var game = OpenChooser(new Game(dir)))
        {
            DataManager.Instance.onLineTime = 0f;
            game.Click("onLineReward");
            Assert.Equal(300, DataManager.Instance.goldNum);
            Assert.Equal(400f, DataManager.Instance._savePlayers.curEp);
        }
    }

    [Fact]
    public void OnlineRewardReturnsADayAfterTheLastStep()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("OnlineAwardCount", 0);
            PlayerPrefs.SetString("lastOnlineTime", DateTime.Now.Ticks.ToString());
            OpenChooser(game);
            Assert.Null(game.TryFind("onLineReward"));
        }
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("OnlineAwardCount", 0);
            PlayerPrefs.SetString("lastOnlineTime", DayAgo());
            OpenChooser(game);
            Assert.NotNull(game.TryFind("onLineReward"));
            Assert.Equal(1, DataManager.Instance.OnlineAwardCount);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void FinishedTaskRewardIsClaimedOnce()
    {
        string dir;
        using (var game = OpenChooser(new Game()))
        {
            dir = game.SaveDir;
            game.Click("taskBtn");
            game.Wait(0.5f);
            Assert.NotNull(game.TryFind("Task0/taskText"));
            Assert.NotNull(game.TryFind("Task14/taskText"));
            Assert.NotNull(game.TryFind("Task15/taskText"));
            Assert.Null(game.TryFind("Task7/taskText"));
            Assert.Null(game.TryFind("Task14/getBtn"));
            game.Key(KeyCode.Escape);
            // One spin of the lucky wheel finishes the wheel task.
            game.Click("turntableBtn");
            game.Wait(0.5f);
            Spin(game, "freeGetBtn");
            Done(game);
            game.Key(KeyCode.Escape);
            Assert.True(game.Panel<ChoiceLevelPanel>().taskRedPoint.activeSelf);
            game.Click("taskBtn");
            game.Wait(0.5f);
            int gold = DataManager.Instance.goldNum;
            game.Click("Task14/getBtn");
            Assert.Equal(gold + 100, DataManager.Instance.goldNum);
            Assert.Null(game.TryFind("Task14/getBtn"));
            Assert.NotNull(game.TryFind("Task14/getedImg"));
            Done(game);
            Assert.NotNull(Game.Open(EnumUIType.TaskPanel));
            Assert.Null(game.TryFind("Task14/getBtn"));
            game.Key(KeyCode.Escape);
            Assert.NotNull(Game.Open(EnumUIType.ChoiceLevelPanel));
        }
        using (var game = OpenChooser(new Game(dir)))
        {
            TaskManager.instence.curFinishLuckAwardNum = 1;
            game.Wait(0.1f);
            game.Click("taskBtn");
            game.Wait(0.5f);
            Assert.Null(game.TryFind("Task14/getBtn"));
            Assert.NotNull(game.TryFind("Task14/getedImg"));
            Assert.False(DataManager.Instance.choiseTasks[1].isFinishi);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TasksResetADayAfterTheLastReset()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetString("lastTaskTime", DateTime.Now.Ticks.ToString());
            PlayerPrefs.SetInt("curFinishLuckAwardNum", 1);
            PlayerPrefs.SetInt("choiseTasksIsGetAward1", 1);
            game.Start();
            Assert.Equal(1, TaskManager.instence.curFinishLuckAwardNum);
            Assert.True(DataManager.Instance.choiseTasks[1].isGetAward);
        }
        using (var game = new Game())
        {
            PlayerPrefs.SetString("lastTaskTime", DayAgo());
            PlayerPrefs.SetInt("curFinishLuckAwardNum", 1);
            PlayerPrefs.SetInt("choiseTasksIsGetAward1", 1);
            game.Start();
            Assert.Equal(0, TaskManager.instence.curFinishLuckAwardNum);
            Assert.False(DataManager.Instance.choiseTasks[1].isGetAward);
        }
    }

    static BoxPanel OpenBoxes(Game game)
    {
        game.Start();
        UIManager.mInstance.OpenUI(EnumUIType.BoxPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.BoxPanel);
        game.Wait(2.5f);
        return game.Panel<BoxPanel>();
    }

    static int Credit() { return DataManager.Instance.goldNum + DataManager.Instance.diamondNum + (int)DataManager.Instance._savePlayers.curEp; }

    [Fact]
    public void ChestsWoodFreeCopperByVideoGoldForVipOnly()
    {
        using (var game = new Game())
        {
            BoxPanel boxes = OpenBoxes(game);
            Assert.Equal("+100", boxes.award3Num.text);
            game.Click("woodBut");
            game.Wait(1);
            Assert.Contains(Credit(), new[] { 30, 3, 20 });
            Done(game);
            game.Click("woodBut");
            game.Wait(1);
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            int before = Credit();
            game.Click("cuprumBut");
            game.Wait(1);
            Assert.Contains(Credit() - before, new[] { 120, 10, 100 });
            Done(game);
            // Not a VIP: the gold chest offers the VIP pack instead.
            game.Click("goldBut");
            Assert.NotNull(Game.Open(EnumUIType.GunsBag));
            Assert.Equal(PayType.Vip, DataManager.Instance.myPayType);
            game.Click("buyBtn");
            Assert.False(DataManager.Instance.isBuyVip);
            game.Click("ExitBtn");
            Assert.Null(Game.Open(EnumUIType.GunsBag));
            game.Click("BoxPanel(Clone)/backBtn");
            Assert.Null(Game.Open(EnumUIType.BoxPanel));
            Assert.NotNull(Game.Open(EnumUIType.TaskPanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void GoldChestOpensOnceForAPaidVip()
    {
        using (var game = new Game())
        {
            BoxPanel boxes = OpenBoxes(game);
            game.PayAsPaid();
            game.Click("goldBut");
            game.Click("buyBtn");
            game.Wait(0.5f);
            Assert.True(DataManager.Instance.isBuyVip);
            Done(game);
            Assert.Null(Game.Open(EnumUIType.GunsBag));
            int diamonds = DataManager.Instance.diamondNum;
            game.Click("goldBut");
            game.Wait(1);
            Assert.Equal(diamonds + 100, DataManager.Instance.diamondNum);
            Assert.Equal(0, DataManager.Instance.BoxPanelWatchVideoDiaNum);
            Done(game);
            game.Click("goldBut");
            game.Wait(1);
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void AwardPageShowsWhatItCreditsSavesAndGoesBack()
    {
        using (var game = OpenChooser(new Game()))
        {
            game.Click("sevensDayBtn");
            game.Wait(0.5f);
            AwardPagePanel page = game.Panel<AwardPagePanel>();
            Assert.Equal("+500", page.awardText.text);
            Assert.Equal(500, PlayerPrefs.GetInt("GoldNum"));
            Assert.Equal("500", game.Panel<TopPanel>().gold.text);
            game.Key(KeyCode.Escape);
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.NotNull(Game.Open(EnumUIType.SevenDaySignInPagePanel));
            Assert.Equal(EnumUIType.SevenDaySignInPagePanel, DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
            Assert.Equal(500, DataManager.Instance.goldNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
