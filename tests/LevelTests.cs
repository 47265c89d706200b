// Choosing a level and playing it: the level chooser's entries, the level start (GamePanel, player,
// gun), the chapter-0 tutorial, aiming and shooting, reloading, zoom and the second gun.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelTests
{
    /// <summary>Holds a HUD button down for seconds (the fire button repeats while held).</summary>
    static void Hold(Game game, string name, float seconds)
    {
        // The same PointerEventData is used for the down and the up event. The extra frame after
        // release lets the release take effect before the caller asserts.
        GameObject go = game.Find(name);
        var data = new PointerEventData(EventSystem.current);
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
        game.Wait(seconds);
        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
        game.Wait(Game.Frame);
    }

    [Fact]
    public void PlayingAChapterReachesGamePanelWithThePlayersHp()
    {
        using (var game = new Game().Chooser())
        {
            game.Click("playgameBtn");
            // The loading panel appears right after the click. After 3 s it has closed, and the
            // game panel has replaced the chooser.
            Assert.NotNull(Game.Open(EnumUIType.PanelLoading));
            game.Wait(3);
            Assert.Null(Game.Open(EnumUIType.PanelLoading));
            Assert.Null(Game.Open(EnumUIType.ChoiceLevelPanel));
            Assert.NotNull(Game.Open(EnumUIType.GamePanel));
            Assert.Equal(0, DataManager.Instance.curSelectChapterI);
            Assert.Equal(GameState.GameRun, GameManager.instance.gamestate);
            // Role level 1 has 120 HP in Hero_Data; the bar is full.
            Assert.Equal(120, Player.instance.curHp);
            Assert.Equal(120, GamePanel.instance.totalBlood);
            // A full health bar is 300 wide for 120 of 120 HP.
            Assert.Equal(300, GamePanel.instance.RoleBloodRed.GetComponent<RectTransform>().sizeDelta.x);
            // The camera follows the head, the selected UZI is drawn with a full magazine, shown as two digit images.
            Assert.Equal(Player.instance.headPoint.position, CameraManager.instance.curTransform.position);
            PlayerGun gun = CameraManager.instance.playerGun;
            Assert.Equal(0, gun.curGunI);
            Assert.Equal(30, gun.curBulletNum);
            Transform digits = GamePanel.instance.bulletNumTran;
            // The count is taken over the active children of bulletNumTran, and 30 uses two of
            // them.
            Assert.Equal(2, Enumerable.Range(0, digits.childCount).Count(i => digits.GetChild(i).gameObject.activeSelf));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheFirstChapterTeachesDragThenFireThenReload()
    {
        using (var game = new Game().Chooser(guide: true))
        {
            game.Click("playgameBtn");
            game.Wait(3);
            GuidePanel guide = game.Panel<GuidePanel>();
            Assert.Equal("Drag on the screen to aim at the zombies.", guide.talkMes.text);
            // The first guide line pauses time. FightBtn does not fire during this step, so the
            // magazine stays at 30.
            Assert.Equal(0, Time.timeScale);
            PlayerGun gun = CameraManager.instance.playerGun;
            game.Click("FightBtn");
            Assert.Equal(30, gun.curBulletNum);
            // The drag on DragObj resumes time. After 2.5 s the guide moves to the fire prompt.
            PointerInput.Drag(game.Find("DragObj"), 100, 0, 10);
            Assert.Equal(1, Time.timeScale);
            game.Wait(2.5f);
            Assert.Equal("Hold the FIRE button to shoot!", guide.talkMes.text);
            // One shot takes a bullet and closes the guide. After 6.5 s it reopens for the reload
            // step.
            game.Fire();
            Assert.Equal(29, gun.curBulletNum);
            Assert.False(guide.gameObject.activeSelf);
            game.Wait(6.5f);
            Assert.Equal("Out of bullets? Tap here to reload.", guide.talkMes.text);
            game.Click("ChangeBullit");
            game.Wait(2);
            Assert.Equal(30, gun.curBulletNum);
            Assert.False(guide.gameObject.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void HeadAndBodyShotsTakeTheGunsHeadAndBodyDamage()
    {
        using (var game = new Game().Play())
        {
            // A one-second wait lets the aim assist settle on the single enemy, which has 100 HP.
            game.Wait(1);
            Enemy enemy = Assert.Single(LevelManager.instance.LevelEnemys);
            Assert.Equal(100, enemy.curHp);
            // The aim assist has turned the camera to the enemy's head: UZI damage 20, headshot x2.
            game.Fire();
            // Headshot: 100 - 2 × 20 = 60.
            Assert.Equal(60, enemy.curHp);
            // A small drag down puts the crosshair on the body.
            PointerInput.Drag(game.Find("SlideArea"), 0, -24, 10);
            game.Fire();
            // Body shot: 60 - 20 = 40, and no headshot kill is counted.
            Assert.Equal(40, enemy.curHp);
            Assert.Equal(0, DataManager.Instance.HeadKillNum);
            // Back up to the head: the lethal headshot counts as one.
            PointerInput.Drag(game.Find("SlideArea"), 0, 24, 10);
            // A 40-damage headshot on 40 HP is lethal. It counts one headshot kill, and the three
            // shots leave 27 bullets.
            game.Fire();
            Assert.True(enemy.isWillDead);
            Assert.Equal(1, LevelManager.instance.curHeadKillNum);
            Assert.Equal(1, DataManager.Instance.HeadKillNum);
            Assert.Equal(0, DataManager.Instance.nomoreKillNum);
            Assert.Equal(27, CameraManager.instance.playerGun.curBulletNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheMagazineEmptiesThenReloadsAndTheReloadButtonRefills()
    {
        using (var game = new Game().Play())
        {
            PlayerGun gun = CameraManager.instance.playerGun;
            // Aim at the sky so the shots hit nothing.
            PointerInput.Drag(game.Find("SlideArea"), 0, 300, 10);
            // Holding fire for 3.5 s empties all 30 bullets and puts the gun into RefreshBullet. A
            // click during that state does not fire.
            Hold(game, "FightBtn", 3.5f);
            Assert.Equal(GunState.RefreshBullet, gun.curGunStateType);
            Assert.Equal(0, gun.curBulletNum);
            game.Click("FightBtn");
            Assert.Equal(0, gun.curBulletNum);
            // After 1.6 s the magazine is full again and the gun is back in Idle.
            game.Wait(1.6f);
            Assert.Equal(30, gun.curBulletNum);
            Assert.Equal(GunState.Idle, gun.curGunStateType);

            game.Fire();
            Assert.Equal(29, gun.curBulletNum);
            // ChangeBullit refills a partly used magazine, 29 back to 30, in the same 1.6 s.
            game.Click("ChangeBullit");
            game.Wait(1.6f);
            Assert.Equal(30, gun.curBulletNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ZoomAndTheVipSecondGunSwitchFromTheirButtons()
    {
        using (var game = new Game())
        {
            // VIP, ownership of gun 5 and its place in the second slot are all saved before
            // Play(2).
            PlayerPrefs.SetInt("isBuyVip", 1);
            PlayerPrefs.SetInt("SaveGunI5IsHave", 1);
            PlayerPrefs.SetInt("SaveSelectGunIs2", 5);
            game.Play(2);
            Camera cam = CameraManager.instance.mainCameraTf;
            // miaozun toggles the field of view between 30 and 60.
            game.Click("miaozun");
            Assert.Equal(30, cam.fieldOfView);
            game.Click("miaozun");
            Assert.Equal(60, cam.fieldOfView);

            PlayerGun gun = CameraManager.instance.playerGun;
            // After a second, changeGunBtn swaps to gun 5, SCAR of type 步枪. A second press returns
            // to gun 0.
            game.Click("changeGunBtn");
            game.Wait(1);
            Assert.Equal(5, gun.curGunI);
            Assert.Equal("SCAR(Clone)", gun.curGunProperty.name);
            Assert.Equal(GameGunType.步枪, gun.curGunProperty.curGuntype);
            game.Click("changeGunBtn");
            game.Wait(1);
            Assert.Equal(0, gun.curGunI);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void LockedEntriesAndChaptersCannotBeChosen()
    {
        using (var game = new Game().Chooser())
        {
            game.Click("Endless1/endlessBtn");
            // The endless entry shows its level requirement. The award and snipe entries are
            // refused too, so the snipe panel stays closed.
            Assert.Equal("9Level Get Into!", ChoiceLevelPanel.instance.unlockLevel.text);
            game.Click("Award1/awardBtn");
            game.Click("Snipe1/snipeBtn");
            Assert.False(ChoiceLevelPanel.instance.SnipePanel.activeSelf);
            // Nor chapters beyond the progress.
            game.Click("leftBtn");
            Assert.Equal(0, ChoiceLevelPanel.instance.curLevelID);
            game.Click("playgameBtn");
            game.Wait(3);
            Assert.Equal(0, DataManager.Instance.curSelectChapterI);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheChoosersLevelsAreUnlockedUpToTheProgress()
    {
        using (var game = new Game().Chooser(1))
        {
            // With progress 1, levels L0 and L1 are unlocked and L2 is not.
            Assert.True(game.Find("Page1/L0").GetComponent<LevelMove>().isUnClock);
            Assert.True(game.Find("Page1/L1").GetComponent<LevelMove>().isUnClock);
            Assert.False(game.Find("Page1/L2").GetComponent<LevelMove>().isUnClock);
        }
    }

    [Fact]
    public void TheAwardLevelWaitsFourMinutesAfterTheLastOne()
    {
        using (var game = new Game())
        {
            // The last award level was only 3 minutes ago.
            PlayerPrefs.SetString("laetInEndlessTime", DateTime.Now.AddMinutes(-3).Ticks.ToString());
            game.Chooser(4);
            game.Click("Award1/awardBtn");
            game.Click("playgameBtn");
            // The play click is refused: awardTip stays hidden and no loading panel starts.
            Assert.False(ChoiceLevelPanel.instance.awardTip.activeSelf);
            Assert.Null(Game.Open(EnumUIType.PanelLoading));
        }
    }

    [Fact]
    public void ASnipeLevelShowsItsGoalAndArmsARifle()
    {
        using (var game = new Game().Play(6, "Snipe1/snipeBtn", "snipePlayBtn"))
        {
            // Snipe level 1 is chapter 54, and its goal text asks for 3 kills.
            Assert.Equal(54, DataManager.Instance.curSelectChapterI);
            Assert.Equal("Kill 3 zombies before time runs out!", GamePanel.instance.tipText.text);
            // No rifle owned: the ENFILD (gun 14) is lent for the level.
            Assert.Equal(14, CameraManager.instance.playerGun.curGunI);
            // The snipe countdown is shown from the start.
            Assert.True(GamePanel.instance.CutTimeShow.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
