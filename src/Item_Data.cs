using UnityEngine;

public class Item_Data
{
    public int id;		            //ID	
    public string name;	            //名称	
    public string classify;	        //分类	
    public int relatedIconID;	    //关联小图标ID	
}
