/*
 * Slides the object 0.01 units along its local x axis every frame, so its speed depends on the
 * frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class maki_move : MonoBehaviour
{
    public virtual void Update()
    {
        transform.Translate(0.01f, 0, 0);
    }

    public virtual void Main()
    {
    }
}
