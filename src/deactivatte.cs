/*
 * Hides the assigned object when this object is clicked or the Android back key is released, first
 * sending reset to the object named play.
 */
using System;
using UnityEngine;

[Serializable]
public class deactivatte : MonoBehaviour
{
    public GameObject gameobject;

    public virtual void Start()
    {
    }

    public virtual void OnMouseUp()
    {
        GameObject.Find("play").SendMessage("reset");
        gameobject.active = false;
    }

    public virtual void Update()
    {
        if (UnityEngine.Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject.Find("play").SendMessage("reset");
            gameobject.active = false;
        }
    }
}
