using UnityEngine;
   
 public class StageProduce_Data
{
    public int id;				            //ID
    public int stageMode;		            //关卡模式
    public int stars;				        //星星数
    public int level;				        //等级
    public string produces;			        //怪物生成
    public string produces2;        //怪物生成2
}
