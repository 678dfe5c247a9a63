/*
 * While the mouse is held, spawns a randomly spun cube every frame at the pointer, projected
 * through the Camera on this object.
 */
using System;
using UnityEngine;

[Serializable]
public class obj_create : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.GetMouseButton(0))
        {
            GameObject cube = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/cube", typeof(GameObject)));
            Vector3 _mousePosition = Input.mousePosition;
            // Depth is y / 50 but at least 7, and world y is floored at 0.5; y = 500 gives depth
            // 10, y = 200 gives 7.
            _mousePosition.z = _mousePosition.y / 50;
            if (_mousePosition.z < 7) _mousePosition.z = 7;
            Vector3 worldPosition = GetComponent<Camera>().ScreenToWorldPoint(_mousePosition);
            if (worldPosition.y < 0.5f) worldPosition.y = 0.5f;
            float r = UnityEngine.Random.value * 360;
            Debug.Log(worldPosition);
            cube.transform.position = worldPosition;
            cube.transform.Rotate(r, r, r);
        }
    }

    public virtual void Main()
    {
    }
}
