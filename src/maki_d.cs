/*
 * Runs on each log: plays a collision sound, shrinks and brightens while a fire object sits under
 * its fire_trigger child, and near half size swaps itself for the matching _deth prefab. A log
 * that falls below local y -5 is removed.
 */
using System;
using UnityEngine;

[Serializable]
public class maki_d : MonoBehaviour
{
    // Exported variables
    public AudioClip SE01;
    public AudioClip SE02;

    public virtual void DestroyNow()
    {
        // Removes the log after a three-second delay.
        UnityEngine.Object.Destroy(gameObject, 3);
    }

    public virtual void Destroy10()
    {
        // Removes the log at once; the swap in Update uses it.
        UnityEngine.Object.Destroy(gameObject, 0);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        GameObject target = collision.gameObject;

        // Hitting another log plays SE01 at half volume over any playing sound, and any other
        // contact restarts SE02 on the source.
        if (target.name == "maki001(Clone)" || target.name == "maki002(Clone)" || target.name == "maki003(Clone)")
            GetComponent<AudioSource>().PlayOneShot(SE01, 0.5f);
        else
        {
            GetComponent<AudioSource>().clip = SE02;
            GetComponent<AudioSource>().Play();
        }
    }

    public virtual void Update()
    {
        // Getting smaller
        if (transform.localScale.x > 0.5f)
            if (transform.Find("fire_trigger/fire001(Clone)") || transform.Find("fire_trigger/fire002(Clone)") || transform.Find("fire_trigger/fire_L(Clone)"))
            {
                // Each axis loses 0.003 per second of game time, so scale 1 reaches 0.5 in about
                // 167 s at timeScale 1 and about 33 s at 5; the colour gains i per channel and 1
                // alpha each frame.
                float i = Time.deltaTime * 0.006f;
                transform.localScale = transform.localScale - new Vector3(i / 2, i / 2, i / 2);
                GetComponent<Renderer>().material.color = GetComponent<Renderer>().material.color + (Color) new Vector4(i, i, i, 1);
            }

        if (transform.localPosition.y < -5)
            UnityEngine.Object.Destroy(gameObject, 0);

        // Self-Destructing
        if (transform.localScale.y < 0.505f)
        {
            GameObject vanish = null;
            if (name == "maki002(Clone)")
            {
                vanish = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki002_deth"));
                vanish.transform.position = transform.position;
                vanish.transform.rotation = transform.rotation;
                vanish.GetComponent<Renderer>().material.color = vanish.GetComponent<Renderer>().material.color + (Color) new Vector4(1, 1, 1, 1);
                Destroy10();
            }
            else if (name == "maki003(Clone)")
            {
                vanish = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki003_deth"));
                vanish.transform.position = transform.position;
                vanish.transform.rotation = transform.rotation;
                vanish.GetComponent<Renderer>().material.color = vanish.GetComponent<Renderer>().material.color + (Color) new Vector4(1, 1, 1, 1);
                Destroy10();
            }
            else
            {
                vanish = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Resources.Load("Prefabs/maki001_deth"));
                vanish.transform.position = transform.position;
                vanish.transform.rotation = transform.rotation;
                vanish.GetComponent<Renderer>().material.color = vanish.GetComponent<Renderer>().material.color + (Color) new Vector4(1, 1, 1, 1);
                Destroy10();
            }
        }

    }

    public virtual void Main()
    {
    }
}
