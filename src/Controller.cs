using UnityEngine;

/**
 * The game's flow: starts the levels, turns the pointer into taps, drags and releases, and ends
 * the levels.
 */
public sealed class Controller : Neuron
{
    private const string LEVEL_SAVE_ID = "level";
    private static bool over;
    private Vector3 lastPointer;

    public static float GetLevelFloat()
    {
        return Data.LoadInt(LEVEL_SAVE_ID, Parameters.START_LEVEL);
    }

    public static bool HasWon()
    {
        return Neuron.GetCurrentLevel().success;
    }

    /**
     * Ends the level being played as lost; does nothing once it is won or over.
     */
    public static void Loses()
    {
        if (!Neuron.IsPlaying())
            return;
        over = true;
        Neuron.LevelEnded(false);
    }

    private void Start()
    {
        StartLevel();
    }

    private void StartLevel()
    {
        over = false;
        SingletonMonoBehaviour<AgainText>.instance.Hide();
        Neuron.Refresh(new Level());
        Pivot.i.PlayStartAnimation(Tower.GetLimit(), 1);
        Invoke("StartPlaying", 1 / Parameters.START_GAME_ANIMATION_SPEED);
    }

    private void StartPlaying()
    {
        Neuron.ReadyToStart();
    }

    private void Update()
    {
        if (Neuron.IsPlaying() && Tower.GetProgression() >= 1)
        {
            Level level = Neuron.GetCurrentLevel();
            level.success = true;
            over = true;
            Data.SaveInt(LEVEL_SAVE_ID, (int) level + 1);
            Neuron.LevelEnded(true);
        }

        Vector3 pointer = Input.mousePosition;
        Vector2 position = new Vector2(pointer.x, pointer.y);
        if (Input.GetMouseButtonDown(0))
        {
            // While a level is over, a press starts the next one, or the same one after a loss.
            if (over)
                StartLevel();
            else
                Neuron.Tap(position);
        }
        else if (Input.GetMouseButton(0))
        {
            if (pointer.x != lastPointer.x || pointer.y != lastPointer.y)
                Neuron.Drag(position);
        }
        else if (Input.GetMouseButtonUp(0))
            Neuron.Release(position);
        lastPointer = pointer;
    }
}
