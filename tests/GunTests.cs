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
        game.Tap("playBtn");
        game.Tap("gunsBtn", 0.2f);
        return game.Panel<GunStorePagePanel>();
    }

    /// <summary>A new player in the gun store on gun `id`, with the hourly discount pinned on AK47 (no gun bought here at full price).</summary>
    static GunStorePagePanel Store(Game game, int id)
    {
        game.Save("disCountGunIndex", 0).Save("LastHoruTime", DateTime.Now).Start();
        GunStorePagePanel store = OpenStore(game);
        game.Click("gunGird/Gun" + id);
        return store;
    }

    static DataManager.SaveGunProperty Gun(int id) { return DataManager.Instance._savePlayers.haveGuns[id]; }

    [Fact]
    public void GoldGunIsRefusedWhenShortOfGold()
    {
        using (var game = new Game())
        {
            // Store(game, 1) starts a new player and selects gun 1 in the grid, so the name and
            // price labels checked next belong to UMP45.
            GunStorePagePanel store = Store(game, 1);
            Assert.Equal("UMP45", store.curGunName.text);
            Assert.Equal(Gun(1).payGold.ToString(), store.price.text);
            // The balance is one below the price, so this tests the boundary: the buy must open
            // the gold-lack panel and leave both ownership and the balance exactly as they were.
            DataManager.Instance.goldNum = Gun(1).payGold - 1;
            game.Click("BuyBtn");
            Assert.NotNull(Game.Open(EnumUIType.GoldLackPagePanel));
            Assert.False(Gun(1).isHave);
            Assert.Equal(Gun(1).payGold - 1, DataManager.Instance.goldNum);
            // The panel is closed through its own back button, and Game.Open must then return null
            // for it.
            game.Click("GoldLackPagePanel(Clone)/backBtn");
            Assert.Null(Game.Open(EnumUIType.GoldLackPagePanel));
            // A run that logs an exception fails here, even if every state check above passed.
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void GoldGunIsBoughtAndKeptAfterARestart()
    {
        using (var game = new Game())
        {
            GunStorePagePanel store = Store(game, 1);
            // Giving the price plus 5 gold means a successful purchase leaves exactly 5, which
            // pins down the amount that was charged.
            DataManager.Instance.goldNum = Gun(1).payGold + 5;
            game.Click("BuyBtn");
            Assert.True(Gun(1).isHave);
            Assert.Equal(5, DataManager.Instance.goldNum);
            // The Use and Buy buttons are read only after game.Done(). For an owned gun, Use is
            // visible and Buy is hidden.
            game.Done();
            Assert.True(store.UseBtn.gameObject.activeSelf);
            Assert.False(store.BuyBtn.gameObject.activeSelf);
            // Restart followed by Start reloads the game from saved data. Gun 1 and the 5 gold
            // must therefore have been persisted, and gun 2 staying unowned shows that the
            // purchase changed only the chosen gun.
            game.Restart().Start();
            Assert.True(Gun(1).isHave);
            Assert.False(Gun(2).isHave);
            Assert.Equal(5, DataManager.Instance.goldNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void DiamondGunIsBoughtOnlyWithItsDiamonds()
    {
        using (var game = new Game())
        {
            Store(game, 4);
            // A new player has no diamonds, so the first attempt is refused with the same
            // GoldLackPagePanel used for a gold shortfall.
            game.Click("BuyBtn");
            Assert.NotNull(Game.Open(EnumUIType.GoldLackPagePanel));
            Assert.False(Gun(4).isHave);
            game.Click("GoldLackPagePanel(Clone)/backBtn");
            // The balance is set to exactly the diamond price, so a correct purchase leaves 0
            // diamonds.
            DataManager.Instance.diamondNum = Gun(4).payDiamond;
            game.Click("BuyBtn");
            Assert.True(Gun(4).isHave);
            Assert.Equal(0, DataManager.Instance.diamondNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void MoneyGunIsGrantedOnlyWhenThePaymentSaysPaid()
    {
        using (var game = new Game().Start())
        {
            // The game is started without any saved keys, and gun 16's price label shows a dollar
            // amount instead of a gold or diamond price.
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun16");
            Assert.Equal("$ 11.99", store.price.text);
            // Before PayAsPaid, clicking Buy must neither grant the gun nor set isBuyFlashGun.
            game.Click("BuyBtn");
            Assert.False(Gun(16).isHave);
            Assert.False(DataManager.Instance.isBuyFlashGun);

            // PayAsPaid makes the next payment report success. Only then does Buy grant gun 16,
            // set isBuyFlashGun and write 1 to the SaveGunI16IsHave PlayerPrefs key.
            game.PayAsPaid();
            game.Click("BuyBtn");
            Assert.True(Gun(16).isHave);
            Assert.True(DataManager.Instance.isBuyFlashGun);
            Assert.Equal(1, PlayerPrefs.GetInt("SaveGunI16IsHave"));
        }
    }

    [Fact]
    public void UpgradingPaysTheLevelsCostAndIsKept()
    {
        using (var game = new Game().Start())
        {
            GunStorePagePanel store = OpenStore(game);
            // The costs of gun 0's first two upgrade steps are read from the config, and the store
            // shows the first one as the current upgrade price.
            int cost0 = ConfigData.Instance().gunConfigData[0][0].costCoin;
            int cost1 = ConfigData.Instance().gunConfigData[0][1].costCoin;
            Assert.Equal(cost0.ToString(), store.upPrice.text);
            // Gold is set one short of both steps together, so the first upgrade succeeds and
            // leaves cost1 - 1, which is just too little for the second. For example, with costs
            // 100 and 200 the balance is 299, then 199 after the first upgrade, and the second is
            // refused.
            DataManager.Instance.goldNum = cost0 + cost1 - 1;
            game.Click("UpgradeBtn");
            Assert.Equal(1, Gun(0).gunLevel);
            Assert.Equal(cost1 - 1, DataManager.Instance.goldNum);
            Assert.Equal("1", store.curGunLevel.text);
            Assert.Equal(cost1.ToString(), store.upPrice.text);
            // After the upgrade, the damage label shows the level-1 damage from the config table,
            // not the level-0 value.
            Assert.Equal(ConfigData.Instance().gunConfigData[0][1].damage.ToString(), store.curGunDemager.text);
            game.Click("UpgradeBtn");
            Assert.NotNull(Game.Open(EnumUIType.GoldLackPagePanel));
            Assert.Equal(1, Gun(0).gunLevel);
            // The refused second upgrade must not have moved the level, and after a restart the
            // saved level is still 1.
            game.Restart().Start();
            Assert.Equal(1, Gun(0).gunLevel);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void UpgradingStopsAtTheTopLevel()
    {
        using (var game = new Game().Start())
        {
            // The store's first gun item gives gunMaskLevel, which the test treats as the top
            // upgrade level. The save is then set straight to that level.
            int top = OpenStore(game).guns[0].gunMaskLevel;
            Gun(0).gunLevel = top;
            DataManager.Instance.goldNum = 1000000;
            // The store shows the level it finds when it opens.
            game.Key(KeyCode.Escape);
            // Escape leaves the store, and tapping gunsBtn reopens it so that it reads the raised
            // level.
            game.Tap("gunsBtn", 0.2f);
            // There is ample gold, so a refusal here can only come from the level cap. Level and
            // gold both stay unchanged, and upMessage stays hidden.
            game.Click("UpgradeBtn");
            Assert.Equal(top, Gun(0).gunLevel);
            Assert.Equal(1000000, DataManager.Instance.goldNum);
            Assert.False(game.Panel<GunStorePagePanel>().upMessage.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void EquippingWaitsForTheRoleLevelAndIsKept()
    {
        // Gun 2 is marked as owned through its PlayerPrefs key before Start, so the store loads it
        // as owned.
        using (var game = new Game().Save("SaveGunI2IsHave", 1).Start())
        {
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun2");
            // The limit is checked to be above 1, so a new player's role level is below it. That
            // is why the lock object and the "Lv." text must be shown.
            int limit = store.curGunItem.roleLevelLimit;
            Assert.True(limit > 1);
            Assert.True(store.lockobj.activeSelf);
            Assert.Equal("Lv." + limit, store.needLevel.text);

            // Use below the limit shows the tip and leaves the selected gun at 0.
            game.Click("UseBtn");
            Assert.True(store.tip.activeSelf);
            Assert.Equal(0, DataManager.Instance._savePlayers.selectGunIs);

            // Raising the saved role level to exactly the limit is enough. The equip then
            // succeeds, and UseBtn's image becomes the store's cantUse sprite.
            DataManager.Instance._savePlayers.level = limit;
            game.Click("UseBtn");
            Assert.Equal(2, DataManager.Instance._savePlayers.selectGunIs);
            Assert.Same(store.cantUse, game.Find("UseBtn").GetComponent<UnityEngine.UI.Image>().sprite);
            // After a restart the selection of gun 2 is still saved, and the second slot keeps -1
            // because equipping filled only the first.
            game.Restart().Start();
            Assert.Equal(2, DataManager.Instance._savePlayers.selectGunIs);
            Assert.Equal(-1, DataManager.Instance._savePlayers.selectGunIs2);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void VipChoosesTheSecondSlot()
    {
        // VIP status and ownership of gun 1 are both saved before Start.
        using (var game = new Game().Save("isBuyVip", 1).Save("SaveGunI1IsHave", 1).Start())
        {
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun1");
            // With VIP, Use opens the gunLan slot chooser instead of equipping at once. Choosing
            // gun2 puts gun 1 into the second slot, leaves the first slot at 0 and saves
            // SaveSelectGunIs2.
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
        using (var game = new Game().Start())
        {
            // The first clip entry is changed on the live object one short of complete, before the
            // store opens, so the grid is built from that count.
            DataManager.GunsChip clips = DataManager.Instance.mGunsClips[0];
            clips.curGunClip = clips.needGunClip - 1;
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun" + clips.gunId);
            Assert.Equal(clips.curGunClip + "/" + clips.needGunClip, store.clipsNumText.text);
            // With an incomplete count, the exchange shows gunClickTipText and does not grant the
            // gun.
            game.Click("DuiHaunBtn");
            Assert.True(store.gunClickTipText.activeSelf);
            Assert.False(Gun(clips.gunId).isHave);

            // After the count is completed, selecting Gun0 and then the clip gun again refreshes
            // the label, which now reads EXCHANGE instead of the count.
            clips.curGunClip = clips.needGunClip;
            game.Click("gunGird/Gun0");
            game.Click("gunGird/Gun" + clips.gunId);
            Assert.Equal("EXCHANGE", store.clipsNumText.text);
            // The exchange grants the gun and opens AwardPagePanel without spending gold; a new
            // player's balance stays 0.
            game.Click("DuiHaunBtn");
            Assert.True(Gun(clips.gunId).isHave);
            Assert.NotNull(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(0, DataManager.Instance.goldNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void DiscountGunCostsHalfInTheStore()
    {
        // Discount index 1 and a last-hour time of now are saved before Start, so entry 1 of
        // reconmendGun is the discounted gun.
        using (var game = new Game().Save("LastHoruTime", DateTime.Now).Save("disCountGunIndex", 1).Start())
        {
            DataManager.ReconmendGuns discounted = DataManager.Instance.reconmendGun[1];
            GunStorePagePanel store = OpenStore(game);
            game.Click("gunGird/Gun" + discounted.gunId);
            int full = Gun(discounted.gunId).payGold;
            Assert.Equal(full.ToString(), store.oldPrice.text);
            // The sale price is the integer half of the full price, so an odd price such as 1001
            // would show 500. The full price is shown separately in oldPrice.
            Assert.Equal((full / 2).ToString(), store.price.text);
            Assert.True(store.disCountImg.gameObject.activeSelf);

            // Exactly the halved price is enough to buy the gun and leaves 0 gold.
            DataManager.Instance.goldNum = full / 2;
            game.Click("BuyBtn");
            Assert.True(Gun(discounted.gunId).isHave);
            Assert.Equal(0, DataManager.Instance.goldNum);

            // Selecting a gun without the discount hides oldPrice and shows its full gold price.
            game.Click("gunGird/Gun1");
            Assert.False(store.oldPrice.gameObject.activeSelf);
            Assert.Equal(Gun(1).payGold.ToString(), store.price.text);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ExpRaisesTheRoleLevelWithItsRewardAndIsKept()
    {
        using (var game = new Game().Start())
        {
            // The ep value in roleConfigData[0][1] acts as the level-2 threshold. With 10 EXP over
            // it, after one second the level is 2 and the 10 carry over, with a tolerance of 1
            // decimal place.
            float ep = ConfigData.Instance().roleConfigData[0][1].ep;
            DataManager.Instance._savePlayers.curEp = ep + 10;
            game.Wait(1);
            Assert.Equal(2, DataManager.Instance._savePlayers.level);
            Assert.Equal(10, DataManager.Instance._savePlayers.curEp, 1);
            // The level-up opens UpdratePanel showing "Lv.2" and credits 100 gold, and goBtn stays
            // hidden at this level.
            Assert.NotNull(Game.Open(EnumUIType.UpdratePanel));
            UpgradePanel up = game.Panel<UpgradePanel>();
            Assert.Equal("Lv.2", up.Lv.text);
            Assert.Equal(100, DataManager.Instance.goldNum);
            Assert.False(up.goBtn.gameObject.activeSelf);
            game.Click("UpdratePanel(Clone)/backBtn");
            Assert.Null(Game.Open(EnumUIType.UpdratePanel));
            // After a restart, level and gold are kept and the level-up panel does not open again.
            game.Restart().Start();
            Assert.Equal(2, DataManager.Instance._savePlayers.level);
            Assert.Equal(100, DataManager.Instance.goldNum);
            Assert.Null(Game.Open(EnumUIType.UpdratePanel));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void RoleLevelStopsAtTheCapAndItsPanelLeadsToTheUnlockedGun()
    {
        // Level 14 is saved with 5000 EXP, and the game already reports level 15 right after
        // Start. Waiting half a second does not raise it further.
        using (var game = new Game().Save("PlayerLevel", 14).Save("CurEp", 5000f).Save("LastEp", 790f).Start())
        {
            Assert.Equal(15, DataManager.Instance._savePlayers.level);
            game.Wait(0.5f);
            Assert.Equal(15, DataManager.Instance._savePlayers.level);
            Assert.Equal("Lv.15", game.Panel<UpgradePanel>().Lv.text);

            // At level 15, goBtn leads to the store on gun 12. The store shows that gun's name
            // with its lock hidden.
            game.Tap("goBtn", 0.2f);
            GunStorePagePanel store = game.Panel<GunStorePagePanel>();
            Assert.Equal(12, store.curGunId);
            Assert.Equal(DataManager.Instance._savePlayers.haveGuns[12].gunName, store.curGunName.text);
            Assert.False(store.lockobj.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
