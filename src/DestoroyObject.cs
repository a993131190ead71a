/*
 * Destroys the GameObject it is attached to after the number of seconds in time, counted from
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestoroyObject : MonoBehaviour
{
    public int time;
    void Start()
    {
        StartCoroutine(DestroyAfterTime());
    }

    IEnumerator DestroyAfterTime()
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

}
