using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class setFalse : MonoBehaviour
{
    int value;

    void Start()
    {

        value = Random.Range(0, 5);
        StartCoroutine(setObjectFalse(value));
    }

    IEnumerator setObjectFalse(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
