/*
 * An enemy spawner of the level scene. It starts when it is first active: right at level start if
 * the scene has it active, or when a player event (EventPlayerType.CreatEnemy) activates it. It
 * takes the entry of chapterWaves that belongs to the chosen chapter, hands that chapter's player
 * events to the player, then spawns the waves in order: each entry after its delay, at its spawn
 * point, through Enemy.SpawnInit; the next wave starts when every enemy of the current one is dead.
 * isAllOver is set when all waves are out and dead (Player waits on it in Stop events). The
 * spawner marked isLastEnemyCreat for its chapter tells LevelManager when the level's last enemy
 * is created and when its last wave is over. In 无尽关卡 each cleared wave shows the endless panel
 * and the next wave waits until the player continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCreat : MonoBehaviour
{
    /// <summary>
    /// 一只怪
    /// </summary>
    [Serializable]
    public class EnemyCreatItem
    {
        public GameObject enemyPre;
        /// <summary>
        /// Seconds to wait before this enemy, counted from the previous spawn of its wave.
        /// </summary>
        public float delayTm;
        /// <summary>
        /// Spawn data; the enemy appears at enemyClass.CreatPos.
        /// </summary>
        public EnemyClass enemyClass;
        /// <summary>
        /// Path a spring enemy (enemyClass.isSpringEnemy) walks from enemyClass.pathPointI.
        /// </summary>
        public Spring spring;
    }

    /// <summary>
    /// 一波怪
    /// </summary>
    [Serializable]
    public class EnemyWave
    {
        public EnemyCreatItem[] enemys;
    }

    /// <summary>
    /// 一个关卡在这个刷怪点的怪
    /// </summary>
    [Serializable]
    public class ChapterWaves
    {
        public int chapterI;
        /// <summary>
        /// The level's last spawner: after its waves no enemy comes any more.
        /// </summary>
        public bool isLastEnemyCreat;
        /// <summary>
        /// Handed to Player.SetPlayerEvent when this spawner starts (none if empty).
        /// </summary>
        public EventPlayerProperty[] playerEvents;
        /// <summary>
        /// Handed to Enemy.SetEnemyEvent for each spawned enemy of that type.
        /// </summary>
        public EnemyEvent[] enemyEvents;
        public EnemyWave[] waves;
    }

    public ChapterWaves[] chapterWaves;

    [NonSerialized]
    public bool isAllOver;

    void Start()
    {
        StartCoroutine(CreatEnemys());
    }

    IEnumerator CreatEnemys()
    {
        // One frame so the level scene has built its player before the events are handed over.
        yield return null;
        ChapterWaves chapter = null;
        for (int i = 0; i < chapterWaves.Length; i++)
        {
            if (chapterWaves[i].chapterI == DataManager.Instance.curSelectChapterI)
            {
                chapter = chapterWaves[i];
            }
        }
        if (chapter == null)
        {
            isAllOver = true;
            yield break;
        }
        if (chapter.playerEvents.Length > 0)
        {
            Player.instance.SetPlayerEvent(chapter.playerEvents);
        }

        for (int w = 0; w < chapter.waves.Length; w++)
        {
            List<Enemy> waveEnemys = new List<Enemy>();
            EnemyCreatItem[] items = chapter.waves[w].enemys;
            for (int i = 0; i < items.Length; i++)
            {
                yield return new WaitForSeconds(items[i].delayTm);
                waveEnemys.Add(CreatEnemy(items[i], w, chapter.enemyEvents));
            }
            if (w == chapter.waves.Length - 1 && chapter.isLastEnemyCreat)
            {
                LevelManager.instance.isLastEnemyCreat = true;
            }
            // Destroyed enemies compare equal to null.
            while (waveEnemys.Exists(e => e != null && !e.isDead))
            {
                yield return null;
            }
            if (w == chapter.waves.Length - 1)
            {
                isAllOver = true;
                if (chapter.isLastEnemyCreat)
                {
                    LevelManager.instance.isLastEnemyCreatOver = true;
                }
            }
            if (LevelManager.instance.curChapterType == ChapterType.无尽关卡)
            {
                GamePanel.instance.SetEndlessLevel(GamePanel.instance.bociNum);
                while (GamePanel.instance.endlessLevel.activeSelf)
                {
                    yield return null;
                }
            }
        }
    }

    Enemy CreatEnemy(EnemyCreatItem item, int waveI, EnemyEvent[] enemyEvents)
    {
        Transform pos = item.enemyClass.CreatPos;
        Enemy enemy = Instantiate(item.enemyPre, pos.position, pos.rotation).GetComponent<Enemy>();
        item.enemyClass.curWaveI = waveI;
        enemy.SpawnInit(item.enemyClass);
        if (item.enemyClass.isSpringEnemy)
        {
            enemy.curSpring = item.spring;
            enemy.SetMoveToNext();
        }
        for (int i = 0; i < enemyEvents.Length; i++)
        {
            if (enemyEvents[i].curEnemyType == enemy.monsterType)
            {
                enemy.SetEnemyEvent(enemyEvents[i].eventPropertys);
            }
        }
        return enemy;
    }
}
