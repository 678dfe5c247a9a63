using UnityEngine;

[System.Serializable]
public class fire_d: MonoBehaviour {
    public float timeOut;
    public bool detachChildren;
    public fire_d () {
        timeOut = 1.0f;
    }
    public virtual void Awake () {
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
        GameObject.DestroyObject (this.transform.parent.gameObject, 3);
    }
    public virtual void Destroy60 () {
        this.GetComponent<ParticleSystem> ().enableEmission = false;
        GameObject.DestroyObject (this.transform.gameObject, 3);
        var activemaki = this.transform.parent.gameObject;
        var aaa = (GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/fire001"));
        aaa.transform.position = activemaki.transform.position;
        aaa.transform.parent = activemaki.transform;
    }
    public virtual void Update () {
        var activemaki = this.transform.parent.gameObject;
        if (activemaki.transform.parent.gameObject.transform.localScale.y < 0.51f) {
            this.GetComponent<ParticleSystem> ().enableEmission = false;
            GameObject.DestroyObject (this.gameObject, 3);
        }
    }
}
