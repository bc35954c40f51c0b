/*
 * Counts down from a given number of seconds, showing the whole seconds left rounded up, and calls
 * its callback once when time runs out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/**
 * A countdown shown in whole seconds.
 */
public sealed class Chrono : Singleton<Chrono>
{
    private Text text;
    private float remaining;
    private Action onEnded;

    protected override void Awake()
    {
        base.Awake();
        text = GetComponent<Text>();
    }

    public static void Run(float seconds, Action onEnded)
    {
        // Replaces any countdown already running, along with its callback.
        i.remaining = seconds;
        i.onEnded = onEnded;
    }

    public static void Stop()
    {
        i.onEnded = null;
        i.text.text = string.Empty;
    }

    private void Update()
    {
        if (onEnded == null)
            return;
        remaining -= Time.deltaTime;
        if (remaining > 0)
        {
            // Rounding up means 2.3 seconds left shows "3".
            text.text = Mathf.CeilToInt(remaining).ToString();
            return;
        }
        // The callback is held and Stop runs first, so the callback may call Run to start a new
        // countdown without it being cleared.
        Action ended = onEnded;
        Stop();
        ended();
    }
}
