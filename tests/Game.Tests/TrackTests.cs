using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FrameWork;
using Misc;
using RaceTrack;
using RaceTrack.SteeringBehavior;
using UnityEngine;
using Xunit;

public class TrackTests : GameTest
{
    // The data track as the race reads it (Resources, Config/track/RaceWorld), into a world of its own:
    // a loop of 52 nodes round two straights at y 0 and 100 and two half circles of radius 50.
    private static RacingLine ReadDataTrack()
    {
        TSingleton<CarManager>.Instance.DestroyCar();
        RaceWorld world = (RaceWorld)Activator.CreateInstance(typeof(RaceWorld), true);
        Assert.True(new RaceWorldTextAssetReader(world, "Config/track/RaceWorld").Read());
        return world.RacingLine;
    }

    [Fact]
    public void TheDataTrackIsReadIntoAClosedRacingLineWithItsGoalAndFinishLine()
    {
        RacingLine line = ReadDataTrack();
        Assert.Equal(52, line.NodeCount);
        Assert.Equal(52, line.EdgeCount);
        Assert.Equal(1, line.EndIndex);
        Assert.Equal(new Vector2(59.75f, 0.96f), line.Node(6).Pos);
        Assert.Equal(new[] { 1 }, line.NextNodeIndices(0).ToArray());
        Assert.Equal(new[] { 0 }, line.NextNodeIndices(51).ToArray());
        Assert.Equal(new Vector2(0f, -12f), line.CrossOverEdge.FromPos);
        Assert.Equal(new Vector2(0f, 12f), line.CrossOverEdge.ToPos);
        // Distances are counted back from the goal (node 1): node 0 is 10 short of it, node 2 a lap less 10.
        Assert.Equal(10f, line.Node(0).DistanceFromGoal, 3);
        Assert.InRange(line.LapLength, 510f, 515f);
        Assert.Equal(line.LapLength - 10f, line.Node(2).DistanceFromGoal, 3);
        Assert.Equal(8f, line.Node(30).LeftWidth);
    }

    [Fact]
    public void AMalformedTrackFileIsRefused()
    {
        string[] bad =
        {
            "42",                                                   // an entry must start with a name
            "race_nodes: main",                                     // the part's name must be quoted
            "node_count: 1\nrace_nodes: \"main\"\n( index: 0 x: 0", // a node must be closed
            "race_edges:\n0 1",                                     // an edge needs its arrow
            "time1: 10 20",                                         // one time for each of the 3 levels
            "cross_over: (0 -12) (0 12)",                           // the finish line needs its arrow
            "cross_over: (0 -12) -> (0)",                           // and two points of two numbers
            (Resources.Load("Config/track/RaceWorld") as TextAsset).text.Replace("end_index", "# end_index"), // no stray character
        };
        foreach (string text in bad)
        {
            string path = Path.Combine(DataPath, "bad.txt");
            File.WriteAllText(path, text);
            RaceWorld world = (RaceWorld)Activator.CreateInstance(typeof(RaceWorld), true);
            Assert.False(new RaceWorldFileReader(world, path).Read(), text);
        }
        Assert.False(new RaceWorldFileReader(RaceWorld.Instance, Path.Combine(DataPath, "none.txt")).Read());
        Assert.False(new RaceWorldTextAssetReader(RaceWorld.Instance, "Config/track/None").Read());
    }

    // The way back between two nodes is an edge of its own; an edge given twice is kept once.
    [Fact]
    public void AnEdgeBackIsKeptAndARepeatedEdgeOnce()
    {
        string path = Path.Combine(DataPath, "edges.txt");
        File.WriteAllText(path, (Resources.Load("Config/track/RaceWorld") as TextAsset).text.Replace("\n1 -> 2\n", "\n1 -> 2\n2 -> 1\n1 -> 2\n"));
        RaceWorld world = (RaceWorld)Activator.CreateInstance(typeof(RaceWorld), true);
        Assert.True(new RaceWorldFileReader(world, path).Read());
        Assert.Equal(new[] { 2 }, world.RacingLine.NextNodeIndices(1).ToArray());
        Assert.Equal(new[] { 1, 3 }, world.RacingLine.NextNodeIndices(2).ToArray());
    }

