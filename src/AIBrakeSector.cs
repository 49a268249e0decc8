/*
 * Trigger zone that holds AI cars near a set speed. While a collider tagged AI stays inside, it
 * fetches the AICarScript on that collider's root and brakes both rear wheels with maxBreakTorque
 * when the car is at or above minCarSpeed, releasing them below it. Leaving the zone clears the
 * brakes and both flags.
 */
using System;
using UnityEngine;
[Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIBrakeSector")]
public class AIBrakeSector : MonoBehaviour
{
    public float maxBreakTorque;
    public float minCarSpeed;
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "AI")
        {
            float currentAiSpeed = other.transform.root.GetComponent<AICarScript>().currentSpeed;
            // Runs on every stay callback, so the brakes toggle around the threshold; with
            // minCarSpeed 40, a car at 45 brakes and a car at 39 coasts.
            if (currentAiSpeed >= minCarSpeed)
            {
                other.transform.root.GetComponent<AICarScript>().inSector = true;
                other.transform.root.GetComponent<AICarScript>().wheelRR.brakeTorque = maxBreakTorque;
                other.transform.root.GetComponent<AICarScript>().wheelRL.brakeTorque = maxBreakTorque;
            }
            else
            {
                other.transform.root.GetComponent<AICarScript>().inSector = false;
                other.transform.root.GetComponent<AICarScript>().wheelRR.brakeTorque = 0;
                other.transform.root.GetComponent<AICarScript>().wheelRL.brakeTorque = 0;
            }
            // Set whichever branch ran; only OnTriggerExit clears it.
            other.transform.root.GetComponent<AICarScript>().isBreaking = true;

        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "AI")
        {
            other.transform.root.GetComponent<AICarScript>().inSector = false;
            other.transform.root.GetComponent<AICarScript>().wheelRR.brakeTorque = 0;
            other.transform.root.GetComponent<AICarScript>().wheelRL.brakeTorque = 0;
            other.transform.root.GetComponent<AICarScript>().isBreaking = false;
        }
    }
}
