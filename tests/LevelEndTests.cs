// The end of a level: a won chapter's rewards, unlock and chests; death, relive (diamonds, video) and
// the lost panel back to the menus; the award level's countdown, the snipe levels and the endless waves.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelEndTests
{
    /// <summary>
    /// Game.Open returns null when the panel is closed, so this helper may be called only once
    /// WinPanel is open.
    /// </summary>
    static WinPanel Win() { return Game.Open(EnumUIType.WinPanel).GetComponent<WinPanel>(); }

    [Fact]
    public void AWonChapterCreditsAndSavesItsRewardUnlocksTheNextAndGoesToTheChests()
    {
        using (var game = new Game().Play())
        {
            // Right after the last kill the win panel is not open yet. The gold read here includes
            // what was dropped during the level, and the 0.1 s wait then brings the win and its
            // reward.
            game.ShootUntil(() => LevelManager.instance.isAllEnemyDead());
            Assert.Null(Game.Open(EnumUIType.WinPanel));
            int dropped = DataManager.Instance.goldNum;
            game.Wait(0.1f);
            Assert.Equal(GameState.Win, GameManager.instance.gamestate);
            // Chapter 0's inspector reward: 200 gold, 100 EXP and, on the first clear, 5 diamonds.
            Assert.Equal("200", Win().goldAward.text);
            // The saved gold is the dropped gold plus 200, and the EXP and diamonds are saved too,
            // not only held in memory.
            Assert.Equal(dropped + 200, PlayerPrefs.GetInt("GoldNum"));
            Assert.Equal(100, PlayerPrefs.GetFloat("CurEp"));
            Assert.Equal(5, PlayerPrefs.GetInt("DiamondNum"));
            // The first clear also enables the VIP box and unlocks chapter 1, while
            // savePassChapterI stays 0. The continue button is hidden after a chapter win.
            Assert.True(DataManager.Instance.isCanOpenVipBox);
            Assert.Equal(1, PlayerPrefs.GetInt("saveUnclockChapterI"));
            Assert.Equal(0, DataManager.Instance.savePassChapterI);
            Assert.False(Win().continueBtn.gameObject.activeSelf);
            // Return is locked for 2 s, then goes through the Clear scene to the chests.
            game.Click("returnBtn");
            // A click inside the locked 2 seconds does nothing, so no loading panel opens. The
            // second click after the wait starts loading, and 5 s later the Clear scene shows
            // BoxPanel.
            Assert.Null(Game.Open(EnumUIType.PanelLoading));
            game.Wait(2);
            game.Click("returnBtn");
            game.Wait(5);
            Assert.Equal("Clear", SceneManager.GetActiveScene().name);
            Assert.NotNull(Game.Open(EnumUIType.BoxPanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheWinPanelsVideoPaysTheGoldAwardOnceMore()
    {
        using (var game = new Game().Play())
        {
            // Shooting stops once WinPanel is open, and its gold label gives the award amount.
            game.ShootUntil(() => Game.Open(EnumUIType.WinPanel) != null);
            int award = int.Parse(Win().goldAward.text);
            int gold = DataManager.Instance.goldNum;
            // The 2-second wait comes before watchVideo. After the video the label shows twice the
            // award, and one more award is added to both the live and the saved gold.
            game.Wait(2);
            game.Click("watchVideo");
            Assert.Equal((2 * award).ToString(), Win().goldAward.text);
            Assert.Equal(gold + award, DataManager.Instance.goldNum);
            Assert.Equal(gold + award, PlayerPrefs.GetInt("GoldNum"));
        }
    }

    [Fact]
    public void ReplayingAClearedChapterGivesNoDiamondsAndUnlocksNothing()
    {
        using (var game = new Game())
        {
            // savePassChapterI is set to 1 before Play, marking chapter 0 as already passed. The
            // chooser opens at progress 2, and the two rightBtn clicks land on chapter 0, as the
            // next assert checks.
            PlayerPrefs.SetInt("savePassChapterI", 1);
            game.Play(2, "rightBtn", "rightBtn", "playgameBtn");
            Assert.Equal(0, DataManager.Instance.curSelectChapterI);
            game.ShootUntil(() => Game.Open(EnumUIType.WinPanel) != null);
            // A repeat clear gives no diamonds and no VIP box, and leaves the unlock and pass
            // indexes as they were. It still credits 100 EXP.
            Assert.Equal(0, DataManager.Instance.diamondNum);
            Assert.False(DataManager.Instance.isCanOpenVipBox);
            Assert.Equal(2, DataManager.Instance.saveUnclockChapterI);
            Assert.Equal(1, DataManager.Instance.savePassChapterI);
            Assert.Equal(100, DataManager.Instance._savePlayers.curEp);
        }
    }

    [Fact]
    public void ALostChapterOffersReliveAndDiamondsRestoreHp()
    {
        using (var game = new Game())
        {
            // 12 diamonds are saved before Play so the relive has something to spend.
            PlayerPrefs.SetInt("DiamondNum", 12);
            game.Play().Die();
            Assert.Equal(GameState.Failed, GameManager.instance.gamestate);
            // The gun bag offer comes first; closing it starts the countdown.
            Assert.NotNull(Game.Open(EnumUIType.GunsBag));
            game.Click("ExitBtn");
            // After 3 s into the countdown, payDiamond spends 5 diamonds (12 becomes 7, also
            // saved). It refills HP to 120, returns to GameRun and closes RelivePanel.
            game.Wait(3);
            game.Click("payDiamond");
            Assert.Equal(7, DataManager.Instance.diamondNum);
            Assert.Equal(7, PlayerPrefs.GetInt("DiamondNum"));
            Assert.Equal(120, Player.instance.curHp);
            Assert.Equal(GameState.GameRun, GameManager.instance.gamestate);
            Assert.Null(Game.Open(EnumUIType.RelivePanel));
            // The countdown ended with the panel: no lost panel follows.
            game.Wait(10);
            Assert.Null(Game.Open(EnumUIType.LostPanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ShortOfDiamondsTheCountdownEndsInLostPanelWhichReturnsToTheChooser()
    {
        using (var game = new Game())
        {
            // 3 diamonds are fewer than the 5 a relive costs, as the previous test shows.
            PlayerPrefs.SetInt("DiamondNum", 3);
            game.Play().Die();
            game.Click("ExitBtn");
            game.Click("payDiamond");
            // The refused relive opens GoldLackPagePanel with time paused, and diamonds and HP
            // stay unchanged. Closing it with backBtn restores timeScale to 1.
            Assert.NotNull(Game.Open(EnumUIType.GoldLackPagePanel));
            Assert.Equal(3, DataManager.Instance.diamondNum);
            Assert.Equal(0, Player.instance.curHp);
            Assert.Equal(0, Time.timeScale);
            game.Click("backBtn");
            Assert.Equal(1, Time.timeScale);
            // With the countdown left running, after 10.5 s the relive panel is gone and LostPanel
            // is open.
            game.Wait(10.5f);
            Assert.Null(Game.Open(EnumUIType.RelivePanel));
            Assert.NotNull(Game.Open(EnumUIType.LostPanel));
            game.Wait(2);
            // returnBtn is clicked after its 2-second lock and leads back to ChoiceLevelPanel. The
            // unlock index stays 0 after a loss.
            game.Click("returnBtn");
            game.Wait(5);
            Assert.NotNull(Game.Open(EnumUIType.ChoiceLevelPanel));
            Assert.Null(Game.Open(EnumUIType.GamePanel));
            Assert.Equal(0, DataManager.Instance.saveUnclockChapterI);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheLostPanelsGunButtonOpensTheStoreOnTheRecommendedGun()
    {
        using (var game = new Game().Play())
        {
            game.Die();
            game.Click("ExitBtn");
            // Clicking back on the relive offer opens LostPanel at once, without waiting out the
            // countdown.
            game.Click("back");
            Assert.NotNull(Game.Open(EnumUIType.LostPanel));
            game.Wait(2);
            game.Click("LostPanel(Clone)/gunsBtn");
            game.Wait(5);
            Assert.NotNull(Game.Open(EnumUIType.GunStorePagePanel));
            Assert.Null(Game.Open(EnumUIType.GamePanel));
            // The store opens on the recommended gun at the current discount index, read from
            // reconmendGun through disCountGunIndex.
            int recommended = DataManager.Instance.reconmendGun[DataManager.Instance.disCountGunIndex].gunId;
            Assert.Equal(recommended, DataManager.Instance.selectGunid);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Theory]
    [InlineData(2, -1, true, 3)] // the third video today relives
    [InlineData(3, -1, false, 3)] // a fourth does not
    [InlineData(3, -48, true, 1)] // a day later the count starts again
    public void ReliveByVideoIsLimitedToThreeADay(int watched, int hoursAgo, bool relives, int count)
    {
        using (var game = new Game())
        {
            // These two keys set how many videos were watched and when the last one was. The -48
            // case puts the last video two days back.
            PlayerPrefs.SetInt("lastWatchVideocount", watched);
            PlayerPrefs.SetString("lastWatchVideoTime", DateTime.Now.AddHours(hoursAgo).Ticks.ToString());
            game.Play().Die();
            game.Click("ExitBtn");
            game.Click("watchVideo");
            // A relive restores 120 HP and closes RelivePanel. A refused one leaves HP at 0 and
            // the panel open.
            Assert.Equal(relives ? 120 : 0, Player.instance.curHp);
            Assert.Equal(!relives, Game.Open(EnumUIType.RelivePanel) != null);
            // Worked cases: 2 watched becomes 3 with a relive. 3 watched stays 3 without one and
            // keeps the old time. 3 watched two days ago resets and becomes 1.
            Assert.Equal(count, PlayerPrefs.GetInt("lastWatchVideocount"));
            // The saved time is renewed to within a minute of now only when the video relives.
            Assert.Equal(relives, DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("lastWatchVideoTime")) < TimeSpan.TicksPerMinute);
        }
    }

    [Fact]
    public void TheAwardLevelEndsWithItsCountdownAndPaysGoldPerKill()
    {
        using (var game = new Game())
        {
            // The last award level was 5 minutes ago, past the wait that LevelTests shows refusing
            // 3 minutes.
            PlayerPrefs.SetString("laetInEndlessTime", DateTime.Now.AddMinutes(-5).Ticks.ToString());
            game.Play(4, "Award1/awardBtn", "playgameBtn", "IKnow");
            Assert.Equal(52, DataManager.Instance.curSelectChapterI);
            // Entering the award level rewrites laetInEndlessTime to now.
            Assert.True(DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("laetInEndlessTime")) < TimeSpan.TicksPerMinute);
            // Shooting stops at two kills, counting headshots and other kills together. The
            // countdown display is shown.
            game.ShootUntil(() => DataManager.Instance.HeadKillNum + DataManager.Instance.nomoreKillNum == 2);
            Assert.True(GamePanel.instance.CutTimeShow.activeSelf);
            // After 50 s there is no win yet. The gold read here is the baseline before the
            // countdown ends 10 s later.
            game.Wait(50);
            Assert.Null(Game.Open(EnumUIType.WinPanel));
            int gold = DataManager.Instance.goldNum;
            game.Wait(10);
            Assert.Equal("0", GamePanel.instance.CutTimeShow.GetComponent<CutTimeShow>().timeText.text);
            // Page 1 pays 10 gold per kill.
            Assert.Equal("20", Win().goldAward.text);
            Assert.Equal(gold + 20, DataManager.Instance.goldNum);
            // The two kills at 10 gold each give 20, and the finished award level is counted in
            // TaskManager. Return then leads to TaskPanel.
            Assert.Equal(1, TaskManager.instence.curFinishAwardLevelNum);
            game.Wait(2);
            game.Click("returnBtn");
            game.Wait(5);
            Assert.NotNull(Game.Open(EnumUIType.TaskPanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ASnipeWinPaysItsRewardAndAClipThenContinuesToTheNextSnipeLevel()
    {
        using (var game = new Game().Play(6, "Snipe1/snipeBtn", "snipePlayBtn"))
        {
            // The targets keep their distance, walking between the chapter's turn points.
            game.Wait(20);
            // After 20 s the player still has full HP, and every enemy is farther than 20 along z.
            Assert.Equal(120, Player.instance.curHp);
            Assert.All(LevelManager.instance.LevelEnemys, e => Assert.True(e.transform.position.z > 20));
            // Gold is read after the third kill but before the 0.1 s wait that credits the snipe
            // reward.
            game.ShootUntil(() => LevelManager.instance.curKillNum == 3);
            int gold = DataManager.Instance.goldNum;
            game.Wait(0.1f);
            // Snipe level 1: 500 gold, 10 diamonds, 300 EXP and one clip of a random gun.
            Assert.Equal(gold + 500, DataManager.Instance.goldNum);
            Assert.Equal(10, DataManager.Instance.diamondNum);
            Assert.Equal(300, DataManager.Instance._savePlayers.curEp);
            // Exactly one clip entry has a count of 1, so the random clip went to a single gun.
            Assert.Single(DataManager.Instance.mGunsClips, c => c.curGunClip == 1);
            // snipeLevelId moves on to 2, while the chapter unlock stays at 6.
            Assert.Equal(2, DataManager.Instance.snipeLevelId);
            Assert.Equal(6, DataManager.Instance.saveUnclockChapterI);
            game.Wait(2);
            // Continue loads chapter 55, the next snipe level, still armed with the lent gun 14.
            game.Click("continueBtn");
            game.Wait(3);
            Assert.Equal(55, DataManager.Instance.curSelectChapterI);
            Assert.Equal(14, CameraManager.instance.playerGun.curGunI);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheThirdSnipeWinEndsTheRoundWithoutContinueAndStrengthensTheNextRound()
    {
        using (var game = new Game())
        {
            // Levels 1 and 2 of this round were just won.
            PlayerPrefs.SetInt("snipeLevelId", 3);
            // A play time of now keeps this round current, so level 3 loads as chapter 56. The
            // tests show level 1 at 54, level 2 at 55 and level 3 at 56.
            PlayerPrefs.SetString("lastPlaySnipelevel", DateTime.Now.Ticks.ToString());
            game.Play(6, "Snipe1/snipeBtn", "snipePlayBtn");
            Assert.Equal(56, DataManager.Instance.curSelectChapterI);
            game.ShootUntil(() => Game.Open(EnumUIType.WinPanel) != null);
            // The round's last win hides continue. snipeLevelId is saved as 4 and snipePlayCount
            // as 2.
            Assert.False(Win().continueBtn.gameObject.activeSelf);
            Assert.Equal(4, PlayerPrefs.GetInt("snipeLevelId"));
            Assert.Equal(2, PlayerPrefs.GetInt("snipePlayCount"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void AfterARoundSnipingWaitsAnHourWithTheVipBagOnOffer(int hoursAgo)
    {
        // snipeLevelId 4 marks a finished round. hoursAgo sets how long ago it was played.
        using (var game = new Game().Save("snipeLevelId", 4).Save("lastPlaySnipelevel", DateTime.Now.AddHours(-hoursAgo)))
        {
            game.Chooser(6);
            // Within the hour the snipe entry shows its cutTime countdown, and playing offers
            // GunsBag with the Vip pay type. Two hours later the game starts again at chapter 54,
            // level 1.
            Assert.Equal(hoursAgo < 1, game.TryFind("Snipe1/cutTime") != null);
            game.Click("Snipe1/snipeBtn");
            game.Click("snipePlayBtn");
            Assert.Equal(hoursAgo < 1, Game.Open(EnumUIType.GunsBag) != null && DataManager.Instance.myPayType == PayType.Vip);
            game.Wait(3);
            Assert.Equal(hoursAgo >= 1, Game.Open(EnumUIType.GamePanel) != null && DataManager.Instance.curSelectChapterI == 54);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ASnipeLevelLostOnTimeGoesToLostPanelWithoutReliveThenToTheChooserWithThePlayersGun()
    {
        using (var game = new Game().Chooser(6))
        {
            // The gun name is read before playing, so it can be compared after the lent rifle has
            // been used.
            string gun = ChoiceLevelPanel.instance.gunNameText.text;
            game.Click("Snipe1/snipeBtn");
            game.Click("snipePlayBtn");
            // The test waits up to 95 s for the time to run out. A snipe loss goes straight to
            // LostPanel with no relive offer, and snipeLevelId stays 1.
            game.WaitFor(() => Game.Open(EnumUIType.LostPanel) != null, 95);
            Assert.Null(Game.Open(EnumUIType.RelivePanel));
            Assert.Equal(1, DataManager.Instance.snipeLevelId);
            game.Wait(2);
            game.Click("returnBtn");
            game.Wait(5);
            // Back at the chooser, the player's own gun name is shown again.
            Assert.Equal(gun, ChoiceLevelPanel.instance.gunNameText.text);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void EndlessWavesPayWhatTheirPanelsShowOnContinueAndOnQuit()
    {
        using (var game = new Game().Play(9, "Endless1/endlessBtn", "playgameBtn"))
        {
            // The endless entry plays chapter 53 with that chapter type, and the wave counter
            // starts at 1.
            Assert.Equal(53, DataManager.Instance.curSelectChapterI);
            Assert.Equal(ChapterType.无尽关卡, LevelManager.instance.curChapterType);
            Assert.Equal("1", GamePanel.instance.bochiNum.text);
            EndlessLevel endless = GamePanel.instance.endlessLevel.GetComponent<EndlessLevel>();
            // Shooting stops when the wave-end panel opens. That panel shows wave 1 and pauses
            // time.
            game.ShootUntil(() => GamePanel.instance.endlessLevel.activeSelf);
            Assert.Equal("1", endless.boci.text);
            Assert.Equal(0, Time.timeScale);
            // Continue resumes time, moves the counter to 2 and activates an award box.
            PaysWhatItShows(game, endless, "continueGame");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal("2", GamePanel.instance.bochiNum.text);
            Assert.Contains(GameObject.FindObjectsOfType<WoodenBox>(), b => b.isAwardBox && b.gameObject.activeSelf);
            game.ShootUntil(() => GamePanel.instance.endlessLevel.activeSelf);
            Assert.Equal("2", endless.boci.text);
            // Quitting after wave 2 also pays what its panel shows, then returns to the chooser.
            PaysWhatItShows(game, endless, "quitGame");
            game.Wait(5);
            Assert.NotNull(Game.Open(EnumUIType.ChoiceLevelPanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>The button credits the wave's gold, diamonds and EXP that the panel shows, and saves them.</summary>
    static void PaysWhatItShows(Game game, EndlessLevel panel, string button)
    {
        DataManager d = DataManager.Instance;
        // The expected totals are built before the click from the current balances plus the
        // panel's labels. EXP is truncated to int.
        int[] expected = { d.goldNum + int.Parse(panel.getGold.text), d.diamondNum + int.Parse(panel.getDiamond.text),
            (int)d._savePlayers.curEp + int.Parse(panel.getExp.text) };
        game.Click(button);
        // Both the live values and the PlayerPrefs values must match, so the reward is both
        // credited and saved.
        Assert.Equal(expected, new[] { d.goldNum, d.diamondNum, (int)d._savePlayers.curEp });
        Assert.Equal(expected, new[] { PlayerPrefs.GetInt("GoldNum"), PlayerPrefs.GetInt("DiamondNum"), (int)PlayerPrefs.GetFloat("CurEp") });
    }
}
