/*
 * Turns mouse input into logs dropped into the scene, and draws a four-button top bar that reloads
 * the level, speeds time up, restores normal speed or toggles a help overlay that pauses play.
 * Awake caches the screen size and preloads the insect sound, OnGUI handles the bar, and Update
 * turns the pointer into a world point and spawns logs. Each new press creates a TimerClick and a
 * TimerPush object. A release spawns a maki002 or maki003 log when a TimerClick clone exists, and
 * holding spawns a burning maki001 log while no TimerPush clone exists. Both spawn paths are
 * capped by counts of tagged objects and keep a log only inside a band of world heights.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class fire_plus_20140302 : MonoBehaviour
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
    /// <summary>
    /// Pointer position with z replaced by a camera distance; both spawn paths in Update reuse it.
    /// </summary>
    public Vector3 ScreenPosition;
    public GameObject maki;
    public GameObject fire;
    /// <summary>
    /// Random angle in [0, 360], redrawn every frame; it picks the release prefab and sets the spin
    /// of every new log.
    /// </summary>
    public float r;
    /// <summary>
    /// Time scale that Main applies; 1 means normal speed.
    /// </summary>
    public int GameTime = 1;

    public virtual void Awake()
    {
        // Screen size is read only here, so bar layout and the depth mapping in Update use these
        // cached ints afterwards.
        Sw = Screen.width;
        Sh = Screen.height;
        // Spawning stops at 10 objects tagged maki and 3 tagged takituke.
        makiNumber = 10;
        takitukeNumber = 3;
        BugToggle = true;
        GUIPositionTime = 0.5f;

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
        // The bar spans the full width and one twentieth of the height (40 px when Sh = 800), and
        // each button below takes a quarter of Sw, e.g. 320 px at Sw = 1280.
        GUI.Box(new Rect(0, 0, Sw, Sh / 20), String.Empty);

        if (GUI.Button(new Rect(0, 0, Sw / 4, Sh / 20), string.Empty, "button"))
        {
            Resources.UnloadUnusedAssets();
            // Frees assets nothing references, then reloads this scene from the start.
            Application.LoadLevel("level01_1012");
        }

        //Fast mode
        if (GUI.Button(new Rect(Sw / 4, 0, Sw / 4, Sh / 20), string.Empty, "button"))
        {
            // Five times normal speed; any help overlay is removed, and setting timeScale here
            // already ends a help pause.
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
            }
            else if (Time.timeScale == 0)
            {
                helpText = GameObject.Find("helpText(Clone)");
                UnityEngine.Object.Destroy(helpText, 0);
                Time.timeScale = 1;
            }
    }

    public virtual void Update()
    {
        r = UnityEngine.Random.value * 360;
        ScreenPosition = Input.mousePosition;
        // Maps screen height to camera depth: the bottom edge gives 3 and the top edge 7; with Sh
        // = 800 and y = 400, z = 0.5 * 4 + 3 = 5, so higher clicks land farther away.
        ScreenPosition.z = ScreenPosition.y / Sh * 4 + 3;

        if (Input.GetMouseButtonUp(0))
        {
            //Back to Normal Time
            if (Time.timeScale == 0 && ScreenPosition.y / Sh < 0.9f)
            {
                helpText = GameObject.Find("helpText(Clone)");
                UnityEngine.Object.Destroy(helpText, 0);
                Time.timeScale = 1;
            }

            // Timer Clicker
            if (GameObject.Find("TimerClick(Clone)") && !OptionFlag)
            {
                // With the default cap of 10, a release spawns only while fewer than 10
                // maki-tagged objects exist.
                int Taki = GameObject.FindGameObjectsWithTag("maki").Length;
                if (Taki < makiNumber)
                {
                    // r < 180 holds about half the time, so the two prefabs come up with roughly
                    // equal odds.
                    if (r < 180) maki = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki002", typeof(GameObject)));
                    else maki = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki003", typeof(GameObject)));
                    maki.transform.position = Camera.main.ScreenToWorldPoint(ScreenPosition);
                    maki.transform.Rotate(0, r, r);

                    // Only logs whose world y lands in [-2, 0] stay; outside that band the new log
                    // is removed at once. If play is paused, the click instead closes help,
                    // resumes time and discards the log.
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
            // These two objects gate the release and hold branches below.
            UnityEngine.Object.Instantiate(Resources.Load(
                "Prefabs/TimerClick", typeof(GameObject)));
            UnityEngine.Object.Instantiate(Resources.Load(
                "Prefabs/TimerPush", typeof(GameObject)));
        }

        // if the screen Pushing
        if (Input.GetMouseButton(0))
        {
            // While a TimerPush clone exists, Update returns here, so a held button does not spawn
            // a log every frame.
            if (GameObject.Find("TimerPush(Clone)")) return;

            if (!OptionFlag)
            {
                // Generable Count
                int Taki = GameObject.FindGameObjectsWithTag("takituke").Length;
                if (Taki < takitukeNumber)
                {
                    maki = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki001", typeof(GameObject)));
                    fire = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/fire001"));
                    maki.transform.position = Camera.main.ScreenToWorldPoint(ScreenPosition);
                    maki.transform.Rotate(0, r, r);
                    fire.transform.position = maki.transform.position;
                    // The fire goes under the log's fire_trigger child, the path maki_d searches
                    // to decide whether a log shrinks.
                    fire.transform.parent = maki.transform.Find("fire_trigger");

                    // A fresh TimerPush blocks the hold branch again, which spaces out burning
                    // logs while the button stays down.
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
