using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * Advances every playing Value once a frame.
 */
public sealed class Animatronic : Neuron
{
    private static readonly List<Value> playing = new List<Value>();

    /**
     * A value that runs between 0 and 1 at a speed per second, handing its eased value to a
     * callback each frame.
     */
    public sealed class Value
    {
        public enum LerpType
        {
            EaseInOut,
            MagicalSinus
        }

        private readonly float speed;
        private readonly LerpType type;
        private readonly Action<float> callback;
        private float time;
        private float direction;

        public Value(float speed, LerpType type, Action<float> callback)
        {
            this.speed = speed;
            this.type = type;
            this.callback = callback;
        }

        public void PlayForward()
        {
            Play(0, 1);
        }

        public void PlayBackward()
        {
            Play(1, -1);
        }

        private void Play(float from, float direction)
        {
            time = from;
            this.direction = direction;
            if (!playing.Contains(this))
                playing.Add(this);
        }

        /**
         * Returns false once the value has reached its end.
         */
        public bool Advance(float deltaTime)
        {
            time = Mathf.Clamp01(time + direction * speed * deltaTime);
            callback(Ease(time));
            return direction > 0 ? time < 1 : time > 0;
        }

        private float Ease(float x)
        {
            if (type == LerpType.EaseInOut)
                return x * x * (3 - 2 * x);
            // Overshoots before it settles, as ScaleModifier scales letters.
            return x <= 0 ? 0 : x >= 1 ? 1 : 1 - Mathf.Sin(x * 10) * (0.1f / x);
        }
    }

    private void Update()
    {
        foreach (Value value in playing.ToArray())
        {
            if (!value.Advance(Time.deltaTime))
                playing.Remove(value);
        }
    }
}
