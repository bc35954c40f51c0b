/*
 * Keeps every live script that derives from it in one static chain ordered by priority, and
 * broadcasts the game's events to each through overridable handlers. Scripts join in Awake and
 * leave in OnDestroy, so subclasses overriding those must call the base. The current level and the
 * playing flag are static and shared by all. Refresh sets the level, ReadyToStart begins play, and
 * LevelEnded stops it.
 */
using System;
using UnityEngine;

/**
 * Base of every script: receives the game's events, in the order of its priority.
 */
public abstract class Neuron : MonoBehaviour, IPriority
{
    private static readonly PriorityChain<Neuron> neurons = new PriorityChain<Neuron>();
    private static Level currentLevel;
    /// <summary>
    /// Controller.Loses and Controller's win check both depend on this flag, so a level can only
    /// end once ReadyToStart has set it.
    /// </summary>
    private static bool playing;

    protected virtual void Awake()
    {
        neurons.Add(this);
    }

    protected virtual void OnDestroy()
    {
        neurons.Remove(this);
    }

    public virtual int GetPriority()
    {
        return 0;
    }

    /// <summary>
    /// The handlers do nothing by default, so a subclass overrides only the events it needs.
    /// </summary>
    protected virtual void OnRefresh(Level level) { }
    protected virtual void OnReadyToStart() { }
    protected virtual void OnLevelEnded(bool won) { }
    protected virtual void OnDrag(Vector2 pointerPosition) { }
    protected virtual void OnTap(Vector2 pointerPosition) { }
    protected virtual void OnRelease(Vector2 pointerPosition) { }
    protected virtual void OnBallShot(Vector3 destination, Block target) { }
    protected virtual void OnColorSelected(Color color) { }
    protected virtual void OnPurchased(string productID) { }

    /**
     * Hands an event to every neuron, in priority order.
     */
    private static void Send(Action<Neuron> handle)
    {
        // The chain's order follows GetPriority, so Tower, at -2, hears each event before scripts
        // left at the default 0.
        foreach (Neuron neuron in neurons)
            handle(neuron);
    }

    public static Level GetCurrentLevel()
    {
        return currentLevel;
    }

    /**
     * True from ReadyToStart until LevelEnded.
     */
    public static bool IsPlaying()
    {
        return playing;
    }

    /**
     * Makes the level the current one and prepares every neuron for it.
     */
    public static void Refresh(Level level)
    {
        currentLevel = level;
        // Cleared before the handlers run, so nothing counts as playing until ReadyToStart.
        playing = false;
        Send(neuron => neuron.OnRefresh(level));
    }

    public static void ReadyToStart()
    {
        playing = true;
        Send(neuron => neuron.OnReadyToStart());
    }

    public static void LevelEnded(bool won)
    {
        // Cleared before the handlers run, so any handler that checks IsPlaying already sees the
        // level as over.
        playing = false;
        Send(neuron => neuron.OnLevelEnded(won));
    }

    public static void Drag(Vector2 pointerPosition)
    {
        Send(neuron => neuron.OnDrag(pointerPosition));
    }

    public static void Tap(Vector2 pointerPosition)
    {
        Send(neuron => neuron.OnTap(pointerPosition));
    }

    public static void Release(Vector2 pointerPosition)
    {
        Send(neuron => neuron.OnRelease(pointerPosition));
    }

    public static void BallShot(Vector3 destination, Block target)
    {
        Send(neuron => neuron.OnBallShot(destination, target));
    }

    public static void ColorSelected(Color color)
    {
        Send(neuron => neuron.OnColorSelected(color));
    }
}
