/*
 * A restore-purchases button that disables and destroys itself at Awake without running the base
 * Awake; its click handler only logs.
 */
using UnityEngine;

public sealed class RestorePurchasesButton : OnlineButton<RestorePurchasesButton>
{
    protected override void Awake()
    {
        enabled = false;
        DestroyImmediate(gameObject);
    }

    protected override void OnClick()
    {
        Debug.Log("ATTEMPTING TO RESTORE PURCHASES");
    }
}
