/*
 * Represents one gun slot in the gun shop. On Awake it finds this gun in the saved owned-gun list,
 * copies its level, stars, discount flag and prices, and reads current and next-level stats from
 * the gun config table. It also pushes price and ownership state into the shared GunStorePagePanel
 * instance. Clicking the slot makes it the panel's current gun, refreshes the panel for its id,
 * and shows only this slot's highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunItem : MonoBehaviour
{
    public Button gun;                                  // 枪按钮
    public GunSkillType myGunSkillType;               //  枪的技能类型
    public int gunID;                                   //  枪的id
    public int gunStarNum;                            //  枪的星级
    public bool isDisCount;                             //  枪是否打折
    public int gunLevel;                                //  枪的等级
    public int gunMaskLevel;                            //  枪的最大等级
    public ItemIdEnum itemType;                         //  枪的类型
    public int gunDemager;                              //   枪的伤害
    public int gunBolliterNum;                          //  枪的一梭子子弹数量
    public float headShot;                              //  枪的爆头伤害暴击率
    public int upgunDemager;                            //  升级后的伤害
    public int upgunBolliterNum;                        // 升级后的子弹数量
    public float upheadShot;                            // 升级后暴击倍数
    public string gunName;                            // 枪的名称
    public GameObject gunModel;                         // 枪的模型
    public int payGold;                                 // 枪的金币
    public int payDiamond;                              // 枪的钻石
    public int upgradePayDiamond;                      //  升级需要的钻石
    public int upgradePayGold;                          //  升级需要的金币
    public bool isHave;                                 //  枪是否拥有
    public bool isUse;                                  //  枪是否使用
    public int roleLevelLimit;                        //  角色等级限制
    public bool isEquipped = false;                    // 枪是否已装备
    public string[] gunMessage;                        //   枪的描述信息
    public Texture gunImg;                           //   枪的图片
    public GameObject choiceGunImg;                     //  选中图片
    public bool isPayManey;                           // 用金钱购买
    public float payMoneyPaice;                        // 枪支的金额

    /// <summary>
    /// Awake calls GunInit, so stats and prices are filled before Start registers the click
    /// handler.
    /// </summary>
    private void Awake()
    {
        GunInit();
    }

    private void Start()
    {
        EventTriggerListener.Get(gun.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    /// <summary>
    /// 初始化枪
    /// </summary>
    public void GunInit()
    {
        // Every saved entry is scanned, and only the entry whose gunId matches updates this item.
        // If none matches, the fields keep their inspector values.
        for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++)
        {
            if (gunID == DataManager.Instance._savePlayers.haveGuns[i].gunId)
            {
                gunLevel = DataManager.Instance._savePlayers.haveGuns[i].gunLevel;
                gunStarNum = DataManager.Instance._savePlayers.haveGuns[i].gunStarNum;
                isDisCount = DataManager.Instance._savePlayers.haveGuns[i].isDiscount;
                // Current-level stats come from gunConfigData, indexed first by gun id and then by
                // level.
                gunDemager = ConfigData.Instance().gunConfigData[gunID][gunLevel].damage;
                gunBolliterNum = ConfigData.Instance().gunConfigData[gunID][gunLevel].bulletMaxNum;
                headShot = ConfigData.Instance().gunConfigData[gunID][gunLevel].headDamage;
                payDiamond = DataManager.Instance._savePlayers.haveGuns[i].payDiamond;
                payGold = DataManager.Instance._savePlayers.haveGuns[i].payGold;
                // Next-level stats are read only below gunMaskLevel, so level + 1 is never looked
                // up at the top level. At the top level the up* fields keep their previous values.
                if (gunLevel < gunMaskLevel)
                {
                    upgunDemager = ConfigData.Instance().gunConfigData[gunID][gunLevel + 1].damage;
                    upgunBolliterNum = ConfigData.Instance().gunConfigData[gunID][gunLevel + 1].bulletMaxNum;
                    upheadShot = ConfigData.Instance().gunConfigData[gunID][gunLevel + 1].headDamage;
                }
                if (!isPayManey)
                {
                    // A discount halves both prices and truncates toward zero: 300 diamonds become
                    // 150, and 1001 gold becomes 500.
                    if (isDisCount)
                    {
                        GunStorePagePanel.instance.payDaimond = (int)(payDiamond * 0.5f);
                        GunStorePagePanel.instance.payGold = (int)(payGold * 0.5);
                    }
                    else
                    {
                        GunStorePagePanel.instance.payDaimond = payDiamond;
                        GunStorePagePanel.instance.payGold = payGold;
                    }
                    GunStorePagePanel.instance.isPayMoney = false;
                }
                else
                {
                    // Guns bought with money show no diamond or gold cost.
                    GunStorePagePanel.instance.payDaimond = 0;
                    GunStorePagePanel.instance.payGold = 0;
                    GunStorePagePanel.instance.isPayMoney = true;
                }
                // Upgrade costs are read from the config entry of the current level.
                upgradePayDiamond = ConfigData.Instance().gunConfigData[gunID][gunLevel].costDiamond;
                upgradePayGold = ConfigData.Instance().gunConfigData[gunID][gunLevel].costCoin;
                isHave = DataManager.Instance._savePlayers.haveGuns[i].isHave;
                // Every GunItem writes these panel fields in its own Awake. The panel therefore
                // holds the values of the last matching item initialised, until a selection calls
                // SetInit.
                GunStorePagePanel.instance.curGunisHave = isHave;
            }
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Reacts only to clicks on this item's own button.
        if (go == gun.gameObject)
        {
            SetChoiceGun();
        }
    }

    /// <summary>
    /// 设置选中的枪
    /// </summary>
    public void SetChoiceGun()
    {
        // Becomes the panel's current gun before SetInit runs. It then walks the panel's gun
        // array, turning this item's highlight on and every other highlight off.
        GunStorePagePanel.instance.curGunItem = this;
        GunStorePagePanel.instance.SetInit(gunID);
        for (int i = 0; i < GunStorePagePanel.instance.guns.Length; i++)
        {
            if (this == GunStorePagePanel.instance.guns[i])
            {
                choiceGunImg.SetActive(true);
            }
            else
            {
                GunStorePagePanel.instance.guns[i].choiceGunImg.SetActive(false);
                // Assigned once for each other gun in the array, so myItem takes this item's type
                // only when the array holds at least one other gun.
                DataManager.Instance.myItem = this.itemType;
            }
        }
    }
}
