/*
 * Removes its object when deltaTime times the number of frames so far reaches rimit, which is
 * roughly rimit seconds at a steady frame rate.
 */
using UnityEngine;

[System.Serializable]
public class TimerPush: MonoBehaviour {
    public float rimit;
    public int i;
    public TimerPush () {
        rimit = 1;
        i = 1;
    }
    public virtual void Update () {
        if (rimit - Time.deltaTime * i <= 0) Destroy (this.gameObject);
        i++;
    }
}
