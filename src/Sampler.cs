using System;

/**
 * A value that depends on the level: level/value pairs, linear between them and held flat past
 * the first and the last.
 */
public sealed class Sampler
{
    private readonly Func<float> level;
    private readonly float[] points;

    public Sampler(Func<float> level, params float[] points)
    {
        this.level = level;
        this.points = points;
    }

    /**
     * The value at the level that the function reports.
     */
    public float Sample()
    {
        float x = level();
        if (x <= points[0])
            return points[1];
        for (int i = 2; i < points.Length; i += 2)
        {
            if (x <= points[i])
                return points[i - 1] + (points[i + 1] - points[i - 1]) * (x - points[i - 2]) / (points[i] - points[i - 2]);
        }
        return points[points.Length - 1];
    }
}
