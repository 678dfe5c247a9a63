/*
 * Runs the same log-dropping scene as fire_plus_20140302, but the first bar button opens an
 * options panel instead of reloading. The panel sets the maki and takituke caps with sliders,
 * switches the insect sound, and holds a reset button that loads the scene named in VerText.
 * Update keeps BugSound in step with BugToggle every frame, and OptionFlag blocks both spawn paths
 * while the panel is open. Presses, releases and holds follow the same TimerClick and TimerPush
 * gating, tag-count caps and height band as the other controller.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class fire_plus_share : MonoBehaviour
{
    // Exported variables
    public GUISkin skin;
    public GUIStyle Style01;
    public GUIStyle Style02;
    public GameObject helpText;
    public int makiNumber;
    public int takitukeNumber;
    public bool BugToggle;
    public GameObject BugSound;
    public string BugText;
    public Texture2D Tex01;
    public Texture2D Tex02;
    public Texture2D Tex03;
    public Texture2D Tex04;
    public bool OptionFlag;
    public float OptionGUI_Y;
    public float GUIPositionTime;
    public int Sh;
    public int Sw;
    public Vector3 ScreenPosition;
    public GameObject maki;
    public GameObject fire;
    public float r;
    /// <summary>
    /// Scene name that the reset button loads.
    /// </summary>
    public string VerText;
    public int GameTime = 1;

    public virtual void Awake()
    {
        Sw = Screen.width;
        Sh = Screen.height;
        makiNumber = 10;
        takitukeNumber = 3;
        BugToggle = true;
        GUIPositionTime = 0.5f;
        // The panel starts closed, so both spawn paths work from the first frame.
        OptionFlag = false;
        VerText = "level01_2012";

        #region Preload
        //Insects Sound Loader
        BugSound = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/BugSound", typeof(GameObject)));
        #endregion
    }

    public virtual void Start()
    {
    }

    public virtual void OnGUI()
    {
        GUI.skin = skin;
        // Skin metrics follow the cached height every frame; with Sh = 800 the margins become 20
        // px and the slider thumb 26 px square, since 800 / 30 is integer division.
        GUI.skin.label.margin.top = Sh / 40;
        GUI.skin.horizontalSlider.fixedHeight = Sh / 40;
        GUI.skin.horizontalSlider.margin.top = Sh / 40;
        GUI.skin.horizontalSliderThumb.fixedHeight = Sh / 30;
        GUI.skin.horizontalSliderThumb.fixedWidth = Sh / 30;
        GUI.skin.toggle.margin.top = Sh / 40;

        #region Top Bar
        GUI.Box(new Rect(0, 0, Sw, Sh / 20), String.Empty);

        // Toggles the panel and, if help had paused play, removes it and resumes at normal speed.
        if (GUI.Button(new Rect(0, 0, Sw / 4, Sh / 20), string.Empty, "button"))
        {
            // Options
            if (!OptionFlag) OptionFlag = true;
            else OptionFlag = false;
            //Pose out
            if (Time.timeScale == 0)
            {
                helpText = GameObject.Find("helpText(Clone)");
                UnityEngine.Object.Destroy(helpText, 0);
                Time.timeScale = 1;
            }
        }

        //Fast mode
        if (GUI.Button(new Rect(Sw / 4, 0, Sw / 4, Sh / 20), string.Empty, "button"))
        {
            Time.timeScale = 5;
            if (GameObject.Find("helpText(Clone)"))
            {
                helpText = GameObject.Find("helpText(Clone)");
                UnityEngine.Object.Destroy(helpText, 0);
            }
        }
        //Normal mode
        if (GUI.Button(new Rect(Sw / 2, 0, Sw / 4, Sh / 20), string.Empty, "button"))
        {
            Time.timeScale = 1;
            if (GameObject.Find("helpText(Clone)"))
            {
                helpText = GameObject.Find("helpText(Clone)");
                UnityEngine.Object.Destroy(helpText, 0);
            }
        }
        //Help
        if (GUI.Button(new Rect(3 * Sw / 4, 0, Sw / 4, Sh / 20), string.Empty, "button"))
            if (Time.timeScale >= 1)
            {
                helpText = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/helpText"));
                Time.timeScale = 0;
                // Opening help closes the options panel, so the two overlays do not show at once.
                if (OptionFlag) OptionFlag = false;
            }
            else if (Time.timeScale == 0)
            {
                helpText = GameObject.Find("helpText(Clone)");
                UnityEngine.Object.Destroy(helpText, 0);
                Time.timeScale = 1;
            }
        #endregion Top Bar

        #region Option
        if (OptionFlag)
        {
            // 左側 -------------------------------------------------------------------------------
            GUILayout.BeginArea(new Rect(0, Sh / 20, Sw, Sh / 2));
            // The left column shows Tex01 a quarter of the width wide and three eighths of the
            // height tall, just below the bar.
            GUILayout.Box(Tex01, Style02, GUILayout.Width(Sw / 4), GUILayout.Height(Sh * 3 / 8));
            GUILayout.EndArea();
            // Maki
            GUILayout.BeginArea(new Rect(Sw / 4, 2 * Sh / 20, Sw, Sh / 2));
            GUILayout.BeginHorizontal(Style01, GUILayout.Height(Sh / 14));
            GUILayout.Label(" " + makiNumber + " ", GUILayout.Width(Sw / 8));
            // The slider returns a float and the cast truncates, so the cap stays an integer from
            // 0 to 30; the next release reads the new value.
            makiNumber = (int) GUILayout.HorizontalSlider(makiNumber, 0, 30, GUILayout.Width(Sw / 1.8f));
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            // Takituke
            GUILayout.BeginHorizontal(Style01, GUILayout.Height(Sh / 14));
            GUILayout.Label(" " + takitukeNumber + " ", GUILayout.Width(Sw / 8));
            // Burning-log cap from 0 to 10; at 0 the hold branch spawns nothing.
            takitukeNumber = (int) GUILayout.HorizontalSlider(takitukeNumber, 0, 10, GUILayout.Width(Sw / 1.8f));
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            // Bug
            GUILayout.BeginHorizontal(Style01, GUILayout.Height(Sh / 14));
            GUILayout.Label("Bug", GUILayout.Width(Sw / 8));
            // BugText is set in Update, so the On or Off label trails the toggle by a frame.
            BugToggle = GUILayout.Toggle(BugToggle, BugText);
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.EndArea();

            // Reset
            if (GUI.Button(new Rect(0, Sh / 20, Sw / 4, Sh / 20), string.Empty, "button"))
            {
                Resources.UnloadUnusedAssets();
                Application.LoadLevel(VerText);
            }
        }
        #endregion
    }

    public virtual void Update()
    {
        r = UnityEngine.Random.value * 360;
        ScreenPosition = Input.mousePosition;
        // The bottom of the screen maps to depth 3 and the top to 7, e.g. y = 400 of 800 gives 5.
        ScreenPosition.z = ScreenPosition.y / Sh * 4 + 3;

        // Insects Sound
        if (!BugToggle)
        {
            BugText = "Off";
            UnityEngine.Object.Destroy(BugSound);
        }
        else
        {
            BugText = "On";
            if (BugSound == null) BugSound = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/BugSound", typeof(GameObject)));
        }

        if (Input.GetMouseButtonUp(0))
        {
            //Back to Normal Time
            if (Time.timeScale == 0 && ScreenPosition.y / Sh < 0.9f)
            {
                helpText = GameObject.Find("helpText(Clone)");
                UnityEngine.Object.Destroy(helpText, 0);
                Time.timeScale = 1;
            }
            // Close Option
            if (OptionFlag && ScreenPosition.y < Sh / 1.6f) OptionFlag = false;

            // Timer Clicker
            if (GameObject.Find("TimerClick(Clone)") && !OptionFlag)
            {
                int Taki = GameObject.FindGameObjectsWithTag("maki").Length;
                // With the default cap of 10, a release spawns only while fewer than 10
                // maki-tagged objects exist.
                if (Taki < makiNumber)
                {
                    if (r < 180) maki = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki002", typeof(GameObject)));
                    else maki = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki003", typeof(GameObject)));
                    maki.transform.position = Camera.main.ScreenToWorldPoint(ScreenPosition);
                    maki.transform.Rotate(0, r, r);

                    // Only logs whose world y lands in [-2, 0] stay; if paused, the click instead
                    // closes help, resumes time and discards the log.
                    if (maki.transform.position.y > 0) UnityEngine.Object.DestroyObject(maki, 0);
                    else if (maki.transform.position.y < -2) UnityEngine.Object.DestroyObject(maki, 0);
                    else if (Time.timeScale == 0)
                    {
                        helpText = GameObject.Find("helpText(Clone)");
                        UnityEngine.Object.Destroy(helpText, 0);
                        Time.timeScale = 1;
                        UnityEngine.Object.DestroyObject(maki, 0);
                    }
                }
            }
        }

        //Push ok
        if (Input.GetMouseButtonDown(0))
        {
            // Each new press creates one TimerClick and one TimerPush object, which gate the
            // release and hold branches.
            UnityEngine.Object.Instantiate(Resources.Load(
                "Prefabs/TimerClick", typeof(GameObject)));
            UnityEngine.Object.Instantiate(Resources.Load(
                "Prefabs/TimerPush", typeof(GameObject)));
        }

        //Push & Release
        if (Input.GetMouseButton(0))
        {
            // if the screen Pushing
            if (GameObject.Find("TimerPush(Clone)")) return;

            if (!OptionFlag)
            {
                // Generable Count
                int Taki = GameObject.FindGameObjectsWithTag("takituke").Length;
                // Counts takituke-tagged objects against the slider-set cap, 3 by default.
                if (Taki < takitukeNumber)
                {
                    maki = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki001", typeof(GameObject)));
                    fire = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/fire001"));
                    maki.transform.position = Camera.main.ScreenToWorldPoint(ScreenPosition);
                    maki.transform.Rotate(0, r, r);
                    fire.transform.position = maki.transform.position;
                    // The fire goes under fire_trigger, where maki_d looks to decide whether the
                    // log shrinks.
                    fire.transform.parent = maki.transform.Find("fire_trigger");

                    // A fresh TimerPush blocks the hold branch again until it is gone.
                    UnityEngine.Object.Instantiate(Resources.Load(
                        "Prefabs/TimerPush", typeof(GameObject)));

                    if (maki.transform.position.y > 0) UnityEngine.Object.DestroyObject(maki, 0);
                    else if (maki.transform.position.y < -2) UnityEngine.Object.DestroyObject(maki, 0);
                    else if (Time.timeScale == 0)
                    {
                        helpText = GameObject.Find("helpText(Clone)");
                        UnityEngine.Object.Destroy(helpText, 0);
                        Time.timeScale = 1;
                        UnityEngine.Object.DestroyObject(maki, 0);
                    }
                }
            }
        }

    }

    public virtual void Main()
    {
        // With the default GameTime of 1 this restores normal speed.
        Time.timeScale = GameTime;

    }
}
