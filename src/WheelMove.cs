/*
 * Turns every wheel about z each frame while isRotate is true, and starts or stops a smoke effect
 * along with it. StartTrain and StopTrain switch the flag; instance points at the component that
 * ran Awake most recently.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WheelMove : MonoBehaviour {

    public static WheelMove instance;

    public bool isRotate;
    public Transform[] Wheels;

    public ParticleSystem smokeParticle;

	// Use this for initialization
	void Awake ()
    {
        instance = this;
    }

    public void StartTrain()
    {
        smokeParticle.Play();
        isRotate = true;
        // Ends a loop still running, so only one turns the wheels.
        StopAllCoroutines();
        StartCoroutine(WheelRotation());
    }

    public void StopTrain()
    {
        smokeParticle.Stop();
        // Clearing the flag ends WheelRotation, whose while check fails on the next frame.
        isRotate = false;
        StopCoroutine(WheelRotation());
    }

    IEnumerator WheelRotation()
    {
        while(isRotate)
        {
            for(int i =0;i<Wheels.Length;i++)
            {
                // The step is per frame, not per second: at 60 frames per second, −5 degrees
                // becomes 300 degrees per second.
                Wheels[i].Rotate(0.0f,0.0f,-5);
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
