/*
 * Moves the object down 0.01 units along its own y axis every frame, and puts it back at world y =
 * -10 once it falls below -20.
 */
using UnityEngine;

[System.Serializable]
public class Time_Rider: MonoBehaviour {
    public virtual void Update () {
        this.transform.Translate (0, -0.01f, 0);
        if (this.transform.position.y < -20) {
            Vector3 pos = this.transform.position;
            pos.y = -10;
            this.transform.position = pos;
        }
    }
}
