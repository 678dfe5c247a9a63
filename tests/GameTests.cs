/*
 * Plays the fire game through prefabs and the controller scripts. Tests spawn wood, hang fire
 * prefabs under each wood's fire_trigger child and step time in frames, often one second long.
 * They then read back tags, scale, colour, particle emission and light settings to check how wood
 * burns, how fire spreads and how the light behaves.
 */
using UnityEngine;
using Xunit;

// The game: dropping wood, burning, spreading and the fire's light.
public class GameTests : SceneTest
{
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>
    /// Parents the fire under the wood's fire_trigger child, so later checks can find it by the
    /// path fire_trigger/&lt;prefab&gt;(Clone).
    /// </summary>
    static GameObject Fire(string prefab, GameObject wood)
    {
        var fire = Spawn(prefab, 0, 0, 0);
        fire.transform.position = wood.transform.position;
        fire.transform.parent = wood.transform.Find("fire_trigger");
        return fire;
    }

    /// <summary>
    /// Tests check a fire's emission flag separately from whether the fire object still exists,
    /// because it stops emitting before it is removed.
    /// </summary>
    static bool Emitting(GameObject fire) => fire.GetComponent<ParticleSystem>().enableEmission;

    [Theory]
    [InlineData("fire_plus_20140302")]
    [InlineData("fire_plus_share")]
    [InlineData("fire_plus_free")]
    public void TapDropsALogAndHoldLaysBurningKindlingWithinTheCapsAndBounds(string controller)
    {
        var game = Game(controller);
        game.makiNumber = 2;
        game.takitukeNumber = 2;
        // A hold at y 150, low on the screen, lays kindling rather than a log.
        Pointer(240, 150, true);
        // Kindling only comes after the hold has lasted between 0.45 s and 0.55 s: there is none
        // at 0.45 s and one by 0.55 s.
        Wait(0.45f);
        Assert.Empty(Tagged("takituke"));
        Wait(0.1f);
        Assert.Single(Tagged("takituke"));
        // Two more seconds of holding would allow more kindling, but takitukeNumber caps it at
        // two, and holding drops no logs at all.
        Wait(2);
        Pointer(240, 150, false);
        Assert.Equal(2, Tagged("takituke").Length);
        Assert.All(Tagged("takituke"), k => Near(k.transform.position, k.transform.Find("fire_trigger/fire001(Clone)").position));
        Assert.Empty(Tagged("maki"));

        // A tap at y 600, high on the screen, drops nothing. The three low taps offer three logs,
        // but makiNumber caps them at two, each landing between y -2 and 0.
        Tap(240, 600);
        Assert.Empty(Tagged("maki"));
        Tap(240, 200);
        Tap(100, 100);
        Tap(380, 100);
        Assert.Equal(2, Tagged("maki").Length);
        Assert.All(Tagged("maki"), m => Assert.InRange(m.transform.position.y, -2, 0));
    }

    [Fact]
    public void BurningWoodShrinksWhitensBecomesItsRemainsAndFallsAway()
    {
        var log = Spawn("maki002", 0, -1, 5);
        log.transform.Rotate(0, 30, 0);
        Fire("fire001", log);
        var idle = Spawn("maki003", 3, -1, 5);
        // The second argument of Wait is the frame length, so this runs ten one-second frames. By
        // then the burning log has shrunk to 0.97 and its red channel is above 1, while the unlit
        // log keeps scale 1.
        Wait(10, 1);
        Assert.Equal(0.97f, log.transform.localScale.x, 3);
        Assert.True(log.GetComponent<Renderer>().material.color.r > 1);
        Assert.Equal(1, idle.transform.localScale.x);

        // By 170 s the log is gone and its maki002_deth remains stand where it stood, turned 30
        // degrees about y as it was.
        Wait(160, 1);
        Assert.False(log);
        var remains = GameObject.Find("maki002_deth(Clone)");
        Near(new Vector3(0, -1, 5), remains.transform.position);
        Near(new Vector3(0, 30, 0), remains.transform.eulerAngles);

        // A log placed at y -6 is gone after a single frame.
        var fallen = Spawn("maki003", 0, -6, 5);
        Wait(FrameTime);
        Assert.False(fallen);
    }

    [Fact]
    public void FireStopsAfterItsTimeOutGoesOutOnBurntWoodAndTheLargeFlameRenews()
    {
        // Bare wood with only a fire_trigger child keeps any wood script out of the way, so only
        // the fire scripts act.
        GameObject Wood()
        {
            var wood = new GameObject("wood");
            new GameObject("fire_trigger").transform.parent = wood.transform;
            return wood;
        }
        GameObject timed = Wood(), burnt = Wood(), large = Wood();
        burnt.transform.localScale = new Vector3(1, 0.5f, 1);
        large.transform.position = new Vector3(0, -1, 5);
        var timedFire = Fire("fire001", timed);
        var burntFire = Fire("fire002", burnt);
        var largeFire = Fire("fire_L", large);
        // Sums of the waits give the times checked. Fire002 on wood squashed to half height is
        // gone by 4 s, leaving the trigger. The large flame stops emitting by 61 s with a fire001
        // at its wood, and is gone by 64 s. The timed fire001 still emits at 179 s, stops by 180
        // s, and its trigger is gone by 183 s while the wood stays.
        Wait(4, 1);
        Assert.False(burntFire);
        Assert.True(burnt.transform.Find("fire_trigger"));

        Wait(57, 1);
        Assert.False(Emitting(largeFire));
        Near(large.transform.position, large.transform.Find("fire_trigger/fire001(Clone)").position);
        Wait(3, 1);
        Assert.False(largeFire);

        Wait(115, 1);
        Assert.True(Emitting(timedFire));
        Wait(1, 1);
        Assert.False(Emitting(timedFire));
        Wait(3, 1);
        Assert.False(timed.transform.Find("fire_trigger"));
        Assert.True(timed);
    }

