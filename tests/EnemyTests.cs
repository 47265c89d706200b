// Enemies in a level: spawned waves that walk up and hurt the player, kills with their drop and
// counters, headshots and helmets, the fury skills by gun type, the other enemy kinds (ranged,
// crawler, clown boss, award-level mouse zombies), the level props (electric tower, windmill, oil
// drum, dog and pig-head pickups) and the hostage and alarm-bomb modes.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test ends by asserting that Engine.ExceptionCount is zero. An exception thrown inside game
/// code during the scenario therefore fails the test even when all the other asserts pass.
/// </summary>
public class EnemyTests
{
    /// <summary>A new player (tutorial done) who plays chapter with gun; the level has run 3 s.</summary>
    static Game Play(int chapter, int gun = 0)
    {
        // The Game constructor shuts the engine down, clears the generic singletons' static
        // instance fields and starts the engine again on a new temporary save folder.
        var game = new Game();
        // Both keys are written before Game.Play, which loads the first scene, opens the chooser
        // and clicks play. They are therefore already stored when the level starts.
        PlayerPrefs.SetInt("SaveGunI" + gun + "IsHave", 1);
        PlayerPrefs.SetInt("SaveSelectGunIs", gun);
        // The chapter is passed on as the unlocked-chapter count for Chooser. Play then clicks
        // playgameBtn and returns the same Game, which each test disposes through its using block.
        return game.Play(chapter);
    }

    /// <summary>Turns the camera to the point (as a drag would) and fires whenever the gun is ready, until done.</summary>
    static void ShootAt(Game game, Func<Vector3> point, Func<bool> done, float seconds = 30)
    {
        // Time advances only through Click or Wait, one Frame (1/30 s) per pass, so t counts game
        // time: the default 30 s is about 900 frames. done is checked before each frame, so a
        // condition that is already true runs no frame at all.
        for (float t = 0; t < seconds && !done(); t += Game.Frame)
        {
            // point is a delegate so that a moving target, such as a walking enemy's head, is read
            // again on every frame.
            CameraManager.instance.curTransform.LookAt(point());
            // Fire is clicked only while the gun reports Idle; in any other state one frame passes
            // instead. Both branches advance one Frame.
            if (CameraManager.instance.playerGun.curGunStateType == GunState.Idle)
                game.Click("FightBtn");
            else
                game.Wait(Game.Frame);
        }
        // Fails the test when time ran out before done held, rather than returning quietly.
        Assert.True(done());
    }

    /// <summary>Fills the fury bar and clicks the skill. Play fills the bar (20) by 0.2 a second and 1 a kill
    /// (SkillSlider, GamePanel): 100 s or 20 kills, far more than a few seconds, so the bar is set full.</summary>
    static void UseSkill(Game game)
    {
        // Copying totalFuryPath into addTimeFuryPath fills the bar at once. One frame then runs
        // with the full bar before skillBtn is clicked.
        SkillSlider.instance.addTimeFuryPath = SkillSlider.instance.totalFuryPath;
        game.Wait(Game.Frame);
        game.Click("skillBtn");
    }

    /// <summary>
    /// Returns null rather than throwing when no enemy of type T is in LevelEnemys, so WaitFor(()
    /// =&gt; First&lt;T&gt;() != null) can poll it. OfType also matches subclasses of T.
    /// </summary>
    static T First<T>() where T : Enemy { return LevelManager.instance.LevelEnemys.OfType<T>().FirstOrDefault(); }

    /// <summary>
    /// The enum's integer value indexes the outer config table and level indexes the inner one. For
    /// example, Data(MonsterId.瘦普通怪, 1) gives the life and atk expected of chapter 1's first enemy.
    /// </summary>
    static Monster_Data Data(MonsterId id, int level) { return ConfigData.Instance().enemyConfigdata[(int)id][level]; }

