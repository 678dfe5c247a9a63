/*
 * Turns the object every frame to face Target. With Y_Only set, it then zeroes the x and z Euler
 * angles, so only the turn about the vertical axis remains.
 */
using UnityEngine;

[System.Serializable]
public class billboard: MonoBehaviour {
    public GameObject Target;
    public bool Y_Only;
    public virtual void Update () {
        transform.LookAt (Target.transform.position);
        if (Y_Only) {
            var angles = this.transform.eulerAngles;
            angles.x = 0;
            this.transform.eulerAngles = angles;
            
            angles = this.transform.eulerAngles;
            angles.z = 0;
            this.transform.eulerAngles = angles;
        }
    }
}
