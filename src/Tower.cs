using System.Collections.Generic;
using UnityEngine;

/**
 * The tower of blocks, built again at each level. Only its top floors that still hold blocks are
 * playable; the lower ones unlock as those empty.
 */
public sealed class Tower : Neuron
{
    private static readonly List<Block> blocks = new List<Block>();
    private static int[] colors;
    private static int floors;
    private static int total;
    private static int lowestUnlocked;
    private static float floorHeight;

    /**
     * Below Shooter's, so the tower is built before a colour is sampled on the same refresh.
     */
    public override int GetPriority()
    {
        return -2;
    }

    protected override void OnRefresh(Level level)
    {
        foreach (Block block in blocks)
            block.Kill();
        blocks.Clear();
        colors      = (int) level == 1 ? Parameters.TUTORIAL_BLOCK_COLOR_IDS : PickColors();
        floors      = (int) Parameters.NB_OF_FLOORS.Sample();
        floorHeight = Parameters.FLOOR_HEIGHT.Sample();
        int perFloor = (int) Parameters.NB_OF_BLOCK_PER_FLOOR.Sample();
        // Floor 0 is the top one; each floor is turned by part of a block from the one above.
        for (int floor = 0; floor < floors; floor++)
        {
            for (int index = 0; index < perFloor; index++)
            {
                float angle = (index + floor * Parameters.NEXT_FLOOR_ROTATION_OFFSET) * 2 * Mathf.PI / perFloor;
                Block block = Block.Get();
                block.transform.SetParent(transform);
                block.transform.localPosition = new Vector3(Mathf.Sin(angle) * Parameters.TOWER_RADIUS, -floor * floorHeight, Mathf.Cos(angle) * Parameters.TOWER_RADIUS);
                block.Set(colors[Random.Range(0, colors.Length)], floor);
                blocks.Add(block);
            }
        }
        total = blocks.Count;
        Unlock();
    }

    /**
     * Between TOWER_COLOR_MIN_COUNT and TOWER_COLOR_MAX_COUNT distinct colour ids.
     */
    private static int[] PickColors()
    {
        List<int> ids = new List<int>(Parameters.BLOCK_COLOR_IDS);
        int[] picked = new int[Random.Range((int) Parameters.TOWER_COLOR_MIN_COUNT.Sample(), (int) Parameters.TOWER_COLOR_MAX_COUNT.Sample() + 1)];
        for (int index = 0; index < picked.Length; index++)
        {
            int at = Random.Range(0, ids.Count);
            picked[index] = ids[at];
            ids.RemoveAt(at);
        }
        return picked;
    }

    /**
     * Unlocks the top TOWER_FLOORS_PLAYABLE floors that still hold blocks.
     */
    private static void Unlock()
    {
        int playable = (int) Parameters.TOWER_FLOORS_PLAYABLE.Sample();
        lowestUnlocked = 0;
        for (int floor = 0; floor < floors && playable > 0; floor++)
        {
            if (blocks.Exists(block => block.GetFloor() == floor))
            {
                lowestUnlocked = floor;
                playable--;
            }
        }
        foreach (Block block in blocks)
        {
            if (block.IsLocked() && block.GetFloor() <= lowestUnlocked)
                block.SetLocked(false);
        }
    }

    public static List<Block> GetBlocks()
    {
        return blocks;
    }

    /**
     * Takes a cleared block off the tower, and changes the ball's colour where it no longer fits.
     */
    public static void Clear(Block block)
    {
        blocks.Remove(block);
        Unlock();
        int[] counts = CountColors();
        int left = 0;
        int last = 0;
        for (int color = 0; color < counts.Length; color++)
        {
            if (counts[color] > 0)
            {
                left++;
                last = color;
            }
        }
        if (left == 1)
            Shooter.i.ChangeColorIfNeeded(last);
        else if (left > 1 && counts[Shooter.i.GetColor()] == 0)
            Shooter.i.ForceChangeColor();
    }

    private static int[] CountColors()
    {
        int[] counts = new int[Parameters.BLOCK_COLOR_COUNT];
        foreach (Block block in blocks)
        {
            if (!block.IsLocked())
                counts[block.GetColor()]++;
        }
        return counts;
    }

    /**
     * The pivot height that brings the lowest unlocked floor to height 0.
     */
    public static float GetLimit()
    {
        return lowestUnlocked * floorHeight;
    }

    /**
     * Cleared blocks over the part of the tower to clear, at most 1.
     */
    public static float GetProgression()
    {
        if (total == 0)
            return 0;
        return Mathf.Clamp01((total - blocks.Count) / (total * Parameters.CLEAN_PERCENT_TO_PASS_LEVEL.Sample()));
    }

    /**
     * The level's colour at index notRandom where one is given, else the colour that most
     * unlocked blocks have where easiest, else a random colour of the unlocked blocks.
     */
    public static int SampleColor(int notRandom = -1, bool easiest = false)
    {
        if (notRandom >= 0)
            return colors[notRandom];
        int[] counts = CountColors();
        List<int> present = new List<int>();
        int most = colors[0];
        for (int color = 0; color < counts.Length; color++)
        {
            if (counts[color] == 0)
                continue;
            present.Add(color);
            if (counts[color] > counts[most])
                most = color;
        }
        return easiest ? most : present[Random.Range(0, present.Count)];
    }

    public static Color GetColor(int color)
    {
        return Parameters.NORMAL_BLOCK_COLORS[color];
    }
}
