/*
 * Draws three full-width, 100-pixel-tall buttons that hide, show or refresh the ad through
 * AdMobManager.instance.
 */
using UnityEngine;

[System.Serializable]
public class Sample: MonoBehaviour {
    public virtual void OnGUI () {
        var i = 0;
        var x = 0f;
        
        // i++ places the rows at y = 0, 100 and 200.
        if (GUI.Button (new Rect (x, (i++)*100, Screen.width, 100), "Hide Ad")) AdMobManager.instance.hide ();
        if (GUI.Button (new Rect (x, (i++)*100, Screen.width, 100), "Show Ad")) AdMobManager.instance.show ();
        if (GUI.Button (new Rect (x, (i++)*100, Screen.width, 100), "Refresh Ad")) AdMobManager.instance.refresh ();
        
    }
}
