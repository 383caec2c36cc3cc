using System.Collections;
using System.IO;
using System.Reflection;
using Misc;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
    private static Transform Child(Transform parent, string name, Vector3 position)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.position = position;
        return t;
    }

    // The track builder's button writes MainWay/Branch_n routes; the items' homing table reads them back.
    [Fact]
    public void WaypointsWrittenByTheToolAreReadBackRouteByRoute()
    {
        Transform items = new GameObject("Items").transform;
        Transform main = Child(items, "MainWay", Vector3.zero);
        Transform branch1 = Child(items, "Branch_1", Vector3.zero);
        Transform branch2 = Child(items, "Branch_2", Vector3.zero);
        Child(main, "1", new Vector3(10.25f, 7f, 0f));
        Child(main, "0", new Vector3(0f, 3f, -4.5f));
        Child(branch1, "0", new Vector3(20f, 0f, 33.3f));
        Child(branch2, "0", new Vector3(-12.75f, 0f, 80f));
        Child(branch2, "1", new Vector3(-14f, 0f, 95.125f));
        GetWayPoint tool = new GameObject("Tools").AddComponent<GetWayPoint>();
        tool.m_WayPoints = items.gameObject;

        string file = Path.Combine(Application.dataPath, "Resources", "hello.txt");
        try
        {
            PlayerLoop.QueueClick("Create way points");
            PlayerLoop.RunFrames(1);
            WayPoint.Instance.Init("hello");

            // Heights come from the ground under each point (flat ground at 0) plus 0.5.
            Assert.Equal(new ArrayList { new Vector3(0f, 0.5f, -4.5f), new Vector3(10.25f, 0.5f, 0f) }, WayPoint.Instance.GetBranchWayPoints(0));
            Assert.Equal(new ArrayList { new Vector3(20f, 0.5f, 33.3f) }, WayPoint.Instance.GetBranchWayPoints(1));
            Assert.Equal(new ArrayList { new Vector3(-12.75f, 0.5f, 80f), new Vector3(-14f, 0.5f, 95.125f) }, WayPoint.Instance.GetBranchWayPoints(2));
            Assert.Null(WayPoint.Instance.GetBranchWayPoints(3));
            Assert.Equal(2, WayPoint.Instance.GetBranchNum(new Vector3(-13f, 0f, 90f)));
        }
        finally
        {
            WayPoint.Instance.Destroy();
            File.Delete(file);
        }
    }

    // The tool re-reads From and To every frame and counts X's crossings with its own counter.
    [Fact]
    public void CrossOverToolCountsLapsLiveAsXCrossesTheEdge()
    {
        ScenePlayer.Add("CO/from PointBehaviour");
        ScenePlayer.Add("CO/to PointBehaviour");
        ScenePlayer.Add("CO/x PointBehaviour");
        CrossOverEdgeTool tool = ScenePlayer.Add("CO/tool CrossOverEdgeTool From=CO/from To=CO/to X=CO/x").GetComponent<CrossOverEdgeTool>();
        tool.From.transform.position = new Vector3(0f, 0f, -8f);
        tool.To.transform.position = new Vector3(0f, 0f, 8f);
        FieldInfo counter = typeof(CrossOverEdgeTool).GetField("lapCounter", BindingFlags.NonPublic | BindingFlags.Instance);
        Transform x = tool.X.transform;

        // Left of the edge (x < 0), across to the right: one lap; around the end and across again: two.
        float[][] path = { new[] { -2f, 0f }, new[] { 2f, 0f }, new[] { 2f, 20f }, new[] { -2f, 20f }, new[] { -2f, 0f }, new[] { 2f, 0f } };
        foreach (float[] p in path)
        {
            x.position = new Vector3(p[0], 0f, p[1]);
            PlayerLoop.RunFrames(1);
        }
        Assert.Equal(2, ((LapCounter)counter.GetValue(tool)).LapCount);

        // Moving the edge past X puts X back on its left: a crossing backwards.
        tool.From.transform.position = new Vector3(5f, 0f, -8f);
        tool.To.transform.position = new Vector3(5f, 0f, 8f);
        PlayerLoop.RunFrames(1);
        Assert.Equal(1, ((LapCounter)counter.GetValue(tool)).LapCount);
    }
}
