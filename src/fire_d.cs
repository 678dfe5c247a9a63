/*
 * Controls a fire particle effect that sits under a fire trigger object. After timers run out, or
 * when the trigger's parent shrinks, it stops emission and removes the objects 3 s later. An
 * object named fire_L(Clone) replaces itself with a fresh fire001 after 60 s.
 */
using UnityEngine;

[System.Serializable]
public class fire_d: MonoBehaviour {
    public float timeOut;
    public bool detachChildren;
    public fire_d () {
        timeOut = 1.0f;
    }
    public virtual void Awake () {
        // Every instance runs DestroyNow once timeOut has passed (1 s unless set otherwise).
        Invoke ("DestroyNow", timeOut);
    }
    public virtual void Start () {
        if (this.name == "fire_L(Clone)") Invoke ("Destroy60", 60);
    }
    public virtual void StopNow () {}
    public virtual void DestroyNow () {
        if (detachChildren) {
            this.transform.DetachChildren ();
        }
        this.GetComponent<ParticleSystem> ().enableEmission = false;
        // Removing the parent also removes this child. detachChildren first frees this object's
        // own children, so they are not destroyed with it.
        GameObject.DestroyObject (this.transform.parent.gameObject, 3);
    }
    public virtual void Destroy60 () {
        this.GetComponent<ParticleSystem> ().enableEmission = false;
        GameObject.DestroyObject (this.transform.gameObject, 3);
        var fireTrigger = this.transform.parent.gameObject;
        // The replacement is placed at the fire trigger and parented to it, so the trigger keeps a
        // fire after this one is gone.
        var newFire = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/fire001"));
        newFire.transform.position = fireTrigger.transform.position;
        newFire.transform.parent = fireTrigger.transform;
    }
    public virtual void Update () {
        var fireTrigger = this.transform.parent.gameObject;
        // Once the trigger's parent is scaled below 0.51 on y, emission stops and this object is
        // removed 3 s later.
        if (fireTrigger.transform.parent.localScale.y < 0.51f) {
            this.GetComponent<ParticleSystem> ().enableEmission = false;
            GameObject.DestroyObject (this.gameObject, 3);
        }
    }
}
