/*
 * Runs the main scene. Taps and holds spawn log prefabs at a depth set by the pointer's height,
 * and the number of tagged logs already present limits each kind. A top bar of four buttons opens
 * options, fast-forwards, restores normal speed, or shows a help overlay that pauses time. Each
 * press creates TimerClick and TimerPush prefabs, and their clones' presence decides whether a
 * release is a tap and when a hold may spawn again. OptionFlag and QuitFlag block spawning while
 * set; the GUI, the Menu key and the Escape key toggle them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class fire_plus_free: MonoBehaviour {
    public int GameTime;
    public GUISkin skin;
    public GUIStyle Style01;
    public GUIStyle Style02;
    public GameObject helpText;
    /// <summary>
    /// makiNumber caps how many "maki"-tagged objects taps may create, and takitukeNumber caps
    /// "takituke"-tagged ones for holds. Awake sets them to 10 and 3, and the option sliders change
    /// them.
    /// </summary>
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
    public fire_plus_free () {
        GameTime = 1;
    }
    /// <summary>
    /// Screen size is read once in Awake, so all GUI sizes follow the resolution at start. These
    /// are ints, so the divisions below truncate.
    /// </summary>
    public int Sh;
    public int Sw;
    public Vector3 ScreenPosition;
    public GameObject maki;
    public GameObject fire;
    /// <summary>
    /// A fresh random angle from 0 to 360 is drawn each frame. It picks the tap prefab and sets the
    /// spawn rotation.
    /// </summary>
    public float r;
    public virtual void Awake () {
        Sw = Screen.width;
        Sh = Screen.height;
        makiNumber = 10;
        takitukeNumber = 3;
        BugToggle = true;
        GUIPositionTime = 0.5f;
        OptionFlag = false;
        QuitFlag = false;
        // Holds the loaded level name so the restart button can reload this same scene.
        VerText = Application.loadedLevelName;
        BugSound = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/BugSound", typeof(GameObject)));
        // The system language name, compared in OnGUI to choose the help texture.
        Lang = Application.systemLanguage.ToString ();
    }
    public string VerText;
    public virtual void Start () {}
    public virtual void Update () {
        r = Random.value * 360;
        ScreenPosition = Input.mousePosition;
        // Sets the distance from the camera used by ScreenToWorldPoint. It rises from 3 at the
        // bottom to 7 at the top; for example, half height gives 0.5*4+3 = 5, so higher taps land
        // farther away.
        ScreenPosition.z = ScreenPosition.y / Sh * 4 + 3;
        // BugSound follows BugToggle every frame: it is destroyed when the toggle is off and
        // recreated from Prefabs/BugSound when on and missing.
        if (!BugToggle) {
            BugText = "Off";
            Destroy (BugSound);
        } else {
            BugText = "On";
            if (BugSound == null) BugSound = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/BugSound", typeof(GameObject)));
        }
        
        if (Input.GetMouseButtonUp (0)) {
            // While help pauses time, a release outside the top 10% of the screen (mouse y counts
            // from the bottom) closes help after a short delay.
            if (Time.timeScale == 0 && ScreenPosition.y / Sh < 0.9f) StartCoroutine_Auto (HelpFalse ());
            if (OptionFlag) {
                // With options open and no quit dialog, a release in the lower 57% of the screen
                // closes them after 0.1 s.
                if (!QuitFlag) if (ScreenPosition.y < Sh / 1.75f) StartCoroutine_Auto (OptionFalse ());
            }
            // Every press creates a TimerClick, so finding a clone here treats the release as a
            // tap.
            if (GameObject.Find ("TimerClick(Clone)")) {
                if (!OptionFlag && !QuitFlag) {
                    var makiL = GameObject.FindGameObjectsWithTag ("maki");
                    var activeMaki = makiL.Length;
                    // A tap spawns one of two log prefabs, chosen 50/50 by r < 180, only while
                    // fewer maki-tagged objects exist than makiNumber. With 10 logs and the
                    // default limit of 10, nothing spawns.
                    if (activeMaki < makiNumber) {
                        if (r < 180) {
                            maki = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/maki002", typeof(GameObject)));
                        } else {
                            maki = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/maki003", typeof(GameObject)));
                        }
                        maki.transform.position = Camera.main.ScreenToWorldPoint (ScreenPosition);
                        maki.transform.Rotate (0, r, r);
                        // Logs placed above world y 0 or below -2 are removed at once. While
                        // paused, the tap instead closes help, resumes time and removes the log,
                        // so a paused tap never leaves a log.
                        if (maki.transform.position.y > 0) GameObject.DestroyObject (maki, 0);
                        else if (maki.transform.position.y < -2) GameObject.DestroyObject (maki, 0);
                        else if (Time.timeScale == 0) {
                            helpText = GameObject.Find ("helpText(Clone)");
                            Destroy (helpText, 0);
                            Time.timeScale = 1;	
                            GameObject.DestroyObject (maki, 0);
                        }
                        
                    }
                }
            }
        }
        if (Input.GetMouseButtonDown (0)) {
            // Each press starts a fresh pair of timer objects, which the release and hold checks
            // look for.
            GameObject.Instantiate (Resources.Load ("Prefabs/TimerClick", typeof(GameObject)));
            GameObject.Instantiate (Resources.Load ("Prefabs/TimerPush", typeof(GameObject)));
        }
        if (Input.GetMouseButton (0)) {
            // While the button is held, a burning log spawns whenever no TimerPush clone exists.
            // Each spawn creates another TimerPush, so a long hold repeats with gaps set by that
            // prefab, up to takitukeNumber "takituke"-tagged objects.
            if (!GameObject.Find ("TimerPush(Clone)") && !OptionFlag && !QuitFlag) {
                var takituke = GameObject.FindGameObjectsWithTag ("takituke");
                var activeTakituke = takituke.Length;
                if (activeTakituke < takitukeNumber) {
                    maki = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/maki001", typeof(GameObject)));
                    fire = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/fire001"));
                    maki.transform.position = Camera.main.ScreenToWorldPoint (ScreenPosition);
                    maki.transform.Rotate (0, r, r);
                    fire.transform.position = maki.transform.position;
                    // The fire is parented to the log's fire_trigger child, so it moves with the
                    // log.
                    fire.transform.parent = maki.transform.Find ("fire_trigger");
                    GameObject.Instantiate (Resources.Load ("Prefabs/TimerPush", typeof(GameObject)));
                    // Uses the same depth limits and pause handling as taps.
                    if (maki.transform.position.y > 0) GameObject.DestroyObject (maki, 0);
                    else if (maki.transform.position.y < -2) GameObject.DestroyObject (maki, 0);
                    else if (Time.timeScale == 0) {
                        helpText = GameObject.Find ("helpText(Clone)");
                        Destroy (helpText, 0);
                        Time.timeScale = 1;	
                        GameObject.DestroyObject (maki, 0);
                    }
                }
            }	
        }
        if (Input.GetKeyUp (KeyCode.Escape)) {
            // Escape toggles the quit dialog; the Menu key below toggles options.
            if (!QuitFlag) QuitFlag = true; else QuitFlag = false;
        }
        if (Input.GetKeyUp (KeyCode.Menu)) {
            if (!OptionFlag) OptionFlag = true; else OptionFlag = false;
        }
        if (OptionFlag) {
            // Keeps exactly one OptionDummy instance alive while options are open and removes it
            // when they close.
            if (optionDummy == null) optionDummy = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/OptionDummy"));
        } else if (optionDummy != null) Destroy (optionDummy, 0);
    }
    public virtual void OnGUI () {
        var labelY = 0f;
        GUI.skin = skin;
        // GUI metrics scale with screen height. For example, Sh = 800 gives margins of 20 and
        // slider thumbs of 800/30 = 26 pixels.
        GUI.skin.label.margin.top = Sh / 40;
        GUI.skin.horizontalSlider.fixedHeight = Sh / 40;
        GUI.skin.horizontalSlider.margin.top = Sh / 40;
        GUI.skin.horizontalSliderThumb.fixedHeight = Sh / 30;
        GUI.skin.horizontalSliderThumb.fixedWidth = Sh / 30;
        GUI.skin.toggle.margin.top = Sh / 40;
        // The top bar is a box with four quarter-width buttons, each Sh/20 tall, laid out left to
        // right.
        GUI.Box (new Rect (0, labelY, Sw, Sh / 20), string.Empty);
        // The first button toggles options and also ends a help pause.
        if (GUI.Button (new Rect (0, 0, Sw / 4, Sh / 20), "", "button")) {
            if (!OptionFlag) OptionFlag = true; else OptionFlag = false;
            if (Time.timeScale == 0) {
                helpText = GameObject.Find ("helpText(Clone)");
                Destroy (helpText, 0);
                Time.timeScale = 1;
            }
        }
        if (GUI.Button (new Rect (Sw / 4, 0, Sw / 4, Sh / 20), "", "button")) {
            // The second button runs time at 5x speed and removes any help overlay, which also
            // ends a pause.
            Time.timeScale = 5;
            if (GameObject.Find ("helpText(Clone)")) {
                helpText = GameObject.Find ("helpText(Clone)");
                Destroy (helpText, 0);
            }
        }
        if (GUI.Button (new Rect (Sw / 2, 0, Sw / 4, Sh / 20), "", "button")) {
            // The third button restores normal speed.
            Time.timeScale = 1;
            if (GameObject.Find ("helpText(Clone)")) {
                helpText = GameObject.Find ("helpText(Clone)");
                Destroy (helpText, 0);
            }
        }
        if (GUI.Button (new Rect (3 * Sw / 4, 0, Sw / 4, Sh / 20), "", "button")) {
            // The fourth button shows help when time runs at 1 or faster and no quit dialog is
            // open. It pauses time, closes options, and uses Tex02 unless the language is Japanese
            // or Unknown. Pressed while paused, it removes help and resumes time.
            if (Time.timeScale >= 1) {
                if (!QuitFlag) {
                    helpText = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/helpText"));
                    if (Lang != "Japanese" && Lang != "Unknown") helpText.GetComponent<Renderer>().material.mainTexture = Tex02;
                    Time.timeScale = 0;
                    if (OptionFlag) OptionFlag = false;
                }
            } else if (Time.timeScale == 0) {
                helpText = GameObject.Find ("helpText(Clone)");
                Destroy (helpText, 0);
                Time.timeScale = 1;	
            }
        }
        if (OptionFlag) {
            // The options panel spans from under the bar to half the screen height, with Tex01 as
            // background.
            GUILayout.BeginArea (new Rect (0, Sh / 20, Sw, Sh / 2));
            GUILayout.Box (Tex01, Style02, GUILayout.Width (Sw), GUILayout.Height (Sh / 2.22f));
            GUILayout.EndArea ();
            GUILayout.BeginArea (new Rect (Sw / 4, Sh / 20, Sw, Sh / 13.33f));
            GUILayout.BeginHorizontal (Style01, GUILayout.Height (Sh / 14));
            GUILayout.Label (" " + makiNumber + " ", GUILayout.Width (Sw / 8));
            // Slider values are truncated to int, ranging 0..30 for taps and 0..10 for holds. A
            // value of 0 stops that kind of spawn.
            makiNumber = (int)GUILayout.HorizontalSlider (makiNumber, 0, 30, GUILayout.Width (Sw / 1.8f));
            GUILayout.FlexibleSpace ();
            GUILayout.EndHorizontal ();
            GUILayout.EndArea ();
            GUILayout.BeginArea (new Rect (Sw / 4, Sh / 8, Sw, Sh / 13.33f));
            GUILayout.BeginHorizontal (Style01, GUILayout.Height (Sh / 14));
            GUILayout.Label (" " + takitukeNumber + " ", GUILayout.Width (Sw / 8));
            takitukeNumber = (int)GUILayout.HorizontalSlider (takitukeNumber, 0, 10, GUILayout.Width (Sw / 1.8f));
            GUILayout.FlexibleSpace ();
            GUILayout.EndHorizontal ();
            GUILayout.EndArea ();
            GUILayout.BeginArea (new Rect (Sw / 3, Sh / 5, Sw, Sh / 13.33f));
            GUILayout.BeginHorizontal (Style01, GUILayout.Height (Sh / 14));
            GUILayout.Label ("Bug", GUILayout.Width (Sw / 6));
            BugToggle = GUILayout.Toggle (BugToggle, BugText);
            GUILayout.FlexibleSpace ();
            GUILayout.EndHorizontal ();
            GUILayout.EndArea ();
            // Restart unloads unused assets and reloads the scene stored in VerText.
            if (GUI.Button (new Rect (0, Sh / 3.64f, Sw, Sh / 13.33f), "", "button")) {
                Resources.UnloadUnusedAssets ();
                Application.LoadLevel (VerText);
            }
            if (GUI.Button (new Rect (0, Sh / 2.86f, Sw, Sh / 13.33f), "", "button")) QuitFlag = true;
        }
        if (QuitFlag) {
            // Opening the quit dialog first ends any help pause, so the dialog shows with time
            // running.
            if (Time.timeScale == 0) {
                helpText = GameObject.Find ("helpText(Clone)");
                Destroy (helpText, 0);
                Time.timeScale = 1;
            }
            // GUI.Window calls QuitWindow to draw its contents, and rects inside it are relative
            // to the window.
            GUI.Window (0, new Rect (Sw / 6, Sh / 2.3f, 4 * Sw / 6, Sh / 7), QuitWindow, "Quit?");
        }
    }
    public virtual void QuitWindow (int windowID) {
        if (GUI.Button (new Rect (0, Sh / 25, 2 * Sw / 6, Sh / 10), "OK")) Application.Quit ();
        // Cancel clears QuitFlag through a coroutine after 0.1 s of scaled time.
        if (GUI.Button (new Rect (2 * Sw / 6, Sh / 25, 2 * Sw / 6, Sh / 10), "Cancel")) StartCoroutine_Auto (CancelQuit ());
    }
    public virtual IEnumerator CancelQuit () {
        yield return new WaitForSeconds (0.1f);
        QuitFlag = false;
    }
    public virtual IEnumerator OptionFalse () {
        yield return new WaitForSeconds (0.1f);
        OptionFlag = false;
    }
    public virtual IEnumerator HelpFalse () {
        // This coroutine runs while Time.timeScale is 0, when a scaled WaitForSeconds would not
        // finish, so it waits in real time.
        yield return new WaitForSecondsRealtime (0.1f);
        helpText = GameObject.Find ("helpText(Clone)");
        Destroy (helpText, 0);
        Time.timeScale = 1;
    }
    public bool QuitFlag;
    public string Lang;
    /// <summary>
    /// Sets the time scale from GameTime, which the constructor sets to 1.
    /// </summary>
    public virtual void Main () {
        Time.timeScale = GameTime;
    }
    private GameObject optionDummy;
}
