using UnityEngine;

[System.Serializable]
public class billboard: MonoBehaviour {
    public GameObject Target;
    public bool Y_Only;
    public virtual void Update () {
        var check = true;
        var P = Target.transform.position;
        transform.LookAt (P);
        if (Y_Only == check) {
            var t = 0;
            var t2 = this.transform.eulerAngles;
            var t3 = t2.x = t;
            var t4 = this.transform.eulerAngles = t2;
            
            var t11 = 0;
            var t12 = this.transform.eulerAngles;
            var t13 = t12.z = t11;
            var t14 = this.transform.eulerAngles = t12;
        }
    }
}
