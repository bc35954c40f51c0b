/*
 * Answers whether premium is owned, loading that state lazily on the first IsPremium call, and
 * offers static entry points to buy premium or a deal and to read their prices, which here only
 * log or return empty strings.
 */
using UnityEngine;

public sealed class Premium : Essential<Premium>
{
    private static bool isPremium;
    private static bool loaded;

    public override int GetPriority()
    {
        return -1000;
    }

    private static void Load()
    {
        loaded    = true;
    }

    public static bool IsPremium()
    {
        if (!loaded)
            Load();
        return isPremium;
    }

    protected override void OnPurchased(string productID)
    {

    }

    public static void Buy()
    {
        Debug.Log("ATTEMPTING TO BUY PREMIUM");
    }

    public static void BuyDeal()
    {
        Debug.Log("ATTEMPTING TO BUY PREMIUM DEAL");
    }

    public static string GetPrice()
    {
        return string.Empty;
    }

    public static string GetPriceDeal()
    {
        return string.Empty;
    }
}
