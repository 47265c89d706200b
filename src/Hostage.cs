/*
 * The hostage of 人质模式 levels. Enemies and their bullets go for it instead of the player
 * (NormalEnemy, RemoteEnemy, FlyBullet, NormalSkill). It starts at full health and puts its health
 * bar (HostageBlood) on the game panel above its head. When its health runs out the level is lost
 * like a dead player (GameState.Failed, then LevelManager opens RelivePanel); a relive
 * (Player.SetPlayerRevive) brings it back through SetRelive.
 */
using UnityEngine;

public class Hostage : RoleBase
{
    public static Hostage Instance;

    void Awake()
    {
        Instance = this;
        curTransform = transform;
    }

    void Start()
    {
        curHp = HP;
        Singleton<UIManager>.mInstance.panelGame.CreathHstageBlood(headPoint);
    }

    public override void ReceiveAttack(AttackParam ap)
    {
        if (isDead || GameManager.instance.gamestate != GameState.GameRun)
            return;
        curHp -= ap.damage;
        if (curHp <= 0)
        {
            curHp = 0;
            isDead = true;
            GameManager.instance.gamestate = GameState.Failed;
        }
    }

    public void SetRelive()
    {
        curHp = HP;
        isDead = false;
        GameManager.instance.gamestate = GameState.GameRun;
    }
}
