/*
 * Lowers the sibling Light's intensity by a fixed step, never below zero.
 */
using UnityEngine;

public class Flashlight : MonoBehaviour
{
    public float intensityStep = 0.25f;

    public void ReduceIntensity()
    {
        Light light = GetComponent<Light>();
        light.intensity = System.Math.Max(light.intensity - intensityStep, 0);
    }
}
