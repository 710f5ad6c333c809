/*
 * Xunit tests of a full bot turn, of the bot difficulty rolls for throw power and angle, of the
 * swinging brush pair and of a thrown stone's curl, sweep and stop. Scene tests call Example.Build
 * and step time with Engine.Frame for a bounded number of frames, while the difficulty tests seed
 * UnityEngine.Random so a roll can be replayed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one global scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TurnTests
{
    [Fact]
    public void BotThrowsSweepsAndHandsTheTurnOn()
    {
        Example.Build();
        var first = Example.Bots[0];
        var second = Example.Bots[1];
        // Runs at most 3600 frames and stops as soon as bot 1 holds a stone, which marks the
        // hand-over of the turn.
        for (int frame = 0; frame < 3600 && second.stones.Count == 0; frame++)
        {
            Engine.Frame(Example.FrameTime);
        }

        var turnZone = PointsManager.Instance.turnZonePoint.position;
        var rest = Assert.Single(first.stones).transform.position;
        // Bot 0 has thrown exactly one stone, and it came to rest more than 5 units past the turn
        // zone on z.
        Assert.True(rest.z > turnZone.z + 5, "stone at " + rest);
        Engine.Frame(Example.FrameTime);
        // One more frame leaves the stone where it was, so it had already stopped.
        Assert.Equal(rest, first.stones[0].transform.position);
        Assert.Equal(1, first.turnsEnded);
        // Bot 0's arrow is the first one built.
        Assert.Equal(new Vector3(9999, 9999, 9999), Object.FindObjectOfType<Arrow>().transform.position);
        // No brushes remain once the turn has ended.
        Assert.Null(Object.FindObjectOfType<Brushes>());
        // The next player's stone waits at the turn zone point.
        Assert.Equal(turnZone, Assert.Single(second.stones).transform.position);

        // After the last player the turn wraps around to player 0.
        for (int frame = 0; frame < 3600 && first.stones.Count == 1; frame++)
        {
            Engine.Frame(Example.FrameTime);
        }
        // The loop ends when bot 0 gets its second stone, after bot 1's turn.
        Assert.Equal(2, first.stones.Count);
    }

    [Fact]
    public void PowerBandsIncludeTheirUpperEdge()
    {
        var difficult = Example.Difficult(0, 0, 0, 0, 0);
        UnityEngine.Random.InitState(1);
        int roll = UnityEngine.Random.Range(0, 100);
        // Reseeding with 1 before each call replays the same roll, assuming GetThrowPower draws
        // first with Range(0, 100). A low chance equal to the roll still gives low power; with low
        // one below the roll and middle 1, the roll lands on the middle band's top edge; with
        // middle 0 it falls through to high.
        var cases = new[] { (roll, 0, difficult.lowPower), (roll - 1, 1, difficult.middlePower), (roll - 1, 0, difficult.highPower) };
        foreach (var (low, middle, power) in cases)
        {
            difficult.lowPowerThrowChance = low;
            difficult.middlePowerThrowChance = middle;
            UnityEngine.Random.InitState(1);
            Assert.Equal(power, difficult.GetThrowPower());
        }
    }

    [Fact]
    public void ThrowAngleIsMirroredOnHalfTheThrows()
    {
        var signs = new HashSet<float>();
        // The two bounds are passed in both orders, and either way the magnitude must stay within
        // 5 to 10.
        foreach (var difficult in new[] { Example.Difficult(5, 10, 0, 0, 0), Example.Difficult(10, 5, 0, 0, 0) })
        {
            for (int i = 0; i < 200; i++)
            {
                float angle = difficult.GetThrowAngle();
                Assert.InRange(System.Math.Abs(angle), 5f, 10f);
                signs.Add(System.Math.Sign(angle));
            }
        }
        // Over 400 throws both signs must appear; zero cannot occur because the magnitude is at
        // least 5.
        Assert.Equal(2, signs.Count);
    }

    [Fact]
    public void BrushesSwingTurnsAtItsLimits()
    {
        Example.Build();
        var brushes = Object.Instantiate(ItemManager.Instance.GetBrush(0), Vector3.zero, Quaternion.identity).GetComponent<Brushes>();
        var brush1 = brushes.transform.GetChild(0);
        var brush2 = brushes.transform.GetChild(1);
        float start = brush1.localPosition.x, min = start, max = start;
        brushes.Brush(1f);
        for (int frame = 0; frame < 120; frame++)
        {
            Engine.Frame(Example.FrameTime);
            min = System.Math.Min(min, brush1.localPosition.x);
            max = System.Math.Max(max, brush1.localPosition.x);
            // The two brushes must stay exactly 1 apart on x, to three decimal places, throughout
            // the swing.
            Assert.Equal(1f, brush2.localPosition.x - brush1.localPosition.x, 3);
        }
        // One frame's step at 60 fps is 0.225, the most that a limit can be passed by.
        Assert.InRange(min, start - 1.23f, start - 1f);
        Assert.InRange(max, start + 1f, start + 1.23f);

        brushes.Brush(0f);
        float stopped = brush1.localPosition.x;
        Engine.Frame(Example.FrameTime);
        // Brushing at 0 stops the swing on the very next frame.
        Assert.Equal(stopped, brush1.localPosition.x);
    }

    [Fact]
    public void StoneCurlsToItsHandSideAndStopsOnceEvenWhenSwept()
    {
        Example.Build();
        var rests = new Vector3[3];
        for (int i = 0; i < rests.Length; i++)
        {
            var stone = Object.Instantiate(ItemManager.Instance.GetStone(0), Vector3.zero, Quaternion.identity).GetComponent<Stone>();
            int stops = 0;
            // Hands run 0, 1, 0, so stones 0 and 2 share a hand and only the sweep differs between
            // them.
            stone.Initialize(null, i % 2);
            stone.Throw(Vector3.forward * 5);
            stone.AddOnStopListener(() => stops++);
            for (int frame = 0; frame < 1800; frame++)
            {
                // The third stone, of hand 0, is swept all the way.
                stone.BrushStone(Vector3.forward, i == 2 ? 1f : 0f);
                Engine.Frame(Example.FrameTime);
            }
            // The stop listener, added after the throw, must fire exactly once, even while the
            // third stone is being swept.
            Assert.Equal(1, stops);
            rests[i] = stone.transform.position;
        }
        // Hand 0 curls towards negative x and hand 1 towards positive x.
        Assert.True(rests[0].x < 0 && rests[1].x > 0, rests[0] + " " + rests[1]);
        // Sweeping must carry the stone more than 1 unit further on z than the unswept stone of
        // the same hand.
        Assert.True(rests[2].z > rests[0].z + 1, rests[0] + " " + rests[2]);
    }
}
