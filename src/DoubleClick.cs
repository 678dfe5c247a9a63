/*
 * Sorts left-button input into single clicks, double clicks and drags and logs each one. A single
 * click is only reported 0.25 s after release, so a second release within that window can still
 * cancel it.
 */
using UnityEngine;

[System.Serializable]
public class DoubleClick: MonoBehaviour {
    public float DoubleTime;
    public float DragTime;
    public int DragOk;
    public DoubleClick () {
        DragTime = 1f;
    }
    public virtual void Update () {
        if (Input.GetMouseButtonDown (0)) DragOk = 0;
        if (Input.GetMouseButtonUp (0)) {
            // A release at least 0.25 s after the last accepted one starts a new click. For
            // example, releases at 2.0 s and 2.2 s are 0.2 s apart and count as a double.
            if (Time.time - DoubleTime >= 0.25f) {
                if (DragOk == 0) {
                    Invoke ("SingleClick", 0.25f);
                    DoubleTime = Time.time;
                    DragTime = 1f;
                }
            } else {
                CancelInvoke ("SingleClick");
                Debug.Log ("Double OK!!");
                DoubleTime = Time.time;
                DragTime = 1f;
            }
        }
        // Holding for one second of DragTime counts as a drag, and DragOk then stops the next
        // release from scheduling a single click.
        if (Input.GetMouseButton (0)) {
            DragTime -= Time.deltaTime;
            if (DragTime <= 0) {
                Debug.Log ("Drag OK!!");
                DragTime = 1f;
                DragOk = 1;
            }
        }
    }
    public virtual void SingleClick () {
        Debug.Log ("Single OK!!");
    }
}
