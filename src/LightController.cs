/*
 * Blinks the attached Light: each Update starts LightOn or LightOff according to objectActive, and
 * each coroutine sets the light's enabled state, waits lightTimer seconds, then flips
 * objectActive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightController : MonoBehaviour
{
    float lightTimer = 5f;
    bool objectActive = true;

    Light light;

    // Start is called before the first frame update
    void Start()
    {
        // Update dereferences light, so the object must carry a Light component.
        light = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        if (objectActive)
        {
            StartCoroutine(LightOn());
        }
        else
        if(!objectActive)
        {
            StartCoroutine(LightOff());
        }
    }

    IEnumerator LightOn()
    {
        light.enabled = true;
        yield return new WaitForSeconds(lightTimer);
        objectActive = false;
    }

    IEnumerator LightOff()
    {
        light.enabled = false;
        yield return new WaitForSeconds(lightTimer);
        objectActive = true;
    }
}
