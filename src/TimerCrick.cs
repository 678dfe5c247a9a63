/*
 * Destroys its object once this frame's deltaTime times the frame count reaches rimit. At a steady
 * 60 fps that is about 60 frames.
 */
using UnityEngine;

[System.Serializable]
public class TimerCrick: MonoBehaviour {
    public float rimit;
    public int i;
    public TimerCrick () {
        rimit = 1;
        i = 1;
    }
    public virtual void Update () {
        if (rimit - Time.deltaTime * i <= 0) Destroy (this.gameObject);
        i++;
    }
}