    [Fact]
    public void ATriggerCatchesFireFromABurningOneGrowsAndBringsTheFirstLight()
    {
        // Point light must end up under null_obj, so null_obj has to exist first.
        new GameObject("null_obj");
        var kindling = Spawn("maki001", 0, -1, 5);
        Fire("fire001", kindling);
        var log = Spawn("maki002", 1.15f, -1, 5);
        Wait(FrameTime);
        var trigger = log.transform.Find("fire_trigger");
        // Either fire001 or fire002 is accepted on the log 1.15 from the burning kindling.
        Assert.True(trigger.Find("fire001(Clone)") || trigger.Find("fire002(Clone)"));
        Assert.Same(GameObject.Find("null_obj").transform, GameObject.Find("Point light(Clone)").transform.parent);
        Wait(10, 0.5f);
        // Ten seconds in half-second frames, that is 20 steps, grow the lit trigger to scale 1.05.
        Assert.Equal(1.05f, trigger.localScale.x, 2);
    }

    [Fact]
    public void SmallFiresMeetingAwayFromKindlingGoOutMergeOrYieldToALargeFlame()
    {
        new GameObject("null_obj");
        GameObject a = Spawn("maki002", 0, -1, 5), b = Spawn("maki003", 1.15f, -1, 5);
        GameObject aFire = Fire("fire001", a), bFire = Fire("fire001", b);
        var kindling = Spawn("maki001", 0, -1, 8);
        Fire("fire001", kindling);
        var besideKindling = Fire("fire001", Spawn("maki002", 1.15f, -1, 8));
        Wait(FrameTime);
        // These two fires are 3 away from the kindling at z 8, and both stop emitting within a
        // frame. The fire beside that kindling keeps burning.
        Assert.False(Emitting(aFire) || Emitting(bFire));
        Assert.True(Emitting(besideKindling));
        Wait(1.1f);
        Assert.False(aFire || bFire);

        // Seeding makes the random draws in the next frames repeat from run to run, and the check
        // still accepts fire_L on either log.
        Random.InitState(3);
        GameObject c = Spawn("maki002", 0, -1, 11), d = Spawn("maki003", 1.15f, -1, 11);
        Fire("fire002", c);
        Fire("fire002", d);
        Wait(FrameTime);
        Assert.True(c.transform.Find("fire_trigger/fire_L(Clone)") || d.transform.Find("fire_trigger/fire_L(Clone)"));
        var flame = GameObject.Find("fire_L(Clone)").transform;
        Near(flame.parent.position, flame.position);

        var large = Spawn("maki002", 0, -1, 14);
        Fire("fire_L", large);
        var unlit = Spawn("maki003", 1.15f, -1, 14);
        // Beside a large flame, the unlit log catches fire and the small fire stops emitting.
        var small = Fire("fire001", Spawn("maki002", -1.15f, -1, 14));
        Wait(FrameTime);
        var lit = unlit.transform.Find("fire_trigger");
        Assert.True(lit.Find("fire001(Clone)") || lit.Find("fire002(Clone)"));
        Assert.False(Emitting(small));
    }

    [Fact]
    public void TheFireLightGlidesToTheFiresFollowsTheirCountAndFadesWithoutThem()
    {
        // With two fires, 1.1 s brings the light to their midpoint raised by 0.5, (1, 0.5, 4). It
        // also sets intensity 0.55, volume 0.2, pitch 1.1 and the halo tint. With no fires the
        // intensity falls below 0.3 within 0.3 s and the light is gone by 0.6 s.
        var halo = new GameObject("FireHalo").AddComponent<Renderer>();
        GameObject one = new GameObject("fire") { tag = "fire" }, two = new GameObject("fire") { tag = "fire" };
        one.transform.position = new Vector3(0, 0, 4);
        two.transform.position = new Vector3(2, 0, 4);
        var light = Spawn("Point light", 0, 0, 0);
        Wait(1.1f);
        Near(new Vector3(1, 0.5f, 4), light.transform.position);
        Assert.Equal(new Color(1, 0.25f, 0, 0.01f), halo.material.GetColor("_TintColor"));
        Assert.Equal(0.55f, light.GetComponent<Light>().intensity, 2);
        Assert.Equal(0.2f, light.GetComponent<AudioSource>().volume, 4);
        Assert.Equal(1.1f, light.GetComponent<AudioSource>().pitch, 4);

        Object.Destroy(one);
        Object.Destroy(two);
        Wait(0.3f);
        Assert.True(light.GetComponent<Light>().intensity < 0.3f);
        Wait(0.3f);
        Assert.False(light);
    }
}
