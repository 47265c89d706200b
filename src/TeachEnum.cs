/*
 * Numbers tutorial steps consecutively from 0, ending at value 10.
 */
using UnityEngine;

/// <summary>
/// 新手教学步骤枚举
/// </summary>
public enum TeachEnum
{

	滑动 = 0,

	开火,

	换子弹,

	放技能,

	开始,

	商店,

	购买,

	使用,

	选枪,

    奖励关,

    开始奖励关
}
