/*
 * Drives the level progress bar. Awake loads the saved best percentage and caches the UI pieces by
 * child index. OnRefresh labels the level numbers and places the best marker, and Update eases the
 * current bar toward Tower's progress each frame. OnLevelEnded saves a new best on a loss or
 * resets it to zero on a win. The colour from OnColorSelected is softened into a pastel and
 * applied in UpdateColors.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class Progression : Singleton<Progression>
{
    /// <summary>
    /// Save key for the best percentage; changing it loses the value stored under the previous key.
    /// </summary>
    private const string BEST_SAVE_ID = "ijuezhuihzfyertueyr";
    /// <summary>
    /// Best progress as a whole percentage, static so it is shared by every instance.
    /// </summary>
    private static int best;

    private Image endLevel;
    private Text endLevelText;
    private Text startLevelText;
    private Image progression;
    private Image bestProgression;
    private Color color;

    private RectTransform currentTickBox;
    private Image currentTickBoxImage;
    private Text currentTickBoxText;

    private RectTransform bestTickBox;
    private CanvasGroup bestTickBoxGroup;
    private Text bestTickBoxText;

    private readonly Image[] alwaysColoredImages = new Image[3];

    public override int GetPriority()
    {
        return -1;
    }

    protected override void Awake()
    {
        base.Awake();
        best                   = Data.LoadInt(BEST_SAVE_ID, 0);
        // These child indices fix the expected hierarchy, so reordering the children under this
        // object breaks the lookups. Child 3 is both an always-coloured image and the parent of
        // the start level text.
        alwaysColoredImages[0] = transform.GetChild(0).GetComponent<Image>();
        alwaysColoredImages[1] = transform.GetChild(1).GetComponent<Image>();
        alwaysColoredImages[2] = transform.GetChild(3).GetComponent<Image>();
        endLevel               = transform.GetChild(4).GetComponent<Image>();
        endLevelText           = endLevel.transform.GetChild(0).GetComponent<Text>();
        startLevelText         = transform.GetChild(3).GetChild(0).GetComponent<Text>();
        progression            = transform.GetChild(2).GetChild(2).GetComponent<Image>();
        bestProgression        = transform.GetChild(2).GetChild(0).GetComponent<Image>();
        currentTickBox         = transform.GetChild(2).GetChild(3).GetComponent<RectTransform>();
        currentTickBoxImage    = currentTickBox.GetComponent<Image>();
        currentTickBoxText     = currentTickBox.GetChild(0).GetComponent<Text>();
        bestTickBox            = transform.GetChild(2).GetChild(1).GetComponent<RectTransform>();
        bestTickBoxGroup       = bestTickBox.GetComponent<CanvasGroup>();
        bestTickBoxText        = bestTickBox.GetChild(1).GetComponent<Text>();
    }

    protected override void OnRefresh(Level level)
    {
        endLevelText.text       = ((int) level + 1).ToString();
        startLevelText.text     = ((int) level).ToString();
        bestTickBoxText.text    = string.Format("{0}%", best);
        // The best marker stays hidden while no best has been recorded.
        bestTickBoxGroup.alpha  = best != 0 ? 1 : 0;
        // For example, a best of 42 gives 0.42, which anchors the marker and fills the best bar at
        // 42 percent.
        float percentage        = best * 0.01f;
        bestTickBox.anchorMin   = new Vector2(percentage, 0);
        bestTickBox.anchorMax   = bestTickBox.anchorMin;
        bestProgression.fillAmount = percentage;
        // Re-enables Update, which OnLevelEnded turns off after a win.
        enabled                 = true;
    }

    protected override void OnLevelEnded(bool win)
    {
        if (!win)
        {
            var currentProgression = Tower.GetProgression();
            // For example, progress 0.537 floors to 53, so only fully reached percents count
            // toward the best.
            int percentage         = Mathf.FloorToInt(currentProgression * 100);
            SetProgression(currentProgression);
            if (percentage > best)
            {
                best = percentage;
                Data.SaveInt(BEST_SAVE_ID, best);
            }
            return;
        }
        // Stopping Update keeps the full bar set just below from being overwritten by the
        // per-frame easing.
        enabled = false; // For After Level Validation
        SetProgression(1);
        endLevel.color     = color;
        endLevelText.color = Color.white;
        // A win clears the best, so the next refresh hides the best marker.
        best               = 0;
        Data.SaveInt(BEST_SAVE_ID, best);
    }

    private void Update()
    {
        // Each frame closes 10 times deltaTime of the gap. At 60 fps that is about a sixth, so the
        // bar approaches the target smoothly; a deltaTime above 0.1 would overshoot it.
        SetProgression(progression.fillAmount + (Tower.GetProgression() - progression.fillAmount) * 10 * Time.deltaTime);
        UpdateColors();
    }

    private void SetProgression(float percentage)
    {
        progression.fillAmount     = percentage;
        currentTickBox.anchorMin   = new Vector2(percentage, 0);
        currentTickBox.anchorMax   = currentTickBox.anchorMin;
        currentTickBoxText.text    = string.Format("{0}%", Mathf.FloorToInt(percentage * 100));
    }
    protected override void OnColorSelected(Color color)
    {
        Color pastel = color;
        // Each channel is pulled a quarter of the way toward 0.5, so red 1.0 becomes 0.875 and 0.0
        // becomes 0.125.
        pastel.r     = 0.5f + (pastel.r - 0.5f) * 0.75f;
        pastel.g     = 0.5f + (pastel.g - 0.5f) * 0.75f;
        pastel.b     = 0.5f + (pastel.b - 0.5f) * 0.75f;
        this.color   = pastel;
    }

    private void UpdateColors()
    {
        // While playing a level whose success flag is set, the end badge is filled with the colour
        // and has white text; otherwise the two are swapped.
        if (Neuron.IsPlaying() && Neuron.GetCurrentLevel().success)
        {
            endLevel.color = color;
            endLevelText.color = Color.white;
        }
        else
        {
            endLevel.color = Color.white;
            endLevelText.color = color;
        }
        foreach (Image image in alwaysColoredImages)
            image.color = color;
        progression.color = color;
        currentTickBoxImage.color = color;
    }
}
