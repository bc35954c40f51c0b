/*
 * Animates text by scaling each vertex around a center along X, Y or both, using a springy curve
 * of the animation rate.
 */
using UnityEngine;

/**
 * Scales every letter using a damped 1 - sin(10 x) * 0.1 / x formula.
 */
public class ScaleModifier : TextPropertyAnimator
{
    public enum Axis
    {
        X,
        Y,
        XY
    } 

    [SerializeField] private Axis axis;

    private static float MagicalSinus(float x)
    {
        // Clamped to 0 before the start and 1 after the end. In between, the sine term decays by
        // 1/x; for example, x 0.5 gives 1 - sin(5) * 0.2, about 1.19, an overshoot.
        return x <= 0 ? 0 : x >= 1 ? 1 : 1 - Mathf.Sin(x * 10) * (0.1f / x);
    }

    public override void GetPropertyValue(float rate, Vector3 center, ref UIVertex uiVertex)
    {
        float scale = MagicalSinus(rate);
        // Any axis but X scales Y and any axis but Y scales X, so XY scales both.
        if (axis != Axis.X)
            uiVertex.position.y = (uiVertex.position.y - center.y) * scale + center.y;
        if (axis != Axis.Y)
            uiVertex.position.x = (uiVertex.position.x - center.x) * scale + center.x;
    }
}
