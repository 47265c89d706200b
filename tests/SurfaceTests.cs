// The surfaces no menu leads to: the SDK test screen (scene Testing) and the scene rebuild
// (DoRecord in the level scene).
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SurfaceTests
{
    [Fact]
    public void TestScreenButtonsChargeUnpaidAndPlayTheVideo()
    {
        using (var game = new Game())
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                game.Start("Testing", 0.2f);
                Assert.Equal(21, game.Find("rlButtons").transform.childCount);
                game.Click("调用计费");
                game.Click("播放视频/视频-5");
            }
            finally
            {
                Console.SetOut(console);
            }
            string log = output.ToString();
            Assert.Contains("计费失败", log);
            Assert.DoesNotContain("计费成功", log);
            Assert.Contains("Video 播放成功", log);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void LevelPropsStandWhereDoRecordPutsThem()
    {
        using (var game = new Game())
        {
            game.Start();
            DataManager.Instance.curSelectChapterI = 1;
            LevelManager.instance.loadGameLevel(1);
            game.Wait(3);
            Assert.Equal(0, DoRecord.Instance.GetRemainCount());
            Transform props = DoRecord.Instance.transform;
            Assert.Equal(4, props.childCount);
            // SceneModel: 1 oil drum, 2 wooden box, 3 gold item; one id a frame, the list walked from its end.
            AssertProp<OilBox>(props.GetChild(0), "OilDrum(Clone)", "OilBox", new Vector3(5, 0, 12));
            AssertProp<OilBox>(props.GetChild(1), "OilDrum(Clone)", "OilBox", new Vector3(-2, 0, 9));
            AssertProp<WoodenBox>(props.GetChild(2), "WoodenBox(Clone)", "Barrel", new Vector3(3.5f, 0, 8));
            AssertProp<SceneItem>(props.GetChild(3), "GoldItem(Clone)", "SceneItem", new Vector3(-4.5f, 0, 7));
            Assert.Equal(45f, props.GetChild(2).eulerAngles.y, 1);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>The prop is that prefab's clone at that place, and a shot from above meets its collider first.</summary>
    static void AssertProp<T>(Transform prop, string name, string tag, Vector3 at) where T : Component
    {
        Assert.Equal(name, prop.name);
        Assert.True(prop.CompareTag(tag));
        Assert.NotNull(prop.GetComponent<T>());
        Assert.True(Vector3.Distance(at, prop.position) < 0.01f, prop.name + " at " + prop.position);
        RaycastHit hit;
        Assert.True(Physics.Raycast(at + Vector3.up * 10, Vector3.down, out hit, 20));
        Assert.Same(prop.gameObject, hit.collider.gameObject);
    }
}
