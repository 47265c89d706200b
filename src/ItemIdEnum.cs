/*
 * Gives each currency, shop pack, weapon and purchase item a fixed integer id, with weapons
 * occupying the block 30 through 44.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ItemIdEnum
{
	ZuanShi = 1,  //钻石
	JinBi = 2,  //金币
	/// <summary>
	/// Every member sets its number explicitly, leaving gaps such as 3 to 6 and 8 to 12 unused.
	/// </summary>
	LYX = 7
	, JinBi20000 = 13
	, JinBi65000 = 14
	, JinBi150000 = 15
	, ZuanShi165 = 16
	, ZuanShi715 = 17
	, Zuanshi1500 = 18
	, ShopVideoJinBi = 19
	, ShopVideoZuanShi = 20
	, Exp = 21
	, DoubleExpBag = 22
	, Vip = 23



	//武器码开始
	, gunAk = 30  //ak
	, gunAWN = 31
	, gunHK416 = 32
	, gunM12 = 33
	, gunM249 = 34
	, gunMK23 = 35
	, gunSCAR = 36
	, gunStr95 = 37
	, gunUMP45 = 38
	, gunUTS = 39
	, gunUZI = 40
	, gunENFILD = 41
	, gunQBZ95 = 42  //编码
	, gunSPAS = 43
	, gunM500 = 44
	//武器码结束

	, GunsBag = 45
	, Moneybag = 46
	, GunFlashCat = 47
	, GunManic = 48

	, SuperMoneybag = 49
	, SuperGunbag = 50

	, superDiamond = 51

	, LimitDiamond = 52
	, LimitGold = 53
	, Diamond0_99 = 54
	, FreeDismond3 = 55

	, MonthCard = 56

}
