/*
 * Scrolls the renderer's main texture downward by 0.001 texture units per second of game time.
 */
using UnityEngine;

[System.Serializable]
public class DarkSky: MonoBehaviour {
    public virtual void Update () {
        var v = Time.time * -0.001f;
        this.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0, v);
    }
}
