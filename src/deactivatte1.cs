/*
 * Hides the assigned object when this object is clicked or the Android back key is released,
 * without sending any reset message.
 */
using System;
using UnityEngine;

[Serializable]
public class deactivatte1 : MonoBehaviour
{
    public GameObject gameobject;

    public virtual void Start()
    {
    }

    public virtual void OnMouseUp() => gameobject.active = false;

    public virtual void Update()
    {
        if (UnityEngine.Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)) gameobject.active = false;
    }
}
