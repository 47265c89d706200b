using UnityEngine;

//	新更换枪获取状态
/// <summary>
/// 枪的类型
/// </summary>
public enum GunType
{
	AR,//步枪
	SG,//散弹枪
	HG,//手枪
}
