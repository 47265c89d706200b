using UnityEngine;
   
   public class Gun_Data
{
    public int id;					//ID
    public string name;				//名称
    public int level;				//等级
    public int damage;			    //原始伤害
    public int bulletMaxNum;		//最大子弹数
    public int shrapnelNum;			//弹片数量
    public float damageRadius;		//伤害半径
    public float expAdd;			//获得经验加多少
    public float atkAdd;			//攻击力加多少
    public float shieldDamage;      //护盾伤害
	public int levelLimit;			//等级限制
    public int costCoin;		    //金币
    public int costDiamond;			//钻石
	public int relatedGunId;    	//关联枪
    public int throughNum;			//穿透个数
    public float headDamage;		//爆头伤害
    public string gunType;          //枪的类型
    public float checkAttackRadius; //检测攻击范围
}
