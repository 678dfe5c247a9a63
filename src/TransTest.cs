/*
 * Each frame tests whether a ray along the object's forward axis hits a collider within 10 units,
 * and if so draws it as a green debug line.
 */
using UnityEngine;

[System.Serializable]
public class TransTest: MonoBehaviour {
    public virtual void Start () {}
    public virtual void Update () {
        // "フォワードベクトル"がコライダーに当たっているか調べます。
        if (Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), 10)) Debug.DrawRay (transform.position, transform.TransformDirection (Vector3.forward) * 10, Color.green);
    }
}
