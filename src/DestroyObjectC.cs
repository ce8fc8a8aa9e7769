/*
 * Schedules its own object's destruction from a coroutine Start: with a DestroyEffect it shows the
 * effect, waits 2.5 seconds, lets a kinematic rigidbody fall, disables the box collider and
 * destroys after 3 more seconds; otherwise after duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyObjectC : MonoBehaviour {

    public float duration;
    public GameObject DestroyEffect;

    IEnumerator Start()
    {
        if(DestroyEffect != null)
        {
            DestroyEffect.SetActive(true);
            yield return new WaitForSeconds(2.5f);
            if (GetComponent<Rigidbody>() != null && GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().useGravity = true;
            }
            GetComponent<BoxCollider>().enabled = false;
            Destroy(gameObject, 3);
        }
        else
        {
            Destroy(gameObject, duration);
        }
    }
}