    [Fact]
    public void AWaveEnemyWalksUpToThePlayerAndHurtsIt()
    {
        using (var game = Play(1))
        {
            // Assert.Single fails on zero enemies or on more than one, so chapter 1 must hold
            // exactly one enemy 3 s in.
            Enemy enemy = Assert.Single(LevelManager.instance.LevelEnemys);
            Assert.IsType<NormalEnemy>(enemy);
            // A fresh enemy's curHp equals the configured life for its id and level.
            Assert.Equal(Data(MonsterId.瘦普通怪, 1).life, enemy.curHp);
            float z = enemy.transform.position.z;
            game.Wait(2);
            Assert.Equal(EnemyState.行走, enemy.curState);
            // While walking, the enemy's z must drop by more than 2 units in 2 s.
            Assert.True(enemy.transform.position.z < z - 2);
            // WaitFor gives up after 30 s. 120 is the player's starting hp, which the other tests
            // expect unchanged when the player is untouched.
            game.WaitFor(() => Player.instance.curHp < 120);
            Assert.True(enemy.isArriveGoal);
            Assert.True(Vector3.Distance(enemy.transform.position, Player.instance.transform.position) <= enemy.attackRadius);
            // The first drop below 120 must be exactly one configured attack. For example, an atk
            // of 10 leaves 110.
            Assert.Equal(120 - Data(MonsterId.瘦普通怪, 1).atk, Player.instance.curHp);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void AKillPaysTheMonstersDropAndCountsInTheKillCounters()
    {
        using (var game = Play(4))
        {
            game.Wait(1);
            // Looked up by monster id after 1 s more, so the fat enemy must have spawned by about
            // 4 s into chapter 4.
            Enemy fat = LevelManager.instance.LevelEnemys.Find(e => e.curMonsterId == MonsterId.胖普通怪);
            int gold = DataManager.Instance.goldNum;
            int tasks = TaskManager.instence.curKillBigEnemyNum;
            // The loop stops on the level's big-enemy counter, so killing MonsterId.胖普通怪 must
            // count as a big-enemy kill.
            ShootAt(game, () => fat.headPoint.position, () => LevelManager.instance.killBigEnemyNum == 1);
            Assert.DoesNotContain(fat, LevelManager.instance.LevelEnemys);
            Assert.Equal(tasks + 1, TaskManager.instence.curKillBigEnemyNum);
            // Exactly one of the two kill counters rises. The test does not fix which part the
            // killing shot struck.
            Assert.Equal(1, DataManager.Instance.HeadKillNum + DataManager.Instance.nomoreKillNum);
            // Fat zombie level 2 drops 2-4 gold every time, credited at once and shown as coins.
            int drop = DataManager.Instance.goldNum - gold;
            Assert.InRange(drop, 2, 4);
            // The new total must already be written under the GoldNum key, not only held in
            // memory.
            Assert.Equal(DataManager.Instance.goldNum, PlayerPrefs.GetInt("GoldNum"));
            game.Wait(1);
            // After 1 s there is one MonsterGold object per gold point, so a drop of 3 shows 3
            // coins.
            Assert.Equal(drop, UnityEngine.Object.FindObjectsOfType<MonsterGold>().Length);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void AHelmetTakesTheFirstHeadShotsAndTheKillingHeadshotCountsOnce()
    {
        using (var game = Play(12))
        {
            // Chapter 12's first enemy starts with its helmet object active.
            NormalEnemy enemy = (NormalEnemy)LevelManager.instance.LevelEnemys[0];
            Assert.True(enemy.helmetTf.gameObject.activeSelf);
            int tasks = TaskManager.instence.cerHeadKillNum;
            // Shooting stops as soon as helmetHp reaches zero or below, so the head's own damage
            // is checked before any further shot.
            ShootAt(game, () => enemy.headPoint.position, () => enemy.helmetHp <= 0);
            // The helmet took the shots, the zombie none; then the helmet flies off.
            Assert.Equal(enemy.HP, enemy.curHp);
            game.Wait(1);
            Assert.False(enemy.helmetTf.gameObject.activeSelf);
            // isWillDead is set when the enemy starts dying, before it leaves LevelEnemys, so the
            // loop stops on the killing shot.
            ShootAt(game, () => enemy.headPoint.position, () => enemy.isWillDead);
            Assert.False(enemy.enemyHead.activeSelf);
            // Shots at the falling body count nothing more.
            game.Fire();
            // Each head-kill counter rose by exactly one despite the extra shot, and the other
            // kill counter stayed at zero.
            Assert.Equal(1, LevelManager.instance.curHeadKillNum);
            Assert.Equal(1, DataManager.Instance.HeadKillNum);
            Assert.Equal(0, DataManager.Instance.nomoreKillNum);
            Assert.Equal(tasks + 1, TaskManager.instence.cerHeadKillNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ShotOffLimbsCountAndALostLegFellsTheZombie()
    {
        using (var game = Play(15))
        {
            // A level 6 thin zombie: 175 hp, 52 on each limb.
            NormalEnemy enemy = (NormalEnemy)LevelManager.instance.LevelEnemys[0];
            // Task counters are read first, because they may already hold values from the save;
            // only their increase is checked.
            int arms = TaskManager.instence.curShotArmsNum, legs = TaskManager.instence.curShotLegsNum;
            // Aiming at the centre of the arm's first collider bounds hits the arm rather than the
            // body or head.
            Collider arm = enemy.leftArmCollider[0];
            ShootAt(game, () => arm.bounds.center, () => enemy.isLeftArmBroken);
            // A broken arm disables its collider, so later shots at that spot no longer strike it.
            Assert.False(arm.enabled);
            Assert.Equal(arms + 1, TaskManager.instence.curShotArmsNum);
            Collider leg = enemy.rightLegCollider[0];
            ShootAt(game, () => leg.bounds.center, () => enemy.isLegBroken);
            Assert.Equal(legs + 1, TaskManager.instence.curShotLegsNum);
            // Losing a leg alone must not set the dying flag.
            Assert.False(enemy.isWillDead);
            // Once it has fallen, the next hit anywhere finishes it off at once, without a death fall.
            ShootAt(game, () => enemy.headPoint.position, () => enemy.isWillDead);
            Assert.DoesNotContain(enemy, LevelManager.instance.LevelEnemys);
            // This kill is counted in killNomoreEnemyNum even though the aim was at the head.
            Assert.Equal(1, LevelManager.instance.killNomoreEnemyNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheRifleSkillLocksEveryEnemyAndHeadshotsThemDead()
    {
        // Gun index 2 is marked owned and selected before the chapter starts.
        using (var game = Play(1, 2))
        {
            game.Wait(1.5f);
            // 4.5 s into chapter 1 there are two enemies; the later asserts count on exactly two.
            Assert.Equal(2, LevelManager.instance.LevelEnemys.Count);
            UseSkill(game);
            // Every enemy is locked right after the click.
            Assert.All(LevelManager.instance.LevelEnemys, e => Assert.True(e.isLocked));
            game.Wait(2);
            // Within 2 s both enemies die by headshots, and the lock mode is off again afterwards.
            Assert.Equal(2, LevelManager.instance.curHeadKillNum);
            Assert.Equal(2, DataManager.Instance.HeadKillNum);
            Assert.False(LevelManager.instance.isLockEnemy);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheShotgunSkillThrowsAGrenadeThatHurtsTheEnemiesAround()
    {
        using (var game = Play(1, 3))
        {
            game.Wait(1.5f);
            PlayerGun gun = CameraManager.instance.playerGun;
            // The magazine is set to 5 so that, after the grenade, the gun can be checked to hold
            // the same rounds.
            gun.curBulletNum = 5;
            UseSkill(game);
            game.Wait(1.5f);
            // SPAS damage 30 to each zombie within the blast radius; the SPAS is back with its rounds.
            Assert.All(LevelManager.instance.LevelEnemys, e => Assert.Equal(e.HP - 30, e.curHp));
            Assert.Equal(3, gun.curGunI);
            // The skill leaves the gun index and its round count as they were.
            Assert.Equal(5, gun.curBulletNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheMachineGunSkillFreezesEveryEnemyForSevenSeconds()
    {
        using (var game = Play(1, 4))
        {
            game.Wait(1.5f);
            UseSkill(game);
            // One second after the click, every enemy must be frozen.
            game.Wait(1);
            Enemy[] enemies = LevelManager.instance.LevelEnemys.ToArray();
            Assert.All(enemies, e => Assert.True(e.isBeForzen));
            Vector3 at = enemies[0].transform.position;
            game.Wait(3);
            // The first enemy's position is unchanged after 3 s more, so a frozen enemy does not
            // move at all.
            Assert.Equal(at, enemies[0].transform.position);
            // 1 + 3 + 3.5 = 7.5 s after the click, past the seven seconds: the freeze has ended
            // and the first enemy has walked on to a smaller z.
            game.Wait(3.5f);
            Assert.All(enemies, e => Assert.False(e.isBeForzen));
            Assert.True(enemies[0].transform.position.z < at.z);
            Assert.Equal(4, CameraManager.instance.playerGun.curGunI);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheSubmachineGunSkillLendsItsFuryGunForThirteenSeconds()
    {
        using (var game = Play(1))
        {
            UseSkill(game);
            game.Wait(1);
            PlayerGun gun = CameraManager.instance.playerGun;
            // During the skill the gun index is 102 and the fury prefab is equipped. 1 + 12.5 =
            // 13.5 s after the click, index 0 and the plain UZI are back.
            Assert.Equal(102, gun.curGunI);
            Assert.Equal("UZI-Fury(Clone)", gun.curGunProperty.name);
            game.Wait(12.5f);
            Assert.Equal(0, gun.curGunI);
            Assert.Equal("UZI(Clone)", gun.curGunProperty.name);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheElectricGunSkillChainsFromTheShotEnemyToItsNeighbour()
    {
        using (var game = Play(1, 16))
        {
            game.Wait(1.5f);
            Enemy[] enemies = LevelManager.instance.LevelEnemys.ToArray();
            // Aiming at the first enemy's head before the click sets which enemy the chain starts
            // from.
            CameraManager.instance.curTransform.LookAt(enemies[0].headPoint.position);
            UseSkill(game);
            game.Wait(0.5f);
            // Both shake in the current, then burst apart.
            Assert.All(enemies, e => Assert.Equal(EnemyState.抖动, e.curState));
            // ElectricEnemys must hold both enemies, the shot one and its neighbour.
            Assert.Equal(2, GamePanel.instance.ElectricEnemys.Count);
            game.Wait(1);
            // 1.5 s after the click a BommEnemy object exists. Half a second later both kills are
            // counted in killNomoreEnemyNum and LevelEnemys is empty.
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<BommEnemy>());
            game.Wait(0.5f);
            Assert.Equal(2, LevelManager.instance.killNomoreEnemyNum);
            Assert.Empty(LevelManager.instance.LevelEnemys);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheHostageDiesWhenTheEnemiesReachItAndAVideoReliveSavesIt()
    {
        using (var game = Play(10))
        {
            // Chapter 10 runs in the hostage combat mode, with the hostage at 100 hp.
            Assert.Equal(CombatMode.人质模式, LevelManager.instance.curCombatMode);
            Assert.Equal(100, Hostage.Instance.curHp);
            game.WaitFor(() => Hostage.Instance.curHp < 100);
            Enemy enemy = LevelManager.instance.LevelEnemys[0];
            Assert.True(enemy.isArriveGoal);
            Assert.True(Vector3.Distance(enemy.transform.position, Hostage.Instance.transform.position) <= enemy.attackRadius);
            // The player stays at 120 while the level fails, so the hostage's death alone fails
            // the level.
            game.WaitFor(() => GameManager.instance.gamestate == GameState.Failed);
            game.Wait(0.5f);
            Assert.Equal(0, Hostage.Instance.curHp);
            Assert.Equal(120, Player.instance.curHp);
            Assert.NotNull(Game.Open(EnumUIType.RelivePanel));
            // Each click runs one frame. After watchVideo the level must be running again with the
            // hostage at full hp.
            game.Click("ExitBtn");
            game.Click("watchVideo");
            // The hostage is back and the zombies around it are struck down.
            Assert.Equal(100, Hostage.Instance.curHp);
            Assert.Equal(GameState.GameRun, GameManager.instance.gamestate);
            Assert.All(LevelManager.instance.LevelEnemys, e => Assert.True(e.isWillDead));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void InTheAlarmBombModeTheEnemiesGatherAtTheBombAndNeverAttack()
    {
        using (var game = Play(17))
        {
            // 25 s on top of Play's 3 s gives the enemies time to walk up to the bomb.
            game.Wait(25);
            Vector3 bomb = BlackHole.Instance.transform.position;
            // Exactly three enemies stand within their attack radius of BlackHole.Instance, yet
            // the player is still at 120.
            Assert.Equal(3, LevelManager.instance.LevelEnemys.Count);
            Assert.All(LevelManager.instance.LevelEnemys, e =>
            {
                Assert.True(e.isArriveGoal);
                Assert.True(Vector3.Distance(e.transform.position, bomb) <= e.attackRadius);
            });
            Assert.Equal(120, Player.instance.curHp);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheRangedEnemyStopsAtItsPostAndItsVenomHurtsThePlayer()
    {
        using (var game = Play(11))
        {
            // The walker is killed first; the ranged enemy is then awaited, up to 30 s.
            Enemy walker = First<NormalEnemy>();
            ShootAt(game, () => walker.headPoint.position, () => walker.isWillDead);
            game.WaitFor(() => First<RemoteEnemy>() != null);
            RemoteEnemy remote = First<RemoteEnemy>();
            // The ranged enemy's post is the R0 object under SpawnPoints. Arriving must put it
            // within 0.5 units of that post.
            Transform post = GameObject.Find("SpawnPoints/R0").transform;
            game.WaitFor(() => remote.isArriveGoal);
            Assert.True(Vector3.Distance(post.position, remote.transform.position) <= 0.5f);
            // When the first FlyBullet exists the player is still untouched, so the hurt comes
            // when the venom lands, not when it is thrown.
            game.WaitFor(() => UnityEngine.Object.FindObjectOfType<FlyBullet>() != null, 5);
            Assert.Equal(120, Player.instance.curHp);
            game.WaitFor(() => Player.instance.curHp < 120, 5);
            // The loss is exactly one configured attack of MonsterId.远程怪 at level 4.
            Assert.Equal(120 - Data(MonsterId.远程怪, 4).atk, Player.instance.curHp);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheCrawlerCrawlsItsPathAndBitesFromItsEnd()
    {
        using (var game = Play(21))
        {
            game.WaitFor(() => First<CrawlEnemy>() != null);
            CrawlEnemy crawler = First<CrawlEnemy>();
            // The end of the crawl path is point p2 under SpawnPoints/CrawlPath1.
            Transform end = GameObject.Find("SpawnPoints/CrawlPath1/p2").transform;
            game.WaitFor(() => crawler.isArriveGoal);
            // Arriving must place the crawler within 0.01 units of p2.
            Assert.True(Vector3.Distance(end.position, crawler.transform.position) < 0.01f);
            // An attack state must follow within 5 s of arriving.
            game.WaitFor(() => crawler.curState == EnemyState.攻击, 5);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ACrawlersEnemyEventsStopItThenLetItGoOn()
    {
        using (var game = Play(9))
        {
            game.WaitFor(() => First<CrawlEnemy>() != null);
            CrawlEnemy crawler = First<CrawlEnemy>();
            game.Wait(0.5f);
            Vector3 stopped = crawler.transform.position;
            // Half a second after it appears, the crawler is held by an event.
            Assert.True(crawler.isStopDoEvent);
            // The hold must clear within 3 s, and one second later the crawler must have left the
            // spot where it was held.
            game.WaitFor(() => !crawler.isStopDoEvent, 3);
            game.Wait(1);
            Assert.NotEqual(stopped, crawler.transform.position);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheClownBossChapterPausesOnItsBannerThenTheClownFights()
    {
        using (var game = Play(5))
        {
            // timeScale is 0, so the game stood paused on the boss banner during Play's 3 s of
            // frames.
            Assert.Equal(0, Time.timeScale);
            Assert.True(GamePanel.instance.bossnameJ.gameObject.activeInHierarchy);
            // One click, and so one frame, restores timeScale to 1.
            game.Click("bossContinueBtn");
            Assert.Equal(1, Time.timeScale);
            // ShootUntil shoots at living enemies' heads until two kills are counted. The clown is
            // awaited afterwards.
            game.ShootUntil(() => LevelManager.instance.killNomoreEnemyNum == 2);
            game.WaitFor(() => First<ClownEnemy>() != null);
            ClownEnemy clown = First<ClownEnemy>();
            Assert.Equal(EnemyState.跑步, clown.curState);
            // It throws knives while it runs between its points.
            game.WaitFor(() => Player.instance.curHp < 120, 10);
            // The boss head image is shown once the clown has hurt the player.
            Assert.True(GamePanel.instance.BossHeadImg.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ShootingTheTowerSwitchSetsItsFenceOnTheEnemiesWalkingThrough()
    {
        using (var game = Play(13))
        {
            Enemy first = LevelManager.instance.LevelEnemys[0];
            ElectricTower tower = GameObject.Find("ElectricTower").GetComponent<ElectricTower>();
            Transform greenPoint = tower.LeftTowerGreenPoint.transform;
            // The switch must open within 2 s of shooting.
            ShootAt(game, () => greenPoint.position, () => tower.IsopenTower, 2);
            // Its rings light up, then the fence stands for 3 s across the path.
            Assert.False(tower.ElectBarrier.activeSelf);
            game.WaitFor(() => tower.ElectBarrier.activeSelf, 2);
            // The first enemy is still alive when the fence appears and must reach 0 hp within 3
            // s, shaking as it dies.
            Assert.True(first.curHp > 0);
            game.WaitFor(() => first.curHp <= 0, 3);
            Assert.Equal(EnemyState.抖动, first.curState);
            game.Wait(1.5f);
            // At least one kill is required, because other enemies may die in the fence too.
            Assert.True(LevelManager.instance.killNomoreEnemyNum >= 1);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ShootingTheWindmillSpinsItsBladesIntoTheEnemiesAround()
    {
        using (var game = Play(15))
        {
            // 2 s more means 5 s into chapter 15 before the windmill is shot 1.5 units above its
            // origin.
            game.Wait(2);
            Windmill windmill = GameObject.Find("Windmill").GetComponent<Windmill>();
            ShootAt(game, () => windmill.transform.position + Vector3.up * 1.5f, () => windmill.IsOpenTrap, 2);
            // Any enemy reaching 0 hp within 3 s of the blades starting is enough.
            game.WaitFor(() => LevelManager.instance.LevelEnemys.Exists(e => e.curHp <= 0), 3);
            game.Wait(1.5f);
            Assert.True(LevelManager.instance.killNomoreEnemyNum >= 1);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>The first enemy of that class in the level, once it is there.</summary>
    static Enemy Spawned(Game game, Type kind)
    {
        // The match is on the exact type, so, unlike First, a subclass of kind would not be found.
        game.WaitFor(() => LevelManager.instance.LevelEnemys.Exists(e => e.GetType() == kind));
        return LevelManager.instance.LevelEnemys.Find(e => e.GetType() == kind);
    }

    [Theory]
    [InlineData(1, typeof(NormalEnemy))]
    [InlineData(21, typeof(CrawlEnemy))]
    [InlineData(11, typeof(RemoteEnemy))]
    public void AWindmillHitThatSparesTheEnemyShakesItAndBleedsAtItsBodyThenItWalksOn(int chapter, Type kind)
    {
        using (var game = Play(chapter))
        {
            Enemy enemy = Spawned(game, kind);
            // The blood point's local position is kept to compare during the shake and after it.
            Vector3 bloodPoint = enemy.DianliuFa.transform.localPosition;
            // The blade's hit (Fengchedao), short of the enemy's hp.
            enemy.ReceivePropAttack(new PropAttackParam { _propType = PropType.风车, _damage = 1 });
            game.Wait(0.5f);
            Assert.Equal(EnemyState.抖动, enemy.curState);
            // While shaking, the blood point has moved but stays within 1.2 units of its rest
            // position.
            Assert.True(Vector3.Distance(bloodPoint, enemy.DianliuFa.transform.localPosition) < 1.2f);
            // The shake ends in the walk; the 2 s of bleeding end with the blood point back in place.
            game.WaitFor(() => enemy.curState != EnemyState.抖动, 2);
            game.Wait(0.2f);
            // 0.2 s after the shake ends, the enemy is walking again.
            Assert.Equal(EnemyState.行走, enemy.curState);
            game.Wait(1.5f);
            // 1.5 s later the blood point is exactly back in its recorded place.
            Assert.Equal(bloodPoint, enemy.DianliuFa.transform.localPosition);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Theory]
    [InlineData(1, typeof(NormalEnemy))]
    [InlineData(21, typeof(CrawlEnemy))]
    [InlineData(11, typeof(RemoteEnemy))]
    public void AShotAtAnEnemyShakingFromALethalPropHitDoesNotKillItAgain(int chapter, Type kind)
    {
        using (var game = Play(chapter))
        {
            Enemy enemy = Spawned(game, kind);
            // The electric fence's hit (ElectricDamage).
            enemy.ReceivePropAttack(new PropAttackParam { _propType = PropType.电塔, _damage = 1000 });
            // Aiming 0.25 units above the enemy's origin targets its body.
            CameraManager.instance.curTransform.LookAt(enemy.transform.position + Vector3.up * 0.25f);
            game.Fire();
            // After the shot and 0.3 s, the enemy is still in the shake that the prop hit began.
            Assert.Equal(EnemyState.抖动, enemy.curState);
            game.Wait(1);
            // One second later it has left LevelEnemys.
            Assert.DoesNotContain(enemy, LevelManager.instance.LevelEnemys);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheOilDrumBlowsUpTheEnemiesNearIt()
    {
        using (var game = Play(1))
        {
            game.Wait(1.5f);
            // The drum stands at (-2, 9); the zombie from (-3, 14) passes it.
            Enemy enemy = LevelManager.instance.LevelEnemys[1];
            // Of the drums, the first one on the negative-x side is taken, matching the drum at x
            // = -2.
            Transform drum = UnityEngine.Object.FindObjectsOfType<OilBox>().First(o => o.transform.position.x < 0).transform;
            // Shooting stops when the drum object is deactivated, at most 3 s.
            ShootAt(game, () => drum.position + Vector3.up * 0.6f, () => !drum.gameObject.activeSelf, 3);
            Assert.True(enemy.isWillDead);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheDogPickupSendsTheLoyalDogAtAnEnemy()
    {
        using (var game = Play(7))
        {
            Transform item = GameObject.Find("DogItem").transform;
            ShootAt(game, () => item.position + Vector3.up * 0.3f, () => !item.gameObject.activeSelf, 3);
            GoodDog dog = UnityEngine.Object.FindObjectOfType<GoodDog>();
            Assert.NotNull(dog);
            // Unity's == treats a destroyed object as null, so this waits, up to 10 s, until the
            // dog has been destroyed.
            game.WaitFor(() => dog == null, 10);
            // Exactly one kill is added across the two counters.
            Assert.Equal(1, LevelManager.instance.killNomoreEnemyNum + LevelManager.instance.killWomenEnemyNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ThePigHeadPickupTurnsTheEnemiesIntoPigsForAWhile()
    {
        using (var game = Play(11))
        {
            Transform item = GameObject.Find("PigHeadItem").transform;
            ShootAt(game, () => item.position + Vector3.up * 0.3f, () => !item.gameObject.activeSelf, 3);
            // Every enemy is a pig right after the pickup, and every one is back to normal 8 s
            // later.
            Assert.All(LevelManager.instance.LevelEnemys, e => Assert.True(e.isBecomePig));
            game.Wait(8);
            Assert.All(LevelManager.instance.LevelEnemys, e => Assert.False(e.isBecomePig));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void TheAwardLevelsMouseZombiesPopUpAndSinkAgain()
    {
        using (var game = new Game())
        {
            // A time five minutes earlier is stored as DateTime ticks in a string, the same format
            // Game.Save uses for DateTime values.
            PlayerPrefs.SetString("laetInEndlessTime", DateTime.Now.AddMinutes(-5).Ticks.ToString());
            // Four chapters are unlocked, then these three buttons are clicked in order in place
            // of playgameBtn, and 3 s run.
            game.Play(4, "Award1/awardBtn", "playgameBtn", "IKnow");
            game.WaitFor(() => First<MouseZombie>() != null, 2);
            MouseZombie mouse = First<MouseZombie>();
            // Unity's == makes the reference null once the mouse zombie is destroyed, which must
            // happen within 5 s.
            game.WaitFor(() => mouse == null, 5);
            // The sunk zombie has left the level's enemies; the head lock finds only living ones.
            Assert.DoesNotContain(LevelManager.instance.LevelEnemys, e => e == null);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
