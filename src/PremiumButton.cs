/*
 * Offers a buy-premium button only to players without premium. It removes itself at Awake if
 * premium is already owned, calls Premium.Buy when clicked, and destroys itself once a purchase
 * leaves premium owned.
 */
using UnityEngine;

public sealed class PremiumButton : OnlineButton<PremiumButton>
{
    protected override void Awake()
    {
        if (Premium.IsPremium())
        {
            DestroyImmediate(gameObject);
            return;
        }
        base.Awake();
    }

    private void Start()
    {
        SetEnabled();
    }

    protected override void OnClick()
    {
        Premium.Buy();
    }

    protected override void OnPurchased(string productID)
    {
        if (Premium.IsPremium())
            Destroy(gameObject);
    }
}
