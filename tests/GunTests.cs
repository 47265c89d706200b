// The gun store (reached from the main menu: play, then the level chooser's guns button) and the
// role level: buying with gold, diamonds, money or clips, upgrading, equipping past the role-level
// gate and into the VIP slot, the discount gun, and EXP raising the role level with its rewards.
using System;
using UnityEngine;
using Xunit;

public class GunTests
{
    static GunStorePagePanel OpenStore(Game game)
    {
        game.Click("playBtn");
        game.Wait(0.5f);
        game.Click("gunsBtn");
        game.Wait(0.2f);
        return game.Panel<GunStorePagePanel>();
    }

    static DataManager.SaveGunProperty Gun(int id) { return DataManager.Instance._savePlayers.haveGuns[id]; }

    [Fact]
    public void BuyingWithGoldOrDiamondsIsRefusedWhenShortAndKeptAfterRestart()
    {
        string dir;
        using (var game = new Game())
        {
            dir = game.SaveDir;
            // The hourly discount gun is AK47 (not one bought here at full price).
            PlayerPrefs.SetInt("disCountGunIndex", 0);
            PlayerPrefs.SetString("LastHoruTime", DateTime.Now.Ticks.ToString());
            game.Start();
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun1");
            int gold = Gun(1).payGold;
            Assert.Equal("UMP45", store.curGunName.text);
            Assert.Equal(gold.ToString(), store.price.text);

            DataManager.Instance.goldNum = gold - 1;
            game.Click("BuyBtn");
            Assert.True((Game.Open(EnumUIType.GoldLackPagePanel) != null));
            Assert.False(Gun(1).isHave);
            Assert.Equal(gold - 1, DataManager.Instance.goldNum);
            game.Click("GoldLackPagePanel(Clone)/backBtn");
            Assert.False((Game.Open(EnumUIType.GoldLackPagePanel) != null));

            DataManager.Instance.goldNum = gold + 5;
            game.Click("BuyBtn");
            Assert.True(Gun(1).isHave);
            Assert.Equal(5, DataManager.Instance.goldNum);
            Assert.True((Game.Open(EnumUIType.AwardPagePanel) != null));
            game.Click("doneBtn");
            Assert.True(store.UseBtn.gameObject.activeSelf);
            Assert.False(store.BuyBtn.gameObject.activeSelf);

            game.Click("gunGird/Gun4");
            int diamonds = Gun(4).payDiamond;
            game.Click("BuyBtn");
            Assert.True((Game.Open(EnumUIType.GoldLackPagePanel) != null));
            Assert.False(Gun(4).isHave);
            game.Click("GoldLackPagePanel(Clone)/backBtn");
            DataManager.Instance.diamondNum = diamonds;
            game.Click("BuyBtn");
            Assert.True(Gun(4).isHave);
            Assert.Equal(0, DataManager.Instance.diamondNum);
            Assert.Equal(5, DataManager.Instance.goldNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
        using (var game = new Game(dir))
        {
            game.Start();
            Assert.True(Gun(1).isHave);
            Assert.True(Gun(4).isHave);
            Assert.False(Gun(2).isHave);
            Assert.Equal(5, DataManager.Instance.goldNum);
        }
    }

    [Fact]
    public void MoneyGunIsGrantedOnlyWhenThePaymentSaysPaid()
    {
        using (var game = new Game())
        {
            game.Start();
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun16");
            Assert.Equal("$ 11.99", store.price.text);
            game.Click("BuyBtn");
            Assert.False(Gun(16).isHave);
            Assert.False(DataManager.Instance.isBuyFlashGun);

            game.PayAsPaid();
            game.Click("BuyBtn");
            Assert.True(Gun(16).isHave);
            Assert.True(DataManager.Instance.isBuyFlashGun);
            Assert.Equal(1, PlayerPrefs.GetInt("SaveGunI16IsHave"));
        }
    }

    [Fact]
    public void UpgradingPaysEachLevelsCostUntilTheTopLevel()
    {
        string dir;
        using (var game = new Game())
        {
            dir = game.SaveDir;
            game.Start();
            GunStorePagePanel store = OpenStore(game);
            int cost0 = ConfigData.Instance().gunConfigData[0][0].costCoin;
            int cost1 = ConfigData.Instance().gunConfigData[0][1].costCoin;
            Assert.Equal(cost0.ToString(), store.upPrice.text);

            DataManager.Instance.goldNum = cost0 + cost1 - 1;
            game.Click("UpgradeBtn");
            Assert.Equal(1, Gun(0).gunLevel);
            Assert.Equal(cost1 - 1, DataManager.Instance.goldNum);
            Assert.Equal("1", store.curGunLevel.text);
            Assert.Equal(cost1.ToString(), store.upPrice.text);
            Assert.Equal(ConfigData.Instance().gunConfigData[0][1].damage.ToString(), store.curGunDemager.text);

            game.Click("UpgradeBtn");
            Assert.True((Game.Open(EnumUIType.GoldLackPagePanel) != null));
            Assert.Equal(1, Gun(0).gunLevel);
            Assert.Equal(0, Engine.ExceptionCount);
        }
        int top = 0;
        using (var game = new Game(dir))
        {
            game.Start();
            Assert.Equal(1, Gun(0).gunLevel);
            GunStorePagePanel store = OpenStore(game);
            top = store.guns[0].gunMaskLevel;
            Gun(0).gunLevel = top;
            DataManager.Instance.SetSaveData();
        }
        using (var game = new Game(dir))
        {
            game.Start();
            GunStorePagePanel store = OpenStore(game);
            DataManager.Instance.goldNum = 1000000;
            game.Click("UpgradeBtn");
            Assert.Equal(top, Gun(0).gunLevel);
            Assert.Equal(1000000, DataManager.Instance.goldNum);
            Assert.False(store.upMessage.activeSelf);
        }
    }

    [Fact]
    public void EquippingWaitsForTheRoleLevelAndIsKept()
    {
        string dir;
        using (var game = new Game())
        {
            dir = game.SaveDir;
            PlayerPrefs.SetInt("SaveGunI2IsHave", 1);
            game.Start();
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun2");
            int limit = store.curGunItem.roleLevelLimit;
            Assert.True(limit > 1);
            Assert.True(store.lockobj.activeSelf);
            Assert.Equal("Lv." + limit, store.needLevel.text);

            game.Click("UseBtn");
            Assert.True(store.tip.activeSelf);
            Assert.Equal(0, DataManager.Instance._savePlayers.selectGunIs);

            DataManager.Instance._savePlayers.level = limit;
            game.Click("UseBtn");
            Assert.Equal(2, DataManager.Instance._savePlayers.selectGunIs);
            Assert.Same(store.cantUse, game.Find("UseBtn").GetComponent<UnityEngine.UI.Image>().sprite);
            Assert.Equal(0, Engine.ExceptionCount);
        }
        using (var game = new Game(dir))
        {
            game.Start();
            Assert.Equal(2, DataManager.Instance._savePlayers.selectGunIs);
            Assert.Equal(-1, DataManager.Instance._savePlayers.selectGunIs2);
        }
    }

    [Fact]
    public void VipChoosesTheSecondSlot()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("isBuyVip", 1);
            PlayerPrefs.SetInt("SaveGunI1IsHave", 1);
            game.Start();
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun1");
            game.Click("UseBtn");
            Assert.True(store.gunLan.activeSelf);
            game.Click("gunLan/gun2");
            Assert.False(store.gunLan.activeSelf);
            Assert.Equal(0, DataManager.Instance._savePlayers.selectGunIs);
            Assert.Equal(1, DataManager.Instance._savePlayers.selectGunIs2);
            Assert.Equal(1, PlayerPrefs.GetInt("SaveSelectGunIs2"));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ClipsExchangeForTheirGunOnlyWhenComplete()
    {
        using (var game = new Game())
        {
            game.Start();
            DataManager.GunsChip clips = DataManager.Instance.mGunsClips[0];
            clips.curGunClip = clips.needGunClip - 1;
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun" + clips.gunId);
            Assert.Equal(clips.curGunClip + "/" + clips.needGunClip, store.clipsNumText.text);
            game.Click("DuiHaunBtn");
            Assert.True(store.gunClickTipText.activeSelf);
            Assert.False(Gun(clips.gunId).isHave);

            clips.curGunClip = clips.needGunClip;
            game.Click("gunGird/Gun0");
            game.Click("gunGird/Gun" + clips.gunId);
            Assert.Equal("EXCHANGE", store.clipsNumText.text);
            game.Click("DuiHaunBtn");
            Assert.True(Gun(clips.gunId).isHave);
            Assert.True((Game.Open(EnumUIType.AwardPagePanel) != null));
            Assert.Equal(0, DataManager.Instance.goldNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void DiscountGunCostsHalfInTheStore()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetString("LastHoruTime", DateTime.Now.Ticks.ToString());
            PlayerPrefs.SetInt("disCountGunIndex", 1);
            game.Start();
            DataManager.ReconmendGuns discounted = DataManager.Instance.reconmendGun[1];
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun" + discounted.gunId);
            int full = Gun(discounted.gunId).payGold;
            Assert.Equal(full.ToString(), store.oldPrice.text);
            Assert.Equal((full / 2).ToString(), store.price.text);
            Assert.True(store.disCountImg.gameObject.activeSelf);

            DataManager.Instance.goldNum = full / 2;
            game.Click("BuyBtn");
            Assert.True(Gun(discounted.gunId).isHave);
            Assert.Equal(0, DataManager.Instance.goldNum);

            game.Click("gunGird/Gun1");
            Assert.False(store.oldPrice.gameObject.activeSelf);
            Assert.Equal(Gun(1).payGold.ToString(), store.price.text);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ExpRaisesTheRoleLevelWithItsRewardAndIsKept()
    {
        string dir;
        using (var game = new Game())
        {
            dir = game.SaveDir;
            game.Start();
            float ep = ConfigData.Instance().roleConfigData[0][1].ep;
            DataManager.Instance._savePlayers.curEp = ep + 10;
            game.Wait(1);
            Assert.Equal(2, DataManager.Instance._savePlayers.level);
            Assert.Equal(10, DataManager.Instance._savePlayers.curEp, 1);
            Assert.True((Game.Open(EnumUIType.UpdratePanel) != null));
            UpgradePanel up = game.Panel<UpgradePanel>();
            Assert.Equal("Lv.2", up.Lv.text);
            Assert.Equal(100, DataManager.Instance.goldNum);
            Assert.False(up.goBtn.gameObject.activeSelf);
            game.Click("UpdratePanel(Clone)/backBtn");
            Assert.False((Game.Open(EnumUIType.UpdratePanel) != null));
            Assert.Equal(0, Engine.ExceptionCount);
        }
        using (var game = new Game(dir))
        {
            game.Start();
            Assert.Equal(2, DataManager.Instance._savePlayers.level);
            Assert.Equal(100, DataManager.Instance.goldNum);
            Assert.False((Game.Open(EnumUIType.UpdratePanel) != null));
        }
    }

    [Fact]
    public void RoleLevelStopsAtTheCapAndItsPanelLeadsToTheUnlockedGun()
    {
        using (var game = new Game())
        {
            PlayerPrefs.SetInt("PlayerLevel", 14);
            PlayerPrefs.SetFloat("CurEp", 5000);
            PlayerPrefs.SetFloat("LastEp", 790);
            game.Start();
            Assert.Equal(15, DataManager.Instance._savePlayers.level);
            game.Wait(0.5f);
            Assert.Equal(15, DataManager.Instance._savePlayers.level);
            Assert.Equal("Lv.15", game.Panel<UpgradePanel>().Lv.text);

            game.Click("goBtn");
            game.Wait(0.2f);
            GunStorePagePanel store = game.Panel<GunStorePagePanel>();
            Assert.Equal(12, store.curGunId);
            Assert.Equal(DataManager.Instance._savePlayers.haveGuns[12].gunName, store.curGunName.text);
            Assert.False(store.lockobj.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
