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
        var t2 = Time.deltaTime * i;
        var t5 = rimit - t2;
        if (t5 <= 0) Destroy (this.gameObject);
        i++;
    }
}
