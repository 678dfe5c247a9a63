/*
 * Runs the camera and physics scripts through the SceneTest helpers. Each test builds a scene from
 * new objects, prefabs and a main camera, then steps frames or feeds the pointer. It then checks
 * positions, the static selection and the lines the scripts print to the captured output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Camera matrices and pointer-to-world, sphere picking, rays and contact messages.
public class CameraAndPhysicsTests : SceneTest
{
    /// <summary>
    /// The MainCamera tag is the one Camera.main looks up in Unity.
    /// </summary>
    static Camera MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        return camera.AddComponent<Camera>();
    }

    [Fact]
    public void ObliqueNearPutsTheNearPlaneOnTheHorizontalPlaneThroughItsTransform()
    {
        var camera = MainCamera();
        var plane = new GameObject("plane").transform;
        plane.position = new Vector3(0, -1, 0);
        camera.gameObject.AddComponent<ObliqueNear>().plane = plane;
        Wait(0.1f);

        // Takes a world point through the camera's view and projection matrices to normalized
        // depth, where -1 is the near plane. Points on the y = -1 plane must land on it. Points
        // under the plane must lie beyond it, and points above it must lie nearer, on the clipped
        // side.
        float Depth(float x, float y, float z)
        {
            var c = camera.worldToCameraMatrix.MultiplyPoint(new Vector3(x, y, z));
            var clip = camera.projectionMatrix * new Vector4(c.x, c.y, c.z, 1);
            return clip.z / clip.w;
        }
        Assert.Equal(-1, Depth(0, -1, 5), 3);
        Assert.Equal(-1, Depth(1, -1, 8), 3);
        Assert.True(Depth(0, -2, 5) > -1);
        Assert.True(Depth(0, 0, 5) < -1);
    }

    [Fact]
    public void ObjCreateDropsACubeAtThePointerWhileTheButtonIsHeld()
    {
        MainCamera().gameObject.AddComponent<obj_create>();
        Pointer(240, 600, true);
        var cube = GameObject.Find("cube(Clone)");
        Near(new Vector3(0, 0.5f * 0.57735f * 12, 12), cube.transform.position);
        Assert.Contains(cube.transform.position.ToString(), Output);

        // The first press, the press at (240, 100) and the release make three frames, and only the
        // two held ones may drop a cube, so two clones are expected in all.
        Pointer(240, 100, true);
        Pointer(240, 100, false);
        Wait(0.1f);
        Assert.Equal(2, Host.Objects.Count(g => g.name == "cube(Clone)"));
        Assert.Contains(new Vector3(0, 0.5f, 7).ToString(), Output);
    }

    [Fact]
    public void SelectedWithMouseIsTheObjectUnderThePointerWithinTen()
    {
        MainCamera().gameObject.AddComponent<SelectedWithMouseScript>();
        var cube = Spawn("cube", 0, 0, 5);
        // (240, 400) is the centre of the 480 x 800 screen, which looks straight at the cube 5
        // ahead. Moving the cube to 11 puts it past the pick distance of ten.
        Pointer(240, 400, false);
        Assert.Same(cube, SelectedWithMouseScript.selectedGameObject);

        Pointer(10, 10, false);
        Assert.Null(SelectedWithMouseScript.selectedGameObject);

        cube.transform.position = new Vector3(0, 0, 11);
        Pointer(240, 400, false);
        Assert.Null(SelectedWithMouseScript.selectedGameObject);
    }

    [Fact]
    public void TransTestDrawsItsRayOnlyWhileAColliderLiesWithinTenAhead()
    {
        new GameObject("looker").AddComponent<TransTest>();
        var cube = Spawn("cube", 0, 0, 9);
        // With the cube 9 ahead, one frame draws a ray 10 long from the origin. With the cube
        // behind, the next frame must add no second DrawRay line.
        Wait(FrameTime);
        Assert.Contains("DrawRay (0.00, 0.00, 0.00) (0.00, 0.00, 10.00) RGBA(0.000, 1.000, 0.000, 1.000)", Output);

        cube.transform.position = new Vector3(0, 0, -5);
        Wait(FrameTime);
        Assert.Equal(1, Lines("DrawRay"));
    }

    [Fact]
    public void WoodMeetingWoodPlaysSE01AndMeetingAnythingElsePlaysSE02()
    {
        Spawn("maki002", 0, 0, 5);
        Spawn("maki003", 0.5f, 0, 5);
        // The logs overlap at 0.5 apart, so their first frame of contact makes each play SE01. The
        // cube then touches both and each plays SE02. A final frame checks that nothing repeats: 2
        // + 2 = 4 lines.
        Wait(FrameTime);
        Assert.Contains("maki002(Clone): play one shot SE01 at volume 0.5", Output);
        Assert.Contains("maki003(Clone): play one shot SE01 at volume 0.5", Output);

        Spawn("cube", 0, 0.5f, 5);
        Wait(FrameTime);
        Assert.Contains("maki002(Clone): play SE02", Output);
        Assert.Contains("maki003(Clone): play SE02", Output);
        Wait(FrameTime);
        Assert.Equal(4, Lines("maki00"));
    }
}
