// The daily rewards from the level chooser: seven-day sign-in, turntable, online reward, tasks,
// the chests after a win, and the award page that credits them all.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a fresh Game from saved values and runs it inside a using block. Most tests end
/// by requiring that Engine.ExceptionCount is still 0.
/// </summary>
public class DailyTests
{
    /// <summary>
    /// The getter reads the instance on every use instead of caching it, so after game.Restart() it
    /// returns whatever DataManager.Instance is at that point.
    /// </summary>
    static DataManager D { get { return DataManager.Instance; } }

    [Fact]
    public void SignInCreditsTheFirstDayOnceAndItsAwardPageGoesBack()
    {
        // Nothing is saved before Chooser, so sign-in starts before the first day. The tap moves
        // SignDate from 0 to 1 and credits 500 gold.
        using (var game = new Game().Chooser())
        {
            game.Tap("sevensDayBtn");
            Assert.Equal(1, D.SignDate);
            // The same award must appear in three places: the award page text, the GoldNum pref
            // and the top panel's gold label.
            Assert.Equal("+500", game.Panel<AwardPagePanel>().awardText.text);
            Assert.Equal(500, PlayerPrefs.GetInt("GoldNum"));
            Assert.Equal("500", game.Panel<TopPanel>().gold.text);
            // Escape closes only the topmost panel. The award page goes away and the sign-in page
            // is left as the last entry of uiPanels.
            game.Key(KeyCode.Escape);
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(EnumUIType.SevenDaySignInPagePanel, D.uiPanels.Last());
            game.Key(KeyCode.Escape);
            Assert.Null(Game.Open(EnumUIType.SevenDaySignInPagePanel));
            // The same day: the page opens without a reward.
            game.Tap("sevensDayBtn");
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            // Gold stays at 500 and SignDate at 1, so a second tap on the same day credits nothing
            // more.
            Assert.Equal(500, D.goldNum);
            Assert.Equal(1, D.SignDate);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void SignInADayLaterCreditsTheNextDay()
    {
        // SignDate 1 with the first sign-in 25 hours ago makes this tap the second day. That day's
        // reward, by these asserts, is 10 diamonds.
        using (var game = new Game().Save("SignDate", 1).Save("FirstSignTime", DateTime.Now.AddHours(-25)).Chooser())
        {
            game.Tap("sevensDayBtn");
            Assert.Equal(10, D.diamondNum);
            Assert.Equal(2, D.SignDate);
            // The first day, already taken, shows Signed on its shadow label.
            Assert.Equal("Signed", game.Find("days/day1/shadow").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void SignInFifthDayGivesTheGun()
    {
        // SignDate 4 makes this tap the fifth day. Its award is the gun at index 1 of haveGuns,
        // and the award type records the gun.
        using (var game = new Game().Save("SignDate", 4).Chooser())
        {
            game.Tap("sevensDayBtn");
            Assert.True(D._savePlayers.haveGuns[1].isHave);
            Assert.Equal(AwardType.GetGun, D.awardtype);
            Assert.Equal(5, D.SignDate);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void SignInAfterTheLastDayGivesNothing()
    {
        // SignDate 7 is past the last reward. The tap opens no award page, leaves SignDate at 7
        // and credits neither gold nor diamonds.
        using (var game = new Game().Save("SignDate", 7).Chooser())
        {
            game.Tap("sevensDayBtn");
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(7, D.SignDate);
            Assert.Equal(0, D.goldNum + D.diamondNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>A player whose last spin was `hoursAgo`, with `free` free spins left, in the turntable.</summary>
    static Game Turntable(int free, double hoursAgo = 0, int diamonds = 0, int spins = 0)
    {
        // The last spin is set hoursAgo hours in the past. With the default of 0 it is now, so no
        // daily refill happens and free stays as given (see the 25 and 23 hour cases below).
        var game = new Game().Save("snipFreeDaliyCount", free).Save("lastSinptime", DateTime.Now.AddHours(-hoursAgo))
            .Save("DiamondNum", diamonds).Save("snipCount", spins).Chooser();
        game.Tap("turntableBtn");
        return game;
    }

    /// <summary>Spins with the button until the wheel stops; the award is the entry it stopped on.</summary>
    static void Spin(Game game, string button)
    {
        // The 8 matches the 1 plus 7 that TurntableStaysOpenThroughBackWhileTheWheelTurns spends
        // before its award page is open.
        game.Tap(button, 8);
        TurntablePanel wheel = game.Panel<TurntablePanel>();
        // The stop is the single reward whose trueReward is the parent of truePoint. Single fails
        // if no entry or more than one entry matches.
        TurntablePanel.SipnReward stop = wheel.rewards.Single(r => r.trueReward.transform == wheel.truePoint.parent);
        // The drawn id, the award type and the amount must all agree with that entry, so the
        // credit matches where the wheel visibly stopped.
        Assert.Equal(wheel.getRewardId, stop.id);
        Assert.Equal(stop.rType, D.awardtype);
        Assert.Equal(stop.RewardNum, D.awardNum);
        Assert.NotNull(Game.Open(EnumUIType.AwardPagePanel));
    }

    [Fact]
    public void TurntableFreeSpinGivesTheFirstScriptedPrize()
    {
        // One free spin and a last spin just now means no refill. The text offers the free spin.
        using (var game = Turntable(free: 1))
        {
            Assert.Equal("Free Daily Spin! ", game.Panel<TurntablePanel>().textModel.text);
            Spin(game, "freeGetBtn");
            Assert.Equal(0, D.snipFreeDaliyCount);
            // Gold goes from 0 to 2000, the scripted first prize. The wheel task's count rises to
            // 1.
            Assert.Equal(2000, D.goldNum);
            Assert.Equal(1, TaskManager.instence.curFinishLuckAwardNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TurntableSpinsForDiamondsWhenNoFreeSpinIsLeftThenSendsToTheShop()
    {
        // No free spin is left and there are 5 diamonds, so the button costs 5 diamonds. With
        // snipCount 1, this spin lands on experience.
        using (var game = Turntable(free: 0, diamonds: 5, spins: 1))
        {
            Assert.Equal("Pay 5 Diamond! ", game.Panel<TurntablePanel>().textModel.text);
            Spin(game, "freeGetBtn");
            // 5 diamonds minus the 5-diamond price leaves 0.
            Assert.Equal(0, D.diamondNum);
            Assert.Equal(AwardType.AwardEXP, D.awardtype);
            game.Done();
            // With 0 diamonds, the next click opens the gold-lack page instead of spinning.
            game.Click("freeGetBtn");
            Assert.NotNull(Game.Open(EnumUIType.GoldLackPagePanel));
            // 1 saved spin plus 1 paid spin gives 2, so the unpaid click added no spin.
            Assert.Equal(2, D.snipCount);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>
    /// 25 hours after the last spin refills the count to 3 free spins. 23 hours is short of a day,
    /// so the count stays 0.
    /// </summary>
    [Theory]
    [InlineData(25, 3)]
    [InlineData(23, 0)]
    public void TurntableRefillsThreeFreeSpinsADayLater(double hoursAgo, int free)
    {
        using (var game = Turntable(free: 0, hoursAgo: hoursAgo))
        {
            Assert.Equal(free, D.snipFreeDaliyCount);
            if (free > 0) Assert.Equal("3", game.Panel<TurntablePanel>().freeNum.text);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TurntableVideoSpinCreditsTheDrawnPrize()
    {
        // The video spin costs no free spin and no diamonds. snipCount goes from the saved 5 to 6.
        using (var game = Turntable(free: 0, spins: 5))
        {
            Spin(game, "videoGetBtn");
            Assert.Equal(0, D.snipFreeDaliyCount);
            Assert.Equal(6, D.snipCount);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TurntableStaysOpenThroughBackWhileTheWheelTurns()
    {
        using (var game = Turntable(free: 1))
        {
            // After 1 the wheel is still turning, and Escape must not close the panel. The
            // remaining 7 let the wheel stop and credit the same 2000-gold first prize.
            game.Tap("freeGetBtn", 1);
            game.Key(KeyCode.Escape);
            Assert.NotNull(Game.Open(EnumUIType.TurntablePanel));
            game.Wait(7);
            Assert.NotNull(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(2000, D.goldNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>Waits out the online countdown and claims the reward.</summary>
    static void ClaimOnline(Game game)
    {
        // Waits out the remaining countdown plus half a second, so the reward is ready when the
        // button is clicked.
        game.Wait(D.onLineTime + 0.5f);
        game.Click("onLineReward");
    }

    [Fact]
    public void OnlineRewardWaitsForItsCountdown()
    {
        using (var game = new Game().Chooser())
        {
            // A fresh player has more than 170 seconds left, so the click just below comes early
            // and opens no award page.
            Assert.True(D.onLineTime > 170f);
            game.Click("onLineReward");
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            ClaimOnline(game);
            // The first step gives 300 gold. The countdown is then set back to 180 seconds,
            // compared at 0 decimal places.
            Assert.Equal(300, D.goldNum);
            Assert.Equal(180f, D.onLineTime, 0);
            Assert.Equal(1, TaskManager.instence.curGetOnlineAwardNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void OnlineRewardStepsThroughItsThreeRewardsThenHides()
    {
        using (var game = new Game().Chooser())
        {
            // The steps come in order: 300 gold, then 400 experience, then 25 diamonds. After the
            // third, OnlineAwardCount is 0 and the button is gone once the award page is done.
            ClaimOnline(game);
            game.Done();
            ClaimOnline(game);
            Assert.Equal(400f, D._savePlayers.curEp);
            game.Done();
            ClaimOnline(game);
            Assert.Equal(25, D.diamondNum);
            Assert.Equal(0, D.OnlineAwardCount);
            game.Done();
            Assert.Null(game.TryFind("onLineReward"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void OnlineRewardKeepsItsStepAcrossARestartTheSameDay()
    {
        using (var game = new Game().Chooser())
        {
            ClaimOnline(game);
            Assert.Equal(300, D.goldNum);
            // After a restart on the same day the step is kept. The next claim gives the 400
            // experience, not the 300 gold again, so gold stays at 300.
            game.Restart().Chooser();
            ClaimOnline(game);
            Assert.Equal(300, D.goldNum);
            Assert.Equal(400f, D._savePlayers.curEp);
        }
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(25, true)]
    public void OnlineRewardReturnsADayAfterTheLastStep(double hoursAgo, bool shown)
    {
        // OnlineAwardCount 0 means every step was taken. With the last claim just now the button
        // stays hidden; 25 hours later it is back with the count at 1.
        using (var game = new Game().Save("OnlineAwardCount", 0).Save("lastOnlineTime", DateTime.Now.AddHours(-hoursAgo)).Chooser())
        {
            Assert.Equal(shown, game.TryFind("onLineReward") != null);
            Assert.Equal(shown ? 1 : 0, D.OnlineAwardCount);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void FinishedTaskRewardIsClaimedOnce()
    {
        using (var game = new Game().Chooser())
        {
            game.Tap("taskBtn");
            // Task14 has no get button before its task is done.
            Assert.Null(game.TryFind("Task14/getBtn"));
            game.Key(KeyCode.Escape);
            // One spin of the lucky wheel finishes the wheel task.
            game.Tap("turntableBtn");
            Spin(game, "freeGetBtn");
            game.Done();
            game.Key(KeyCode.Escape);
            // Back on the chooser, the task red point shows that a reward is waiting.
            Assert.True(game.Panel<ChoiceLevelPanel>().taskRedPoint.activeSelf);
            game.Tap("taskBtn");
            int gold = D.goldNum;
            game.Click("Task14/getBtn");
            // Claiming Task14 credits 100 gold on top of whatever the wheel gave.
            Assert.Equal(gold + 100, D.goldNum);
            game.Done();
            Assert.NotNull(Game.Open(EnumUIType.TaskPanel));
            // Once the award page is done, the task panel is still open. The get button is gone
            // and getedImg marks the task as claimed.
            Assert.Null(game.TryFind("Task14/getBtn"));
            Assert.NotNull(game.TryFind("Task14/getedImg"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(25, false)]
    public void ClaimedTaskStaysClaimedUntilTheTasksResetADayLater(double hoursAgo, bool kept)
    {
        // One wheel spin is saved and task 1 is saved as claimed. Within the day both survive; 25
        // hours after lastTaskTime both are reset to 0 and unclaimed. Either way Task14 shows no
        // get button.
        using (var game = new Game().Save("lastTaskTime", DateTime.Now.AddHours(-hoursAgo))
            .Save("curFinishLuckAwardNum", 1).Save("choiseTasksIsGetAward1", 1).Chooser())
        {
            Assert.Equal(kept ? 1 : 0, TaskManager.instence.curFinishLuckAwardNum);
            Assert.Equal(kept, D.choiseTasks[1].isGetAward);
            game.Tap("taskBtn");
            Assert.Null(game.TryFind("Task14/getBtn"));
            if (kept) Assert.NotNull(game.TryFind("Task14/getedImg"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>The chests a win leads to (opened here as the win panel opens them).</summary>
    static BoxPanel Chests(Game game)
    {
        game.Start();
        // BoxPanel is added to uiPanels by hand next to OpenUI, so the panel list holds it as the
        // top panel.
        UIManager.mInstance.OpenUI(EnumUIType.BoxPanel);
        D.uiPanels.Add(EnumUIType.BoxPanel);
        game.Wait(2.5f);
        return game.Panel<BoxPanel>();
    }

    /// <summary>
    /// Adds gold, diamonds and experience (truncated to int), so a single number can check an award
    /// of any of the three kinds.
    /// </summary>
    static int Credit() { return D.goldNum + D.diamondNum + (int)D._savePlayers.curEp; }

    [Fact]
    public void WoodChestIsFreeOnceAndCopperChestPaysByVideo()
    {
        using (var game = new Game())
        {
            Chests(game);
            game.Tap("woodBut", 1);
            // Everything starts at 0, so the first wood chest's credit equals awardNum. The second
            // tap opens no award page.
            Assert.Equal(D.awardNum, Credit());
            game.Done();
            game.Tap("woodBut", 1);
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            int before = Credit();
            game.Tap("cuprumBut", 1);
            // The copper chest credits exactly awardNum on top of the earlier total.
            Assert.Equal(D.awardNum, Credit() - before);
            game.Done();
            // The back button closes the chests and leaves the task panel open.
            game.Click("BoxPanel(Clone)/backBtn");
            Assert.Null(Game.Open(EnumUIType.BoxPanel));
            Assert.NotNull(Game.Open(EnumUIType.TaskPanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void GoldChestOffersTheVipPackToOthers()
    {
        using (var game = new Game())
        {
            // The gold chest shows +100. Without a paid VIP, tapping it opens GunsBag with the Vip
            // pay type, and buying there leaves isBuyVip false.
            Assert.Equal("+100", Chests(game).award3Num.text);
            game.Click("goldBut");
            Assert.NotNull(Game.Open(EnumUIType.GunsBag));
            Assert.Equal(PayType.Vip, D.myPayType);
            game.Click("buyBtn");
            Assert.False(D.isBuyVip);
            game.Click("ExitBtn");
            Assert.Null(Game.Open(EnumUIType.GunsBag));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void GoldChestOpensOnceForAPaidVip()
    {
        using (var game = new Game())
        {
            Chests(game);
            // After PayAsPaid, buying in GunsBag makes the player VIP and the bag closes once the
            // award is done.
            game.PayAsPaid();
            game.Click("goldBut");
            game.Tap("buyBtn");
            Assert.True(D.isBuyVip);
            game.Done();
            Assert.Null(Game.Open(EnumUIType.GunsBag));
            int diamonds = D.diamondNum;
            game.Tap("goldBut", 1);
            // Once VIP, the gold chest credits 100 diamonds and leaves BoxPanelWatchVideoDiaNum at
            // 0. A second tap opens no award page.
            Assert.Equal(diamonds + 100, D.diamondNum);
            Assert.Equal(0, D.BoxPanelWatchVideoDiaNum);
            game.Done();
            game.Tap("goldBut", 1);
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
