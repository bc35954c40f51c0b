/*
 * Moves a pooled ball in a straight line from its start to its block over TIME_TO_REACH_TOWER
 * seconds, then reports the hit and returns itself to the pool.
 */
using UnityEngine;

/**
 * A shot ball, flying to its block.
 */
public sealed class Ball : Recyclable<Ball>
{
    private MeshRenderer meshRenderer;
    private Vector3 from;
    private Vector3 to;
    private Block target;
    private int color;
    private float progress;

    protected override void Awake()
    {
        base.Awake();
        meshRenderer = GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// The pool holds the level's starting ball count.
    /// </summary>
    protected override int GetCacheCount()
    {
        return (int) Parameters.START_BALL_COUNT.Sample();
    }

    protected override void OnEnabled()
    {
        gameObject.SetActive(true);
    }

    protected override void OnDisabled()
    {
        gameObject.SetActive(false);
    }

    public void Shoot(float size, int color, Vector3 from, Vector3 to, Block target)
    {
        this.color  = color;
        this.from   = from;
        this.to     = to;
        this.target = target;
        // Shoot resets progress, so a reused ball always starts its flight again from `from`.
        progress    = 0;
        transform.localScale = new Vector3(size, size, size);
        transform.position = from;
        meshRenderer.material.color = Tower.GetColor(color);
    }

    private void Update()
    {
        // With TIME_TO_REACH_TOWER at 0.5 and 60 frames a second, each frame adds 1/30, so the
        // ball arrives in 30 frames.
        progress += Time.deltaTime / Parameters.TIME_TO_REACH_TOWER;
        // Vector3.Lerp clamps past 1, so the final frame lands exactly on `to`.
        transform.position = Vector3.Lerp(from, to, progress);
        if (progress < 1)
            return;
        // The block itself decides whether the ball's colour clears it. Kill follows so the ball
        // leaves play.
        target.Hit(color);
        Kill();
    }
}
