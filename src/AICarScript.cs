using System;
using UnityEngine;
/// <summary>
/// The script on the root of every computer car. AIBrakeSector reads its speed and sets its brakes.
/// </summary>
[Serializable]
public class AICarScript : MonoBehaviour
{
    public float currentSpeed;
    public bool inSector;
    public WheelCollider wheelRL;
    public WheelCollider wheelRR;
    public bool isBreaking;
}
