/*
 * Forms the base of the test classes. Its constructor resets the Host scene and sends console
 * output into a buffer, and Dispose puts the console back. The helpers advance Host frames, set
 * the pointer before a step, spawn prefabs by name and compare vectors within 0.001.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene at time zero and reads what the scripts write.
public abstract class SceneTest : System.IDisposable
{
    protected const float FrameTime = 1 / 60f;
    readonly TextWriter console = System.Console.Out;
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Host.SceneBuilder = null;
        Host.Reset();
        System.Console.SetOut(output);
    }

    public void Dispose() => System.Console.SetOut(console);

    protected string Output => output.ToString();
    protected int Lines(string text) => Regex.Matches(Output, Regex.Escape(text)).Count;

    // The player's game scene with the named controller on its camera.
    protected static dynamic Game(string controller)
    {
        Player.Start(controller);
        return Camera.main.gameObject.GetComponent(Host.FindType(controller));
    }

    protected static void Wait(float seconds, float frameTime = FrameTime)
    {
        // Rounds to whole frames: Wait(1.1f) at 1/60 runs 66 steps, and a time under half a frame
        // runs none.
        for (var n = (int)System.Math.Round(seconds / frameTime); n > 0; n--) Host.Step(frameTime);
    }

    protected static void Pointer(float x, float y, bool held)
    {
        Input.SetPointer(x, y);
        Input.SetButton(held);
        Host.Step(FrameTime);
    }

    protected static void Tap(float x, float y)
    {
        Pointer(x, y, true);
        Pointer(x, y, false);
    }

    protected static GameObject Spawn(string prefab, float x, float y, float z)
    {
        var g = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + prefab));
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, was {actual}");
}
