using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/** Each test plays a freshly built scene, as the example builds it, from the example's commands. */
public class JobTests
{
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Host.Clear();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tests-playerprefs.txt");
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(3);
        MarReceive.GetInstance().videoReady = true;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.SetOut(output);
    }

    private static string Run(string command) { return Example.Run(command); }

    private static void Start(int level = 1)
    {
        if (level > 1)
            PlayerPrefs.SetInt("level", level);
        Example.Build();
        Run("wait 5");
    }

    /** Presses and releases on the first block, scanning the screen, that the test wants. */
    private static string ShootAt(Func<Block, bool> wanted)
    {
        for (int y = 300; y < 1600; y += 10)
            for (int x = 340; x < 740; x += 10)
            {
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(x, y, 0)), out hit, 1000) && wanted(hit.transform.GetComponent<Block>()))
                {
                    Run("down " + x + " " + y);
                    return Run("up");
                }
            }
        throw new InvalidOperationException("no such block is shown");
    }

    private static bool Matching(Block block) { return !block.IsLocked() && block.GetColor() == Shooter.i.GetColor(); }

    private static float Scale(string name) { return GameObject.Find(name).transform.localScale.x; }

    [Fact]
    public void StartingALevelBuildsTheTowerAndRaisesAndSpinsThePivotBeforePlay()
    {
        Example.Build();
        Assert.Contains("level 1>2 | balls 10 | progress 0% | best hidden", Run("wait 1.5"));
        Assert.False(Neuron.IsPlaying());
        Assert.InRange(Pivot.i.transform.position.y, 0.1f, 1.6f);
        Assert.NotEqual(0, Pivot.i.transform.eulerAngles.y);
        Assert.Equal(150, Tower.GetBlocks().Count);
        Assert.EndsWith("angle 0.0 | height 1.62", Run("wait 3"));
        Assert.True(Neuron.IsPlaying());
        Assert.Equal(0.1f, Scale("ShooterBall"), 3);
    }

    [Fact]
    public void DraggingTurnsTheTowerAndShootsNothing()
    {
        Start();
        Run("down 540 900");
        Run("move 600 900");
        Run("move 708 900");
        Run("up");
        Assert.Contains("balls 10 |", Run("wait 1"));
        Assert.Equal(45, Pivot.i.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void AShotClearsItsColourInAChainAndOnlyOnUnlockedBlocks()
    {
        Start(2);
        int color = Shooter.i.GetColor();
        Block[] before = Tower.GetBlocks().ToArray(), locked = before.Where(b => b.IsLocked()).ToArray();
        Assert.Contains("balls 14 |", ShootAt(Matching));
        Assert.Contains("[sound] shoot", output.ToString());
        Run("wait 1");
        Block[] cleared = before.Except(Tower.GetBlocks()).ToArray();
        Assert.True(cleared.Length > 1);
        Assert.All(cleared, b => Assert.Equal(color, b.GetColor()));
        Assert.Empty(cleared.Intersect(locked));

        int blocks = Tower.GetBlocks().Count;
        ShootAt(b => !b.IsLocked() && b.GetColor() != Shooter.i.GetColor());
        Run("wait 1");
        Assert.Equal(blocks, Tower.GetBlocks().Count);
        Assert.Contains("balls 13 |", Run("down 540 1900"));
        Assert.Contains("balls 13 |", ShootAt(b => b.IsLocked()));
    }

    [Fact]
    public void ProgressFollowsTheTowerInThePastelBallColourAndLowerFloorsUnlock()
    {
        Start(2);
        ShootAt(Matching);
        string status = Run("wait 1");
        Assert.Contains("progress " + Mathf.FloorToInt(Tower.GetProgression() * 100) + "%", status);
        Color ball = Tower.GetColor(Shooter.i.GetColor()), bar = GameObject.Find("CurrentFill").GetComponent<Image>().color;
        Assert.Equal(0.5f + (ball.r - 0.5f) * 0.75f, bar.r, 3);

        Assert.All(Tower.GetBlocks().Where(b => b.GetFloor() == 8), b => Assert.True(b.IsLocked()));
        foreach (Block block in Tower.GetBlocks().Where(b => b.GetFloor() == 0).ToArray())
            Tower.Clear(block);
        Assert.DoesNotContain(Tower.GetBlocks(), b => b.GetFloor() == 8 && b.IsLocked());
        Assert.Contains(Tower.GetBlocks(), b => b.GetFloor() == 9 && b.IsLocked());
        Assert.EndsWith("height 1.44", Run("wait 2"));
    }

    [Fact]
    public void ClearingEnoughWinsTheLevelAndAPressStartsTheNext()
    {
        Start();
        Run("send Shooter UASetBallsLeft 30");
        while (!Controller.HasWon())
        {
            ShootAt(Matching);
            Run("wait 0.6");
        }
        Controller.Loses();
        Assert.Contains("progress 100% |", Run("wait 1"));
        Assert.Equal(0, PlayerPrefs.GetInt("ijuezhuihzfyertueyr", -1));
        Assert.Equal(2, PlayerPrefs.GetInt("level", 0));
        float angle = Pivot.i.transform.eulerAngles.y;
        Run("wait 1");
        Assert.Equal(angle - 10, Pivot.i.transform.eulerAngles.y, 1);
        Run("down 540 900");
        Assert.Contains("level 2>3 | balls 15 |", Run("wait 4"));
    }

    [Fact]
    public void RunningOutOfBallsCountsDownThenLosesAndKeepsTheBest()
    {
        Start();
        Run("send Shooter UASetBallsLeft 1");
        Assert.Contains("balls hidden | progress 0% | best hidden | center \"\" | countdown \"3\" | try again hidden | revive shown", ShootAt(Matching));
        Assert.Contains("countdown \"\" | try again shown | revive hidden", Run("wait 3"));
        Assert.False(Neuron.IsPlaying());
        int best = PlayerPrefs.GetInt("ijuezhuihzfyertueyr", 0);
        Assert.True(best > 0);
        Assert.Contains("level 1>2 | balls 10 | progress 0% | best " + best + "% | center \"\" | countdown \"\" | try again hidden", Run("down 540 900") + Run("up") + Run("wait 4"));

        Host.Clear();
        Example.Build();
        Assert.Contains("best " + best + "%", Run("wait 4"));
    }

    [Fact]
    public void ReviveGivesThreeBallsWithAVideoAndLosesWithout()
    {
        Start();
        Run("send Shooter UASetBallsLeft 1");
        ShootAt(Matching);
        Assert.Contains("balls 3 |", Run("click ReviveBtn"));
        Assert.Contains("center \"+3 BALLS!\" | countdown \"\" | try again hidden | revive hidden", Run("wait 3.5"));
        Assert.True(Neuron.IsPlaying());

        Run("send Shooter UASetBallsLeft 1");
        ShootAt(Matching);
        MarReceive.GetInstance().videoReady = false;
        Run("click ReviveBtn");
        Assert.False(Neuron.IsPlaying());
        Assert.Contains("try again hidden", Run("wait 4"));
    }

    [Fact]
    public void TheLastBallMessageScalesItsLettersInOneAfterAnother()
    {
        Start();
        Run("send Shooter UASetBallsLeft 2");
        Assert.Contains("balls 1 | progress 0% | best hidden | center \"LAST BALL!\"", ShootAt(Matching));
        var vertices = GameObject.Find("CenterText").GetComponent<Text>().vertices;
        Assert.True(vertices[1].position.x - vertices[0].position.x > vertices[37].position.x - vertices[36].position.x);
        Run("wait 1");
        vertices = GameObject.Find("CenterText").GetComponent<Text>().vertices;
        Assert.Equal(10, vertices[37].position.x - vertices[36].position.x, 3);
    }

    [Fact]
    public void TheDragDemoSwaysUntilStopped()
    {
        Start();
        Assert.Contains("angle 20.0", Run("send Pivot DemonstrateDrag"));
        Assert.Contains("angle 340.0", Run("wait 2"));
        Run("send Pivot StopDemonstrateDrag");
        Assert.Contains("angle 340.0", Run("wait 2"));
    }

    [Fact]
    public void ThePremiumButtonAsksToBuyOnlineAndTheRestoreButtonIsGone()
    {
        Start();
        Run("click PremiumButton");
        Assert.Contains("ATTEMPTING TO BUY PREMIUM", output.ToString());
        Assert.False(Premium.IsPremium());
        Assert.StartsWith("cannot click RestorePurchasesButton", Run("click RestorePurchasesButton"));

        Host.Clear();
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        Assert.Equal("PremiumButton is not a button that can be clicked", Run("click PremiumButton"));
    }

    [Fact]
    public void UASettingsShowAtOnce()
    {
        Start();
        Assert.Contains("balls 5 |", Run("send Shooter UASetBallsLeft 5"));
        Run("send Shooter UASetBallSize 0.3");
        Assert.Equal(0.3f, Scale("ShooterBall"), 3);
    }

    [Fact]
    public void RecyclablesComeFromThePoolBeforeANewOneAndArePooledOnce()
    {
        Start();
        Ball ball = Ball.Get();
        ball.Kill();
        ball.Kill();
        Assert.Same(ball, Ball.Get());
        Ball other = Ball.Get();
        Assert.NotSame(ball, other);
        ball.Kill();
        other.Kill();
    }

    [Fact]
    public void SampledColoursTakeTheIndexOrTheEasiestAndChangeWhenTheBallsIsGone()
    {
        Start();
        Assert.Equal(4, Tower.SampleColor(1));
        var counts = Tower.GetBlocks().GroupBy(b => b.GetColor()).OrderByDescending(g => g.Count()).ToArray();
        Assert.Equal(counts[0].Key, Tower.SampleColor(-1, true));

        int color = Shooter.i.GetColor();
        foreach (Block block in Tower.GetBlocks().Where(b => !b.IsLocked() && b.GetColor() == color).ToArray())
            Tower.Clear(block);
        Assert.NotEqual(color, Shooter.i.GetColor());
    }

    [Fact]
    public void ChronoStopCancelsTheCountdown()
    {
        Start();
        bool ended = false;
        Chrono.Run(1, () => ended = true);
        Run("wait 0.5");
        Chrono.Stop();
        Assert.Contains("countdown \"\"", Run("wait 1"));
        Assert.False(ended);
    }
}
