/*
 * Taps and key releases drive the GUI scripts and the three game controllers. The tests then read
 * back the time scale, the loaded level, the controllers' flags and texts, the help and option
 * objects, and the ad messages.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// The immediate-mode GUI: buttons, the controllers' top bar, their options panel and free's quit window.
// The player's screen is 480 x 800; the top bar is the top 40 pixels, in quarters.
public class GuiTests : SceneTest
{
    /// <summary>
    /// Pointer y counts up from the bottom, so 780 lies in the top bar, 20 pixels below the top
    /// edge. The x values 60, 180, 300 and 420 are the centres of its four 120-pixel quarters.
    /// </summary>
    const float Bar = 780;

    [Fact]
    public void ResetLoadsLevelTest()
    {
        new GameObject("reset").AddComponent<Reset>();
        Tap(70, 750);
        Assert.Equal("test", Application.loadedLevelName);
        Assert.Empty(Host.Objects);
    }

    [Fact]
    public void SampleHidesShowsAndRefreshesTheAd()
    {
        new GameObject("ads").AddComponent<Sample>();
        Tap(240, 750);
        Tap(240, 650);
        Tap(240, 550);
        Tap(240, 450);
        Assert.Equal("AdMob: banner hidden\nAdMob: banner shown\nAdMob: banner refreshed\n", Output);
    }

    [Theory]
    [InlineData("fire_plus_20140302")]
    [InlineData("fire_plus_share")]
    [InlineData("fire_plus_free")]
    public void TopBarSetsTheSpeedPausesForHelpAndOpensTheOptions(string controller)
    {
        var game = Game(controller);
        Tap(180, Bar);
        Assert.Equal(5, Time.timeScale);
        Tap(300, Bar);
        Assert.Equal(1, Time.timeScale);
        Tap(420, Bar);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameObject.Find("helpText(Clone)"));
        Tap(420, Bar);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameObject.Find("helpText(Clone)"));

        // With help open, a tap high or low outside the bar closes the help within 0.2 s and
        // returns the time scale to 1.
        Tap(420, Bar);
        Tap(240, 600);
        Wait(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameObject.Find("helpText(Clone)"));

        Tap(420, Bar);
        Tap(240, 200);
        Wait(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameObject.Find("helpText(Clone)"));

        Tap(420, Bar);
        Tap(60, Bar);
        // For this controller the first quarter loads level01_1012, where the other controllers
        // open their options.
        if (controller == "fire_plus_20140302")
        {
            Assert.Equal("level01_1012", Application.loadedLevelName);
            Assert.Equal(1, Time.timeScale);
        }
        else
        {
            Assert.True(game.OptionFlag);
            Assert.Equal(1, Time.timeScale);
            Assert.False(GameObject.Find("helpText(Clone)"));
        }
    }

    /// <summary>
    /// Each row gives the controller's own spots for the maki, takituke, bug and reset controls,
    /// and the level its reset loads.
    /// </summary>
    [Theory]
    [InlineData("fire_plus_share", 690, 635, 230, 580, 60, 740, "level01_2012")]
    [InlineData("fire_plus_free", 730, 670, 290, 610, 240, 550, "level01")]
    public void OptionsSetTheCapsAndTheBugSoundCloseBelowAndReset(string controller, float makiY, float takitukeY,
        float bugX, float bugY, float resetX, float resetY, string level)
    {
        var game = Game(controller);
        Tap(60, Bar);
        // Holding the maki control for a second and tapping the takituke control must leave the
        // caps at 15 and 5. That hold, made while the options are open, must lay no kindling.
        Pointer(316, makiY, true);
        Wait(1);
        Pointer(316, makiY, false);
        Tap(316, takitukeY);
        Assert.Equal(15, game.makiNumber);
        Assert.Equal(5, game.takitukeNumber);
        Assert.Empty(GameObject.FindGameObjectsWithTag("takituke"));

        Tap(bugX, bugY);
        Wait(FrameTime);
        Assert.Equal("Off", game.BugText);
        Assert.False(GameObject.Find("BugSound(Clone)"));
        Tap(bugX, bugY);
        Wait(FrameTime);
        Assert.Equal("On", game.BugText);
        Assert.True(GameObject.Find("BugSound(Clone)"));

        // A tap low on the screen closes the options after 0.2 s. The options then have to be
        // reopened before reset can be tapped.
        Tap(240, 200);
        Wait(0.2f);
        Assert.False(game.OptionFlag);
        Tap(60, Bar);
        Tap(resetX, resetY);
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void FreeAsksBeforeQuittingAndOpensItsOptionsWithMenu()
    {
        var game = Game("fire_plus_free");
        // Each Escape release toggles the quit window.
        Input.ReleaseKey(KeyCode.Escape);
        Wait(FrameTime);
        Assert.True(game.QuitFlag);
        Input.ReleaseKey(KeyCode.Escape);
        Wait(FrameTime);
        Assert.False(game.QuitFlag);

        Input.ReleaseKey(KeyCode.Menu);
        Wait(FrameTime);
        Assert.True(game.OptionFlag);
        Assert.True(GameObject.Find("OptionDummy(Clone)"));
        // In the options, (240, 490) opens the quit window. (320, 380) closes it after a short
        // delay rather than in the same frame, and (160, 380) quits.
        Tap(240, 490);
        Assert.True(game.QuitFlag);
        Tap(320, 380);
        Assert.True(game.QuitFlag);
        Wait(0.1f);
        Assert.False(game.QuitFlag);
        Input.ReleaseKey(KeyCode.Menu);
        Wait(FrameTime);
        Assert.False(GameObject.Find("OptionDummy(Clone)"));

        Input.ReleaseKey(KeyCode.Escape);
        Wait(FrameTime);
        Tap(160, 380);
        Assert.True(Host.QuitRequested);
    }

    [Theory]
    [InlineData("en-US", true)]
    [InlineData("ja-JP", false)]
    [InlineData("", false)]
    public void FreeShowsTheEnglishHelpUnlessTheLanguageIsJapaneseOrUnknown(string culture, bool english)
    {
        var before = CultureInfo.CurrentUICulture;
        // The culture is restored right after the controller starts, so only its start sees the
        // test culture. An empty name gives the invariant culture.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        var game = Game("fire_plus_free");
        CultureInfo.CurrentUICulture = before;
        // Tex02 is swapped for a fresh texture, so the reference comparison shows whether opening
        // help picks that field.
        game.Tex02 = new Texture2D();
        Tap(420, Bar);
        Assert.Equal(english, GameObject.Find("helpText(Clone)").GetComponent<Renderer>().material.mainTexture == game.Tex02);
    }
}
