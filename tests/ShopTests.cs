// The shop, real-money purchases (billing stand-in answers unpaid unless a test says paid), the free
// daily item, limited sales, rewarded videos and the Facebook share, driven from the main menu.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its own game and ends by checking that Engine.ExceptionCount is 0, so a
/// purchase path that throws fails the test even when its visible result looks right.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Shorthand for the DataManager instance, read through the getter on every use instead of
    /// being cached, so each assertion sees whatever DataManager.Instance is at that moment.
    /// </summary>
    static DataManager D { get { return DataManager.Instance; } }

    /// <summary>
    /// Looks up the saved entry for one gun id; First throws if the save has no entry with that id,
    /// so a missing gun fails the test instead of reading as false.
    /// </summary>
    static bool HasGun(int gunId) { return D._savePlayers.haveGuns.First(g => g.gunId == gunId).isHave; }

    /// <summary>From the main menu: the shop with the first-purchase offer closed.</summary>
    static void OpenShop(Game game)
    {
        // The gold button opens the shop with the first-purchase offer in front; the exit click
        // closes only that offer and leaves the shop page open.
        game.Click("goldBtn");
        game.Click("ExitBtn");
    }

    /// <summary>Closes the award page and checks it went back to `back`.</summary>
    static void Done(Game game, EnumUIType back = EnumUIType.GoldAndDiamondShopPanel)
    {
        // After the award page closes, the last entry on the panel stack must be the panel it was
        // opened from, which is the shop by default.
        game.Done();
        Assert.Equal(back, D.uiPanels.Last());
    }

    [Fact]
    public void GoldButtonOpensTheGoldPageBehindTheFirstPurchaseOffer()
    {
        using (var game = new Game().Start())
        {
            game.Click("goldBtn");
            // goldAndDiamond 1 selects the gold page, and the next test shows 2 for the diamond
            // page.
            Assert.Equal(1, D.goldAndDiamond);
            GoldAndDiamondShopPanel shop = game.Panel<GoldAndDiamondShopPanel>();
            Assert.True(shop.goldPage.activeSelf && !shop.diamondPage.activeSelf);
            // The main menu is closed while the shop is open, and it comes back only once both
            // panels are left.
            Assert.Null(Game.Open(EnumUIType.PanelMain));
            // The offer in front is the 0.99 diamond pack, and its price label shows the matching
            // "$ 0.99".
            Assert.Equal(PayType.Diamond0_99, D.myPayType);
            Assert.Equal("$ 0.99", game.Panel<GunsBagPanel>().payPrice.text);
            // The back key closes one panel per press: first the offer, then the shop.
            game.Key(KeyCode.Escape);
            Assert.Null(Game.Open(EnumUIType.GunsBag));
            game.Key(KeyCode.Escape);
            Assert.Null(Game.Open(EnumUIType.GoldAndDiamondShopPanel));
            Assert.NotNull(Game.Open(EnumUIType.PanelMain));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void DiamondButtonOpensTheDiamondPageWhoseBalanceBarStaysInTheShop()
    {
        using (var game = new Game().Start())
        {
            game.Click("DiamondBtn");
            Assert.Equal(2, D.goldAndDiamond);
            GoldAndDiamondShopPanel shop = game.Panel<GoldAndDiamondShopPanel>();
            Assert.True(shop.diamondPage.activeSelf && !shop.goldPage.activeSelf);
            game.Click("ExitBtn");
            // Pressing the shop's own top-bar gold button while the shop is open switches the page
            // in place. Assert.Single shows that no second shop entry is pushed, and no offer
            // panel opens the way it does from the main menu.
            game.Click("GoldAndDiamondShopPanel(Clone)/Top/goldBtn");
            Assert.Single(D.uiPanels, EnumUIType.GoldAndDiamondShopPanel);
            Assert.Null(Game.Open(EnumUIType.GunsBag));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void UnpaidPurchasesGrantNothingAndShopStaysUsable()
    {
        using (var game = new Game().Start())
        {
            game.Click("goldBtn");
            // With payment not answered as paid, buying the first-purchase offer leaves its panel
            // open.
            game.Click("buyBtn");
            Assert.NotNull(Game.Open(EnumUIType.GunsBag));
            game.Click("ExitBtn");
            // Every buy button on the gold page, and then on the diamond page, is pressed once
            // without payment.
            foreach (string item in new[] { "gold20000", "gold65000", "gold150000", "gunsbag/item", "moneyBag/item" })
                game.Click(item + "/btnBuy");
            game.Click("diamondBtn");
            foreach (string item in new[] { "diamond165", "diamond715", "diamond1500", "VipObj/item", "flashGunBag/item", "manicGunBag/item", "mouthCrad/item" })
                game.Click(item + "/btnBuy");
            // None of these presses opens an award page, changes a balance or sets any bought
            // flag.
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(0, D.goldNum);
            Assert.Equal(0, D.diamondNum);
            Assert.False(D.isBuy_0_99_Diamond || D.isBuyVip || D.isBuyGunsBag || D.isBuyFlashGun || D.isBuyManicGun || D.isBuyMouthCard);
            // gunsBagId is used here as indexes into haveGuns, not as the gun ids that HasGun
            // takes.
            Assert.False(HasGun(16) || HasGun(17) || D.gunsBagId.Any(i => D._savePlayers.haveGuns[i].isHave));
            // The VIP item stays on offer, because the paid diamond test shows it is hidden only
            // once bought.
            Assert.True(game.Panel<GoldAndDiamondShopPanel>().VipObj.activeSelf);
            // No purchase is left marked as in progress after the failed payments.
            Assert.False(D.isPaying);
            game.Key(KeyCode.Escape);
            Assert.NotNull(Game.Open(EnumUIType.PanelMain));
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void PaidGoldPagePacksGrantTheirGoods()
    {
        using (var game = new Game().Start())
        {
            // From this call on, payments in this game answer paid.
            game.PayAsPaid();
            game.Click("goldBtn");
            game.Click("buyBtn");
            // The first-purchase offer sets its flag and grants 100 diamonds.
            Assert.True(D.isBuy_0_99_Diamond);
            Assert.Equal(100, D.diamondNum);
            Done(game);
            game.Click("gold20000/btnBuy");
            // The award page shows the grant with a plus sign, and the gold added matches it.
            Assert.Equal("+20000", game.Panel<AwardPagePanel>().awardText.text);
            Assert.Equal(20000, D.goldNum);
            Done(game);
            game.Click("gunsbag/item/btnBuy");
            Assert.True(D.isBuyGunsBag);
            Assert.True(D.gunsBagId.All(i => D._savePlayers.haveGuns[i].isHave));
            // The guns bag unlocks every gun listed in gunsBagId and adds 3000 diamonds: 100 from
            // the offer + 3000 = 3100.
            Assert.Equal(3100, D.diamondNum);
            Done(game);
            // Once bought, the guns bag entry is hidden from the gold page.
            Assert.False(game.Panel<GoldAndDiamondShopPanel>().gunsbag.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void PaidDiamondPagePacksGrantTheirGoods()
    {
        using (var game = new Game().Start())
        {
            game.PayAsPaid();
            OpenShop(game);
            game.Click("diamondBtn");
            game.Click("VipObj/item/btnBuy");
            Assert.True(D.isBuyVip);
            Done(game);
            // The VIP item hides itself once bought.
            Assert.False(game.Panel<GoldAndDiamondShopPanel>().VipObj.activeSelf);
            game.Click("manicGunBag/item/btnBuy");
            // The manicGunBag purchase unlocks gun id 17.
            Assert.True(HasGun(17));
            Assert.True(D.isBuyManicGun);
            Done(game);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void GunsBagPanelOffersPackByPayType()
    {
        using (var game = new Game().Chooser())
        {
            // From the level chooser, the VIP button opens the same offer panel with the VIP price
            // of $ 17.99.
            game.Click("VipBtn");
            Assert.Equal("$ 17.99", game.Panel<GunsBagPanel>().payPrice.text);
            // Unpaid, the panel stays open and VIP is not granted; ExitBtn then closes it.
            game.Click("buyBtn");
            Assert.NotNull(Game.Open(EnumUIType.GunsBag));
            Assert.False(D.isBuyVip);
            game.Click("ExitBtn");
            Assert.Null(Game.Open(EnumUIType.GunsBag));
            game.Click("mouthCardBtn");
            Assert.Equal("$ 4.99", game.Panel<GunsBagPanel>().payPrice.text);
            // Turning on paid answers in the middle of the test applies to the next buy.
            game.PayAsPaid();
            game.Click("buyBtn");
            // The mouthCard purchase closes the offer panel, sets its flag and grants 100
            // diamonds.
            Assert.Null(Game.Open(EnumUIType.GunsBag));
            Assert.True(D.isBuyMouthCard);
            Assert.Equal(100, D.diamondNum);
            // The award page returns to the chooser, where the mouthCard button is hidden once
            // bought.
            Done(game, EnumUIType.ChoiceLevelPanel);
            Assert.False(game.Panel<ChoiceLevelPanel>().mouthCardBtn.gameObject.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void GoldLackPageOffersDiamondsWhenExpBagCannotBePaid()
    {
        using (var game = new Game().Start())
        {
            OpenShop(game);
            game.Click("diamondBtn");
            // With 0 diamonds the exp bag cannot be paid for, so the lack page opens. It offers
            // diamonds, with the diamond icon shown and the gold icon hidden, at $ 11.99.
            game.Click("expBagBtn");
            GoldLackPagePanel lack = game.Panel<GoldLackPagePanel>();
            Assert.NotNull(lack);
            Assert.True(lack.diamondImg.activeSelf);
            Assert.False(lack.goldImg.activeSelf);
            Assert.Equal("$ 11.99", lack.price.text);
            // Unpaid, the lack page stays open and the balance stays 0. Once paid, the page closes
            // and 1500 diamonds arrive.
            game.Click("buyBtn");
            Assert.NotNull(Game.Open(EnumUIType.GoldLackPagePanel));
            Assert.Equal(0, D.diamondNum);
            game.PayAsPaid();
            game.Click("buyBtn");
            Assert.Null(Game.Open(EnumUIType.GoldLackPagePanel));
            Assert.Equal(1500, D.diamondNum);
            Done(game);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    /// <summary>The limited sales opened from the level chooser.</summary>
    static GoldAndDiamondShopPanel LimitSale(Game game)
    {
        // The limited-sale button sits on the level chooser, so the chooser is opened first; the
        // game passed in here has not been started.
        game.Chooser();
        game.Click("limitSaleBtn");
        return game.Panel<GoldAndDiamondShopPanel>();
    }

    [Fact]
    public void LimitedSalesRollOnFirstOpenAndCountDownFiveHours()
    {
        using (var game = new Game())
        {
            // The first open rolls which super sale (1 to 3) and which limited item (1 or 2) to
            // show.
            GoldAndDiamondShopPanel shop = LimitSale(game);
            Assert.True(shop.LimitSalePanel.activeSelf);
            Assert.InRange(D.SuperSaleNum, 1, 3);
            Assert.InRange(D.LimitSaleNum, 1, 2);
            // Only the bag matching SuperSaleNum is active: 1 shows gunsBag, 2 shows goldDiaBag
            // and 3 shows diamondBag.
            Assert.Equal(new[] { D.SuperSaleNum == 1, D.SuperSaleNum == 2, D.SuperSaleNum == 3 },
                new[] { shop.gunsBag.activeSelf, shop.goldDiaBag.activeSelf, shop.diamondBag.activeSelf });
            // The countdown runs five hours from the open, and a fraction of a second later it
            // already reads 04:59:xx.
            Assert.StartsWith("04:59:", shop.cutTime.text);
            // The open time is saved as DateTime ticks in a string, and it must fall within the
            // last minute.
            Assert.InRange(long.Parse(PlayerPrefs.GetString("lastOpenSuperSaleTime")), DateTime.Now.AddMinutes(-1).Ticks, DateTime.Now.Ticks);
            // Without payment, neither sale button buys anything.
            game.Click("buySuperSale");
            game.Click("buyLimitItem");
            Assert.False(D.isBuySuperSale || D.isBuyLimitSale);
            Assert.Equal(0, D.diamondNum + D.goldNum);
            // exitLimitSale hides only the sale panel; the shop panel object is kept, so its
            // fields can still be read.
            game.Click("exitLimitSale");
            Assert.False(shop.LimitSalePanel.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void LimitedSalesKeepTheirRollWithinTheDayAndTheSuperSaleIsPaidOnce()
    {
        // The saved values stand for a roll made an hour ago, with super sale 3 and limited sale
        // 2.
        using (var game = new Game().Save("lastOpenSuperSaleTime", DateTime.Now.AddHours(-1)).Save("SuperSaleNum", 3).Save("LimitSaleNum", 2))
        {
            GoldAndDiamondShopPanel shop = LimitSale(game);
            // The saved roll is kept, not rolled again: 3 shows diamondBag and 2 shows goldLimit.
            Assert.True(shop.diamondBag.activeSelf && shop.goldLimit.activeSelf);
            // One hour gone out of five leaves just under 04:00:00, which reads as 03:59:xx.
            Assert.StartsWith("03:59:", shop.cutTime.text);
            game.PayAsPaid();
            game.Click("buySuperSale");
            // Super sale bag 3 grants 1500 diamonds.
            Assert.Equal(1500, D.diamondNum);
            Done(game);
            Assert.True(D.isBuySuperSale);
            // After the purchase, the super sale's buy button hides and the cannot-buy marker
            // shows, while the limited item stays buyable.
            Assert.False(shop.buySuperSale.gameObject.activeSelf);
            Assert.True(shop.SuperPriceCantBuy.activeSelf && shop.buyLimitItem.gameObject.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void SuperSaleIsOverAfterFiveHours()
    {
        // Six hours since the open is past the five-hour window but within a day, so there is no
        // new roll: the countdown reads Time Out and the buy button is gone.
        using (var game = new Game().Save("lastOpenSuperSaleTime", DateTime.Now.AddHours(-6)))
        {
            GoldAndDiamondShopPanel shop = LimitSale(game);
            Assert.Equal("Time Out", shop.cutTime.text);
            Assert.False(shop.buySuperSale.gameObject.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void LimitedSalesRollAgainADayLater()
    {
        // 25 hours is more than a day, so the sale rolls again, the countdown restarts at five
        // hours and the saved bought flag is cleared.
        using (var game = new Game().Save("lastOpenSuperSaleTime", DateTime.Now.AddHours(-25)).Save("isBuySuperSale", 1))
        {
            Assert.StartsWith("04:59:", LimitSale(game).cutTime.text);
            Assert.False(D.isBuySuperSale);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void FreeDailyItemGrantsGoldOncePerDay()
    {
        using (var game = new Game().Start())
        {
            // On a fresh save, the top bar's red point marks the free item as unclaimed.
            Assert.True(game.Panel<TopPanel>().redPoint.activeSelf);
            OpenShop(game);
            game.Click("freegiftBtn");
            // The free item grants 1800 gold.
            game.Click("freeDiamond/btnBuy");
            Assert.Equal("+1800", game.Panel<AwardPagePanel>().awardText.text);
            Assert.Equal(1800, D.goldNum);
            Done(game);
            // A second press on the same day grants nothing and opens no award page.
            game.Click("freeDiamond/btnBuy");
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(1800, D.goldNum);
            // The free item's countdown restarts at 24 hours, which reads as 23:59:xx.
            Assert.StartsWith("23:59:", game.Panel<GoldAndDiamondShopPanel>().freeText.text);
            game.Key(KeyCode.Escape);
            // After leaving the shop, the red point is gone.
            Assert.False(game.Panel<TopPanel>().redPoint.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void FreeDailyItemReturnsADayLater()
    {
        // A last claim made 25 hours ago makes the free item claimable again.
        using (var game = new Game().Save("lastGetFreeGiftTime", DateTime.Now.AddHours(-25)).Start())
        {
            OpenShop(game);
            game.Click("freegiftBtn");
            game.Click("freeDiamond/btnBuy");
            Assert.Equal(1800, D.goldNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void UnderframeVideoGrantsDiamonds()
    {
        using (var game = new Game().Start())
        {
            // The main menu's video button grants 10 diamonds, and closing the award page returns
            // to the main menu.
            game.Click("videoBtn");
            Assert.Equal("+10", game.Panel<AwardPagePanel>().awardText.text);
            Assert.Equal(10, D.diamondNum);
            Done(game, EnumUIType.PanelMain);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ShopVideosGrantFiveTimesADayEach()
    {
        using (var game = new Game().Start())
        {
            OpenShop(game);
            game.Click("freegiftBtn");
            // Each video button is pressed six times. Only presses that opened an award page are
            // closed, because a refused press leaves nothing to close. Five paid presses give 5 ×
            // 10 = 50 diamonds, and 2500 gold means 500 gold per paid press.
            for (int i = 0; i < 6; i++)
            {
                game.Click("videoDiamondBtn");
                if (Game.Open(EnumUIType.AwardPagePanel) != null) Done(game);
                game.Click("videoGoldBtn");
                if (Game.Open(EnumUIType.AwardPagePanel) != null) Done(game);
            }
            Assert.Equal(50, D.diamondNum);
            Assert.Equal(2500, D.goldNum);
            WatchVideoGetGift gift = game.Panel<WatchVideoGetGift>();
            // Both buttons end up covered by their shadow once the day's limit is reached.
            Assert.True(gift.shadow1.activeSelf && gift.shadow2.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void ShopVideoLimitHoldsAcrossARestartUntilADayPasses()
    {
        // A saved count of 5, with both last times set to now, means the diamond video limit is
        // already used up at start.
        using (var game = new Game().Save("WatchVideoAwardDiamond", 5).Save("DiamondShadow", 1)
            .Save("DiamondTime", DateTime.Now).Save("GoldTime", DateTime.Now).Start())
        {
            OpenShop(game);
            game.Click("freegiftBtn");
            WatchVideoGetGift gift = game.Panel<WatchVideoGetGift>();
            Assert.True(gift.shadow1.activeSelf);
            game.Click("videoDiamondBtn");
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(0, D.diamondNum);
            // A day after the last press, with the shop still open.
            game.Save("DiamondTime", DateTime.Now.AddHours(-25));
            // One frame is enough for the open panel to notice the older time and drop the shadow,
            // without reopening the panel.
            game.Wait(Game.Frame);
            Assert.False(gift.shadow1.activeSelf);
            game.Click("videoDiamondBtn");
            // The press grants 10 diamonds again.
            Assert.Equal(10, D.diamondNum);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void VideoAwardPageInLevelChooserGrantsTenDiamonds()
    {
        using (var game = new Game().Chooser())
        {
            // The page shows 2 s after the chooser opens, at a 35% chance: the chooser is opened again until it does.
            game.Wait(2);
            // The loop allows up to 40 reopenings. At 35% each, the chance of never seeing the
            // page is 0.65^40, about 3 in 100 million. The 2.5 s tap covers the 2 s delay.
            for (int i = 0; i < 40 && game.TryFind("videoPage/watchBtn") == null; i++)
            {
                game.Key(KeyCode.Escape);
                game.Tap("playBtn", 2.5f);
            }
            ChoiceLevelPanel choice = game.Panel<ChoiceLevelPanel>();
            // Watching also raises the task counter by one.
            int watched = TaskManager.instence.curWatchVideoNum;
            game.Click("videoPage/watchBtn");
            Assert.Equal(10, D.diamondNum);
            Assert.Equal(watched + 1, TaskManager.instence.curWatchVideoNum);
            Done(game, EnumUIType.ChoiceLevelPanel);
            // closeBtn hides the video page.
            game.Click("videoPage/closeBtn");
            Assert.False(choice.videoPage.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }

    [Fact]
    public void FacebookShareAnswersNotSharedAndGrantsNothing()
    {
        using (var game = new Game().Chooser())
        {
            // The share answers not shared: no award page, no diamonds, shareFacebook stays 0, and
            // the button stays for another try.
            game.Click("faceBookBtn");
            Assert.Null(Game.Open(EnumUIType.AwardPagePanel));
            Assert.Equal(0, D.diamondNum);
            Assert.Equal(0, D.shareFacebook);
            Assert.True(game.Panel<ChoiceLevelPanel>().faceBookBtn.gameObject.activeSelf);
            Assert.Equal(0, Engine.ExceptionCount);
        }
    }
}
