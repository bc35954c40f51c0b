using UnityEngine;

/**
 * One block of the tower. A ball of its colour clears it, and the chain goes on to the touching
 * unlocked blocks of that colour.
 */
public sealed class Block : Recyclable<Block>
{
    private MeshRenderer meshRenderer;
    private int color;
    private int floor;
    private bool locked;
    private bool cleared;

    protected override void Awake()
    {
        base.Awake();
        meshRenderer = GetComponent<MeshRenderer>();
    }

    protected override int GetCacheCount()
    {
        return (int) (Parameters.NB_OF_FLOORS.Sample() * Parameters.NB_OF_BLOCK_PER_FLOOR.Sample());
    }

    protected override void OnEnabled()
    {
        gameObject.SetActive(true);
    }

    /**
     * A pooled block takes no part in a chain that was under way.
     */
    protected override void OnDisabled()
    {
        CancelInvoke();
        gameObject.SetActive(false);
    }

    /**
     * A new block of the tower, locked until the tower unlocks its floor.
     */
    public void Set(int color, int floor)
    {
        this.color = color;
        this.floor = floor;
        cleared    = false;
        SetLocked(true);
    }

    public void SetLocked(bool locked)
    {
        this.locked = locked;
        meshRenderer.material.color = locked ? Utility.HexToColor(Parameters.BLOCK_LOCKED_COLOR) : Tower.GetColor(color);
    }

    public bool IsLocked()
    {
        return locked;
    }

    public int GetColor()
    {
        return color;
    }

    public int GetFloor()
    {
        return floor;
    }

    /**
     * A ball of another colour clears nothing.
     */
    public void Hit(int ballColor)
    {
        if (ballColor == color && !locked)
            Explode();
    }

    private void Explode()
    {
        if (cleared)
            return;
        cleared = true;
        // Touching: within one block's width on the ring, plus the level's margin.
        float reach = 2 * Mathf.PI * Parameters.TOWER_RADIUS / Parameters.NB_OF_BLOCK_PER_FLOOR.Sample() + Parameters.EXPLODE_RADIUS_EFFECT.Sample();
        foreach (Block other in Tower.GetBlocks())
        {
            if (other.color == color && !other.locked && !other.cleared && Vector3.Distance(other.transform.localPosition, transform.localPosition) <= reach)
                other.Invoke("Explode", Parameters.EXPLODE_CHAIN_DELAY);
        }
        Tower.Clear(this);
        Kill();
    }
}
