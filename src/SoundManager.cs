/*
 * Keeps one persistent audio hub, reached through self, with separate AudioSources for music,
 * effects, speech, player speech and UI buttons. Awake reads a saved volume and applies it to
 * every source except the UI button source. Background music can be swapped for a while and then
 * restored, chapter music is picked by chapter index, and two separate speech channels follow
 * different rules about cutting each other off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class SoundManager : MonoBehaviour {
	//单列节点
	public static SoundManager self = null;
	//背景音乐
	public AudioSource bgAS = null;
	//特效
	public AudioSource effectAS = null;
	//说话
	public AudioSource speakAS = null;
    public AudioSource uiBtnAS = null;
	public AudioSource playerSpeakAs = null;
	public AudioClip ef_UI = null;

	//普通敌人死亡音效
	public AudioClip[] normalEnemyDead;
	//护士敌人死亡音效
	public AudioClip[] nurseEnemyDead;
	//屠夫敌人死亡音效
	public AudioClip[] butchEnemyDead;
	//人头弹音效
	public AudioClip[] headShootAudioClip;
	//玩家受伤音效
	public AudioClip playerHurtAudioClip;
	public AudioClip[] enemyBornAudioClip;
	//按钮点击音效
	public AudioClip[] uiBtnAudioClip;
	//玩家发出人头子弹音效
	public AudioClip[] headShootPlayerAc;
	//波数解锁音效
	public AudioClip[] enemyWaveUnlockAc;
	//游戏开始音效
	public AudioClip[] gameStartAc;
	//玩家技能音效
	public AudioClip[] playerSkillAc;
	//玩家受伤音效
	public AudioClip playerHurtAc;
	//玩家搬油桶死亡音效
	public AudioClip oilBoxDeadPlayerAc;
    public AudioClip bg_boss;

    //油桶爆炸音效
    public AudioClip oilBoxDeadAudioClip;
	//冰冻技能音效
	public AudioClip iceSkillAudioClip;
    //头球音效
    public AudioClip pigHeadHitAudioClip;
    //萌犬到场音效
    public AudioClip goodDogComeAudioClip;
    //萌犬飞机飞行音效
	public AudioClip planeflyAudioClip;
	//统一爆炸道具按钮音效
	public AudioClip boomSkillButtonAudiClip;
	//爆炸技能按钮的时候的轮廓音附加的背景音缓入
	public AudioClip boomSkillbgAudioClip;
	//敌人小丑敌人的音效
	//受击反馈
	public AudioClip xiaochouHeadHit;
	//消失
	public AudioClip xiaochouHide;
	//小丑撞击道具音效
	public AudioClip xiaochouBoxHit;
	//小丑场领域音效
	public AudioClip xiaochouCome;
	//上球音效
	public AudioClip xiaochouUpBall;
    //尖刺陷阱的音效
    public AudioClip HitFanClip;
    //电击陷阱音效
    public AudioClip enemyColideelevtric;
    //博士音效
    //爆炸
    public AudioClip liudanBoom;
    //发射
    public AudioClip liudanFire;
    //刷新弹药
    public AudioClip liudanRefreshBullet;
    //博士的激光武器音效
    public AudioClip laserFire;
    //点击开始游戏音效
	public AudioClip ClickStartGame;

	public AudioClip[] GameBGMInner;

    public bool beAllSoundPlay=false;
	AudioClip curPlayerSpeakAudioClip;
	/// <summary>
	/// Volume read from PlayerPrefs key "voiceCurSlider" (default 1) and applied to four sources,
	/// but not to uiBtnAS.
	/// </summary>
	public float soundvoice;

    Dictionary<string,float> EffectAudioDic=new Dictionary<string, float>();

	void Awake()
	{
		self = this;
		soundvoice = PlayerPrefs.GetFloat("voiceCurSlider", 1);
        DontDestroyOnLoad(gameObject);
		SetAllSoundVoice();
	}

	public void SetAllSoundVoice()
	{
		SetBgAudioVolume (soundvoice);
		SetEffectAudioVolume (soundvoice);
		SetSpeakAudioVolume (soundvoice);
		SetPlayerSpeakAudioVolume (soundvoice);
	}

	//播放UI按钮音乐
	public void SetPlayUIBtnSound(AudioClip audioClip)
	{
		uiBtnAS.PlayOneShot (audioClip);
	}
	//播放特效音乐
    public void SetEffectAC(AudioClip audioClip)
	{
        // PlayOneShot lets several effects overlap on one source instead of replacing the clip.
        effectAS.PlayOneShot (audioClip);
	}
	//播放说话特效
    public void SetPlaySpeakAC(AudioClip audioClip)
	{
        // 优化提示内容不覆盖
        if (audioClip == null)
        {
            return;
        }

        // A new line cuts off the current one; a null clip returns earlier, so the current line
        // keeps playing.
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
    }
	//停止播放说话特效
	public void SetStopSpeakAC()
	{
		speakAS.Stop();
	}

	//播放背景音乐
	public void SetPlayBgAC(AudioClip audioClip)
	{
		bgAS.clip=audioClip;
		bgAS.Play ();
	}
	//控制背景音乐的停止和暂停
	public void SetPlayBgAC(bool isPlay)
	{
        // Play restarts the assigned clip from its beginning, and Stop also rewinds it.
        if (isPlay)
        {
            bgAS.Play();
        }
        else
        {
            bgAS.Stop();
        }
	}
    public void SetBgAudioVolume(float volume)
	{
		bgAS.volume = volume;
	}
	public void SetEffectAudioVolume(float volume)
	{
		effectAS.volume = volume;
	}
	public void SetSpeakAudioVolume(float volume)
	{
		speakAS.volume = volume;
	}
	public void SetPlayerSpeakAudioVolume(float volume)
	{
		playerSpeakAs.volume = volume;
	}


    /// <summary>
    /// Keyed by clip name, so different clips with the same name share one entry. The first call
    /// for a name stores the clip length and returns true. Later calls return true only if the
    /// stored value is 0 or less.
    /// </summary>
    bool isCanPlayEffect(AudioClip CurAudioClip)
    {
        if (EffectAudioDic.ContainsKey(CurAudioClip.name))
        {
            if (EffectAudioDic[CurAudioClip.name]<=0) 
            {
               return  true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            EffectAudioDic.Add(CurAudioClip.name, CurAudioClip.length);
            return true;
        }
    }

    private bool isBeforeBgPlaying = false;
    private AudioClip acBefore = null;
    /// <summary>
    /// Start saves the current clip and whether it was playing, then plays curBg. End sets the
    /// saved clip back, which starts it, and stops it again if it was not playing before. Two
    /// starts in a row overwrite the saved state with the temporary clip. An end with no start
    /// first restores a null clip.
    /// </summary>
    public void TemporaryBgAc(bool isStart,AudioClip curBg)
    {
        if (isStart)
        {
            isBeforeBgPlaying = bgAS.isPlaying;
            acBefore = bgAS.clip;
            SetPlayBgAC(curBg);
        }
        else
        {
            SetPlayBgAC(acBefore);
            SetPlayBgAC(isBeforeBgPlaying);
        }
    }

    public void PlayBgAudioClip()
    {

        // The chapter index modulo 4 picks the track, so chapter 5 uses entry 1. GameBGMInner
        // needs at least four entries.
        SoundManager.self.SetPlayBgAC(SoundManager.self.GameBGMInner[DataManager.Instance.curSelectChapterI % 4]);

    }
	public void SetPlayPlayerSpeak(AudioClip ac)
	{
		// Never interrupts: a line sent while another is playing is dropped.
		if (!playerSpeakAs.isPlaying && ac != null)
		{
			playerSpeakAs.clip = ac;
			playerSpeakAs.Play();
		}
	}
}
