using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because of the assembly attribute above, since the first test rewrites
/// the shared PlayerPrefs store.
/// </summary>
public class TuningAndContainerTests
{
    /// <summary>
    /// Minimal IPriority whose priority is fixed at construction, so chain ordering can be checked
    /// by reference.
    /// </summary>
    private sealed class Item : IPriority
    {
        public readonly int priority;
        public Item(int priority) { this.priority = priority; }
        public int GetPriority() { return priority; }
    }

    [Fact]
    public void SamplersFollowTheSavedLevelAndTheColourTablesComeFromTheHexLists()
    {
        // Points PlayerPrefs at a fresh temporary file and wipes it, so no saved level exists and
        // the defaults give 10 floors and 10 balls.
        PlayerPrefs.path = System.IO.Path.GetTempFileName();
        PlayerPrefs.DeleteAll();
        Assert.Equal(10, Parameters.NB_OF_FLOORS.Sample());
        Assert.Equal(10, new Level().ballsLeft);
        // With level 3 saved, the same samplers yield 15 floors and 8 playable floors.
        PlayerPrefs.SetInt("level", 3);
        Assert.Equal(3, (int) new Level());
        Assert.Equal(15, Parameters.NB_OF_FLOORS.Sample());
        Assert.Equal(8, Parameters.TOWER_FLOORS_PLAYABLE.Sample());
        PlayerPrefs.SetInt("level", 40);
        Assert.Equal(24, new Level().ballsLeft);
        // Input 1.5 lies halfway between 1 and 2, giving 15, halfway between 10 and 20; input 0,
        // below 1, gives 10 rather than 0.
        Assert.Equal(15, new Sampler(() => 1.5f, 1, 10, 2, 20).Sample());
        Assert.Equal(10, new Sampler(() => 0, 1, 10, 2, 20).Sample());

        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, Parameters.BLOCK_COLOR_IDS);
        // Expected colours are built by dividing each hex channel byte by 255.
        Assert.Equal(new Color(0xF0 / 255f, 0x5A / 255f, 0x5A / 255f), Parameters.NORMAL_BLOCK_COLORS[0]);
        Assert.Equal(new Color(0xA6 / 255f, 0xA6 / 255f, 0x4B / 255f), Parameters.COLORBLIND_BLOCK_COLORS[5]);
    }

    [Fact]
    public void PriorityChainKeepsTiesInOrderAndRemovesEveryOccurrence()
    {
        var chain = new PriorityChain<Item>();
        Item one = new Item(1), twoA = new Item(2), twoB = new Item(2), five = new Item(5), zero = new Item(0);
        foreach (var item in new[] { five, twoA, one, twoB, zero, twoA })
            chain.Add(item);
        // Items come out in ascending priority, ties keep insertion order, and the duplicate twoA
        // is kept twice.
        Assert.Equal(new[] { zero, one, twoA, twoB, twoA, five }, chain.ToArray());
        // A single Remove drops both copies of twoA.
        chain.Remove(twoA);
        chain.Remove(zero);
        Assert.Equal(new[] { one, twoB, five }, chain.ToArray());
    }

    [Fact]
    public void PoolIsFirstInFirstOutAndRefusesWhenEmpty()
    {
        var pool = new Pool<int>();
        pool.Add(1);
        pool.Add(2);
        // Peek leaves the oldest item in place; Pop then returns it.
        Assert.Equal(1, pool.Peek());
        Assert.Equal(1, pool.Pop());
        pool.Add(3);
        Assert.Equal(new[] { 2, 3 }, pool.ToArray());
        pool.Clear();
        Assert.True(pool.IsEmpty());
        // Pop on an empty pool throws instead of returning a default.
        Assert.Throws<InvalidOperationException>(() => pool.Pop());
        pool.Add(4);
        Assert.Equal(new[] { 4 }, pool.ToArray());
    }

    [Fact]
    public void SequenceListsOnlyWhatWasAddedSinceItsClear()
    {
        var sequence = new Sequence<string>();
        sequence.Add("a");
        sequence.Add("b");
        sequence.Add("c");
        sequence.Clear();
        Assert.Empty(sequence);
        sequence.Add("d");
        Assert.Equal(new[] { "d" }, sequence.ToArray());
        Assert.Equal(1, sequence.GetLength());
    }

    [Fact]
    public void RateBoxLeavesTheIOSReviewOffUntilSet()
    {
        var settings = new PaperPlaneTools.RateBoxSettings();
        // UseIOSReview starts false on a new settings object.
        Assert.False(settings.UseIOSReview);
        settings.UseIOSReview = true;
        Assert.True(settings.UseIOSReview);
    }
}
