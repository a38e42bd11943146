/*
 * Deactivates this object after a random whole-number delay of 0 to 4 seconds, picked once in
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class setFalse : MonoBehaviour
{
    int delay;

    void Start()
    {

        delay = Random.Range(0, 5);
        StartCoroutine(setObjectFalse(delay));
    }

    IEnumerator setObjectFalse(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
