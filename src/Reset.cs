/*
 * Draws a Reset button in the top-left corner that reloads the scene named "test".
 */
using UnityEngine;

[System.Serializable]
public class Reset: MonoBehaviour {
    public virtual void OnGUI () {
        if (GUI.Button (new Rect (10, 10, 120, 100), "Reset")) Application.LoadLevel ("test");
    }
}
