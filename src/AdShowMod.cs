/*
 * Consume-path numbers passed to Payment.StartBuyItem for the analytics of a purchase. Shop marks a
 * purchase made in the gold and diamond shop; the other callers pass 12, 17 and 30 directly.
 */

public static class AdShowMod
{
    public const int Shop = 18;
}
