using UnityEngine;

public class Hero_Data{
    public int id;				    //ID
    public int level;				//等级
    public int life;				//生命值
    public int ep;				    //体力值
    public int levelLimit;	        //等级限制
    public int costCoin;		    //金币
    public int costDaimond;			//钻石
    public int Skill0UnLock;		//技能0
    public int Skill1UnLock;		//技能1
    public int HpAdd;	            //生命增减
    public float iceSkillReducePercent;//冰冻技能减速多少
}
