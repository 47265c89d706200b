using UnityEngine;
   
   public class Monster_Data
{
    public int id;					//ID
    public string name;				//名称
    public int level;				//等级
    public float runSpeed;			//奔跑速度
    public float walkSpeed;			//行走速度
    public float crawlSpeed;		//爬行速度
    public int life;				//生命值
    public int armHp;				//手臂生命值
    public int legHp;				//腿生命值
    public int atk;				    //攻击力
    public int shieldValue;			//护盾值
    public int levelLimit;			//等级限制
    public float attackCd;			//普通CD
    public float skillCd;			//技能CD
    public string drop;				//掉落
}
