/*
 * Each frame casts a ray from the main camera through the mouse pointer and stores the object
 * whose collider is hit within 10 units, or null.
 */
using UnityEngine;

[System.Serializable]
public class SelectedWithMouseScript: MonoBehaviour {
    /// <summary>
    /// The field is static, so every instance writes the same slot and any script can read it.
    /// </summary>
    [System.NonSerialized]
    public static GameObject selectedGameObject;
    
    public virtual void Update () {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
        if (Physics.Raycast (ray, out hit, 10f)) {
            selectedGameObject = hit.collider.gameObject;
            
        } else {
            selectedGameObject = null;
        }
    }
}
