/*
 * Hides the Player and Oponenet objects once, when the scene starts.
 */
using System;
using UnityEngine;

[Serializable]
public class Loading : MonoBehaviour
{
    public GameObject Player;

    public GameObject Oponenet;

    public virtual void Start()
    {
        Player.active = false;
        Oponenet.active = false;
    }
}
