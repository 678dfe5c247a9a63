/*
 * Each test attaches one small script to a fresh object and steps a few frames. It then checks the
 * one effect that script has on position, rotation, texture offset, console lines or the object's
 * lifetime.
 */
using UnityEngine;
using Xunit;

// The small behaviours of the test scenes, each on a scene of its own.
public class SmallSceneTests : SceneTest
{
    [Fact]
    public void PressTimersRemoveTheirObjectOnceFramesTimesDeltaTimeReachRimit()
    {
        var click = new GameObject("TimerClick").AddComponent<TimerCrick>();
        var push = new GameObject("TimerPush").AddComponent<TimerPush>();
        // With a limit of 0.09, five frames give about 0.083 and both objects stay. The sixth
        // frame reaches 0.1 and both are removed.
        click.rimit = push.rimit = 0.09f;
        Wait(5 * FrameTime);
        Assert.True(click.gameObject && push.gameObject);
        Wait(FrameTime);
        Assert.False(click.gameObject || push.gameObject);
    }

    [Fact]
    public void DoubleClickTellsASingleClickADoubleClickAndADrag()
    {
        new GameObject().AddComponent<DoubleClick>();
        // The opening half second lets the script settle before the first tap.
        Wait(0.5f);
        Tap(10, 10);
        // A single click is reported between 0.2 s and 0.3 s after the tap. Two taps 0.2 s apart
        // give one Double and no further Single. A hold of 1.05 s gives Drag alone.
        Wait(0.2f);
        Assert.Equal(0, Lines("Single OK!!"));
        Wait(0.1f);
        Assert.Equal(1, Lines("Single OK!!"));

        Tap(10, 10);
        Wait(0.2f);
        Tap(10, 10);
        Wait(0.5f);
        Assert.Equal(1, Lines("Double OK!!"));
        Assert.Equal(1, Lines("Single OK!!"));

        Pointer(10, 10, true);
        Wait(1.05f);
        Pointer(10, 10, false);
        Wait(0.5f);
        Assert.Equal(1, Lines("Drag OK!!"));
        Assert.Equal(1, Lines("Single OK!!"));
    }

    [Fact]
    public void DarkSkyScrollsItsTextureWithTime()
    {
        var sky = new GameObject("sky");
        sky.AddComponent<Renderer>();
        sky.AddComponent<DarkSky>();
        Wait(2);
        // The offset is checked against the clock at the end, about 2 s after 120 steps.
        Assert.Equal(-0.001f * Time.time, sky.GetComponent<Renderer>().material.mainTextureOffset.y, 6);
        Assert.True(Time.time > 1.9f);
    }

    [Fact]
    public void TimeRiderSinksAndComesBackToMinusTenBelowMinusTwenty()
    {
        var rider = new GameObject("rider").AddComponent<Time_Rider>().transform;
        rider.position = new Vector3(0, -19.995f, 0);
        // The second step shows a sink of 0.01 per frame. In the first step that sink takes
        // -19.995 past -20, to -20.005, so the rider returns to -10.
        Wait(FrameTime);
        Assert.Equal(-10, rider.position.y, 4);
        Wait(FrameTime);
        Assert.Equal(-10.01f, rider.position.y, 4);
    }

    [Fact]
    public void MakiMoveGoesAlongItsOwnX()
    {
        var maki = new GameObject("maki").AddComponent<maki_move>().transform;
        // A yaw of 90 turns the local x axis to world -z, so ten frames at 0.01 each end at (0, 0,
        // -0.1).
        maki.eulerAngles = new Vector3(0, 90, 0);
        Wait(10 * FrameTime);
        Near(new Vector3(0, 0, -0.1f), maki.position);
    }

    [Fact]
    public void FollowTransformTakesThePositionAndTheFacingWhenAsked()
    {
        var target = new GameObject("target").transform;
        target.position = new Vector3(1, 2, 3);
        target.eulerAngles = new Vector3(0, 90, 0);
        var follower = new GameObject("follower").AddComponent<FollowTransform>();
        follower.targetTransform = target;
        // Only the position is copied at first, so forward stays +z. With faceForward set, the
        // target's yaw of 90 turns forward to +x.
        Wait(FrameTime);
        Near(target.position, follower.transform.position);
        Near(Vector3.forward, follower.transform.forward);

        follower.faceForward = true;
        Wait(FrameTime);
        Near(new Vector3(1, 0, 0), follower.transform.forward);
    }

    [Fact]
    public void BillboardFacesItsTargetAndWithYOnlyTurnsAboutYAlone()
    {
        var target = new GameObject("target");
        target.transform.position = new Vector3(3, 4, 3);
        var board = new GameObject("board").AddComponent<billboard>();
        board.Target = target;
        Wait(FrameTime);
        Near(new Vector3(3, 4, 3).normalized, board.transform.forward);

        // With x equal to z, the target lies 45 degrees round y. Y_Only drops the pitch toward
        // height 4 and keeps only that yaw.
        board.Y_Only = true;
        Wait(FrameTime);
        Near(new Vector3(0, 45, 0), board.transform.eulerAngles);
    }
}
