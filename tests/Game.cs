// Drives the game as the host does: a fresh player (empty save folder), the first scene, frames,
// clicks and keys; helpers to find objects and read state.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    public const float Frame = 1f / 30f;
    public readonly string SaveDir;

    public Game(string saveDir = null)
    {
        SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "shooter-test-" + Guid.NewGuid().ToString("N"));
        Engine.Shutdown();
        ResetSingletons();
        Engine.Initialize(FindAssets(), SaveDir);
    }

    /// <summary>Starts as the host does: the first scene, then frames.</summary>
    public Game Start(string scene = "Load", float seconds = 5f)
    {
        SceneManager.LoadNow(scene);
        Wait(seconds);
        return this;
    }

    public void Wait(float seconds) { Engine.Run(seconds, Frame); }

    public void Click(string nameOrPath)
    {
        PointerInput.Click(Find(nameOrPath));
        Engine.Step(Frame);
    }

    public void Key(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    public GameObject Find(string nameOrPath)
    {
        GameObject go = TryFind(nameOrPath);
        Assert.True(go != null, "no active object " + nameOrPath);
        return go;
    }

    public GameObject TryFind(string nameOrPath) { return PointerInput.Find(nameOrPath); }

    public T Panel<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>The open panel of that type, or null.</summary>
    public static GameObject Open(EnumUIType type) { return UIManager.mInstance.GetUIObject(type); }

    /// <summary>Starts a new player whose tutorial is done (unless guide), with progress up to unlockedChapter, in the level chooser.</summary>
    public Game Chooser(int unlockedChapter = 0, bool guide = false)
    {
        PlayerPrefs.SetInt("isNeedGuide", guide ? 1 : 0);
        PlayerPrefs.SetInt("saveUnclockChapterI", unlockedChapter);
        Start();
        Click("playBtn");
        Wait(0.5f);
        return this;
    }

    /// <summary>From now on the game's purchases are answered paid: a payment of the tests' own, in place of the game's,
    /// that charges through it and takes any answer as paid. The billing stand-in itself always answers unpaid.</summary>
    public void PayAsPaid()
    {
        Payment.Instance = Payment.Instance.gameObject.AddComponent<PaidPayment>();
    }

    class PaidPayment : Payment
    {
        public override void StartBuyItem(ItemIdEnum itemId, ItemIdEnum itemIdFor, int consumePath, Action<bool> callback)
        {
            base.StartBuyItem(itemId, itemIdFor, consumePath, paid => callback(true));
        }
    }

    /// <summary>Aims at a living enemy's head (turning the camera rig as a drag would) and fires, frame by
    /// frame, until done; after 6 shots at one enemy it moves on to the next.</summary>
    public void ShootUntil(Func<bool> done, float seconds = 60)
    {
        int shots = 0;
        for (float t = 0; t < seconds && !done(); t += Frame)
        {
            var living = LevelManager.instance.LevelEnemys.FindAll(e => !e.isWillDead);
            if (living.Count > 0 && CameraManager.instance.playerGun.curGunStateType == GunState.Idle)
            {
                Enemy target = living[shots++ / 6 % living.Count];
                CameraManager.instance.curTransform.LookAt(target.headPoint.position);
                Click("FightBtn");
            }
            else
            {
                Wait(Frame);
            }
        }
        Assert.True(done());
    }

    /// <summary>Stands still until the enemies have killed the player.</summary>
    public void Die()
    {
        WaitFor(() => GameManager.instance.gamestate == GameState.Failed, 150);
        Wait(0.5f);
        Assert.Equal(0, Player.instance.curHp);
        Assert.NotNull(Open(EnumUIType.RelivePanel));
    }

    /// <summary>Stores a value as an earlier session would have (int, float, a time as its ticks, else a string); call before Start.</summary>
    public Game Save(string key, object value)
    {
        if (value is int) PlayerPrefs.SetInt(key, (int)value);
        else if (value is float) PlayerPrefs.SetFloat(key, (float)value);
        else PlayerPrefs.SetString(key, value is DateTime ? ((DateTime)value).Ticks.ToString() : value.ToString());
        return this;
    }

    /// <summary>Clicks a button and lets the panel it opens settle.</summary>
    public void Tap(string nameOrPath, float seconds = 0.5f)
    {
        Click(nameOrPath);
        Wait(seconds);
    }

    /// <summary>Closes the award page with its done button.</summary>
    public void Done()
    {
        Tap("AwardPagePanel(Clone)/doneBtn");
        Assert.Null(Open(EnumUIType.AwardPagePanel));
    }

    /// <summary>Quits and starts the game again on the same save folder (not yet started).</summary>
    public Game Restart() { return new Game(SaveDir); }

    /// <summary>Chooser(unlockedChapter), then the clicks (the chooser's play button unless given); the level has run 3 s.</summary>
    public Game Play(int unlockedChapter = 0, params string[] clicks)
    {
        Chooser(unlockedChapter);
        foreach (string name in clicks.Length > 0 ? clicks : new[] { "playgameBtn" })
            Click(name);
        Wait(3);
        return this;
    }

    /// <summary>Runs frames until done, for seconds at the most.</summary>
    public void WaitFor(Func<bool> done, float seconds = 30)
    {
        for (float t = 0; t < seconds && !done(); t += Frame)
            Wait(Frame);
        Assert.True(done());
    }

    /// <summary>Clicks fire once and lets the shot land.</summary>
    public void Fire() { Tap("FightBtn", 0.3f); }

    /// <summary>The game's plain-class singletons outlive a scene, as in one Unity run; a new player starts without them.</summary>
    static void ResetSingletons()
    {
        foreach (Type t in typeof(UIManager).Assembly.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType))
        {
            FieldInfo f = t.BaseType.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null && !t.BaseType.ContainsGenericParameters) f.SetValue(null, null);
        }
    }

    static string FindAssets()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Scenes"))) return Path.Combine(dir.FullName, "Assets");
        throw new DirectoryNotFoundException("Assets/Scenes");
    }

    public void Dispose()
    {
        Engine.Shutdown();
    }
}