    [Fact]
    public void CrossingTheFinishLineCountsLapsAndProgressAndWrongWayFollowTheLine()
    {
        RacingLine line = ReadDataTrack();
        int lap = 0;
        CrossOverEdge.AreaIndex area = CrossOverEdge.AreaIndex.None;
        line.CrossOverEdge.UpdateLapCountAndAreaIndex(new Vector2(-5f, 0f), ref lap, ref area);
        line.CrossOverEdge.UpdateLapCountAndAreaIndex(new Vector2(5f, 0f), ref lap, ref area);
        Assert.Equal(1, lap);
        Assert.Equal(CrossOverEdge.AreaIndex.Right, area);
        line.CrossOverEdge.UpdateLapCountAndAreaIndex(new Vector2(-5f, 0f), ref lap, ref area);
        Assert.Equal(0, lap);
        // Passing round the end of the line counts nothing.
        line.CrossOverEdge.UpdateLapCountAndAreaIndex(new Vector2(-5f, 20f), ref lap, ref area);
        line.CrossOverEdge.UpdateLapCountAndAreaIndex(new Vector2(5f, 20f), ref lap, ref area);
        Assert.Equal(0, lap);

        // Progress grows with the distance driven along the line, and a lap more adds a lap length.
        float inLap;
        float near = line.GetDistanceFromBeginning(new Vector2(13f, 0f), 1, CrossOverEdge.AreaIndex.Right, out inLap);
        float far = line.GetDistanceFromBeginning(new Vector2(45f, 0f), 1, CrossOverEdge.AreaIndex.Right, out inLap);
        Assert.Equal(32f, far - near, 3);
        Assert.Equal(line.LapLength + far, line.GetDistanceFromBeginning(new Vector2(45f, 0f), 2, CrossOverEdge.AreaIndex.Right, out inLap), 2);

        Assert.False(line.IsGoingReversely(new Vector2(25f, 0f), new Vector2(1f, 0f)));
        Assert.True(line.IsGoingReversely(new Vector2(25f, 0f), new Vector2(-1f, 0f)));
        Assert.True(line.IsGoingReversely(new Vector2(0f, 100f), new Vector2(1f, 0.2f)));
        Assert.False(line.IsGoingReversely(new Vector2(0f, 160f), new Vector2(-1f, 0f)));
    }

    [Fact]
    public void TheFunMakerConfigIsReadWithItsSpeedTreatmentMatrix()
    {
        FunMakerConfig config = new FunMakerConfig();
        Assert.True(new FunMakerConfigTextAssetReader(config, "Config/FunMakerConfig").Read());
        Assert.Equal(1f, config.RefreshTimeLength);
        Assert.Equal(0.25f, config.CheckPointRatio);
        Assert.Equal(100f, config.FinalRushDistance);
        Assert.Equal(5f, config.FinalRushSpeedDelta);
        Assert.Equal(new FunMakerConfig.Interval(-50f, 80f), config.VisibleInterval);
        Assert.Equal(new float[] { 20f, -2f, 60f, -4f, -6f }, new[] { config.SlowDownThreshold1, config.SlowDownSpeedDelta1, config.SlowDownThreshold2, config.SlowDownSpeedDelta2, config.SlowDownSpeedDelta3 });
        Assert.Equal(new float[] { -20f, 2f, -60f, 4f, 6f }, new[] { config.SpeedUpThreshold1, config.SpeedUpSpeedDelta1, config.SpeedUpThreshold2, config.SpeedUpSpeedDelta2, config.SpeedUpSpeedDelta3 });
        Assert.Equal(new FunMakerConfig.Interval(24f, 34f), config.VisibleSpeedIntervals[2]);
        Assert.Equal(new FunMakerConfig.Interval(22f, 42f), config.InvisibleSpeedIntervals[1]);
        Assert.Equal(6, config.speedTreatmentMatrix.Count);
        Assert.All(config.speedTreatmentMatrix, row => Assert.Equal(6, row.Count));
        Assert.Equal(FunMakerConfig.SpeedTreatment.Normal, config.GetSpeedTreatment(3, 3));
        Assert.Equal(FunMakerConfig.SpeedTreatment.Down, config.GetSpeedTreatment(1, 6));
        Assert.Equal(FunMakerConfig.SpeedTreatment.Up, config.GetSpeedTreatment(6, 1));
    }
}
