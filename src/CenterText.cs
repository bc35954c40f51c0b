/*
 * Shows a short message in the centre of the screen, clears it on every level refresh, and
 * restarts the letter animation each time a message is played.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/**
 * A message in the middle of the screen, its letters animated.
 */
public sealed class CenterText : Singleton<CenterText>
{
    private static readonly Dictionary<string, string> MESSAGES = new Dictionary<string, string>
    {
        { "neutral", "LAST BALL!" },
        { "positive2", "+{0} BALLS!" },
    };

    private Text text;

    protected override void Awake()
    {
        base.Awake();
        text = GetComponent<Text>();
    }

    protected override void OnRefresh(Level level)
    {
        text.text = string.Empty;
    }

    public void Play(int count, string kind)
    {
        // The kind must be a key of MESSAGES, or the lookup throws. Play(3, "positive2") shows "+3
        // BALLS!", while "neutral" ignores the count.
        text.text = string.Format(MESSAGES[kind], count);
        GetComponent<TextPropertyAnimator>().Play();
    }
}
