using UnityEngine;

/// <summary>
/// 怪的类型ID
/// </summary>
public enum SpecialMonsterId
{
	/// <summary>
	/// 不带四肢
	/// </summary>
	不带四肢 ,
	/// <summary>
	/// 带四肢
	/// </summary>
	带四肢
}
