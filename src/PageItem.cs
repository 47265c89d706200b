/*
 * Defines chapter pages, payment kinds, and promotion type and placement enums, all numbered from
 * zero.
 */
using UnityEngine;

public enum PageItemType
{
	第一章 = 0,
	第二章,
	第三章,
	第四章
}

public enum  PayType  
{
    GUNBAG=0,
    FlashCatGun,
    Vip,
    ManicGun,
    Diamond0_99,
    MouthCard,
}
public enum PromotionType
{
    ICON,
    Banner
}
public enum PromotionPos
{
    NONE,
    封面,
    失败,
    胜利
}
