// The surfaces no menu leads to: the SDK test screen (scene Testing) and the scene rebuild
// (DoRecord in the level scene).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SurfaceTests
{
    [Fact]
    public void TestScreenButtonsChargeUnpaidAndPlayTheVideo()
    {
        using (var game = new Game())
        {
            // The test screen reports through the console, so its output is captured in a
            // StringWriter; finally puts the old writer back even if a click throws.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                game.Start("Testing", 0.2f);
                // rlButtons holds 21 buttons on this screen.
                Assert.Equal(21, game.Find("rlButtons").transform.childCount);
                game.Click("调用计费");
                game.Click("播放视频/视频-5");
            }
            finally
            {
                Console.SetOut(console);
            }
            string log = output.ToString();
            // Because payments answer unpaid, the billing button logs its failure message and
            // never the success one; the video button logs its success message.
            Assert.Contains("计费失败", log);
            Assert.DoesNotContain("计费成功", log);
            Assert.Contains("Video 播放成功", log);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void DoRecordRebuildsEachRecordAsItsPrefabWhereItStands()
    {
        using (var game = new Game().Start())
        {
            DataManager.Instance.curSelectChapterI = 1;
            LevelManager.instance.loadGameLevel(1);
            game.Wait(3);
            // After 3 s, no records remain queued.
            Assert.Equal(0, DoRecord.Instance.GetRemainCount());
            RecordInfo[] props = DoRecord.Instance.GetComponentsInChildren<RecordInfo>();
            Assert.NotEmpty(props);
            // Every child under DoRecord is a rebuilt record.
            Assert.Equal(DoRecord.Instance.transform.childCount, props.Length);
            int[] ids = props.Select(p => p.prefabId).ToArray();
            // One prefab id a frame: each id's clones come in one run.
            Assert.Equal(ids.Distinct().Count(), ids.Where((id, i) => i == 0 || id != ids[i - 1]).Count());
            foreach (RecordInfo prop in props)
            {
                string prefab = DoRecordConfig.getInstance().GetPrefabName(prop.prefabId);
                // Each clone's name is the last part of its prefab path plus "(Clone)", the way
                // Unity names instances: a path ending in /Box gives Box(Clone).
                Assert.Equal(prefab.Substring(prefab.LastIndexOf('/') + 1) + "(Clone)", prop.name);
                RaycastHit hit;
                // A ray cast 20 units down from 10 units above the prop must first hit the prop's
                // own collider, so the prop stands where its record placed it.
                Assert.True(Physics.Raycast(prop.transform.position + Vector3.up * 10, Vector3.down, out hit, 20));
                Assert.Same(prop.gameObject, hit.collider.gameObject);
            }
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void DoRecordSkipsARecordWhosePrefabIdIsNotConfiguredAndRebuildsTheRest()
    {
        using (var game = new Game().Start())
        {
            DataManager.Instance.curSelectChapterI = 1;
            LevelManager.instance.loadGameLevel(1);
            game.WaitFor(() => DoRecord.Instance != null && DoRecord.Instance.GetRemainCount() > 0, 5);
            // Once records are queued, a record with the unconfigured id 99 goes to the front of
            // the queue; it is dropped, and the other 4 are still rebuilt.
            DoRecord.Instance.recordDataList.Insert(0, new RecordData { prefabId = 99 });
            game.Wait(3);
            Assert.Equal(0, DoRecord.Instance.GetRemainCount());
            Assert.Equal(4, DoRecord.Instance.GetComponentsInChildren<RecordInfo>().Length);
        }
    }
}
