/*
 * Shows the car stored under Car and paints it with the material stored under selectedWheel.
 */
using System;
using UnityEngine;
[Serializable]
public class SetSelectedCar : MonoBehaviour
{
    public Material[] colors;
    public GameObject[] cars;
    private int carIndex;
    private int wheelIndex;
    public void Start()
    {
        carIndex = PlayerPrefs.GetInt("Car", 0);
        wheelIndex = PlayerPrefs.GetInt("selectedWheel", 3);
        cars[carIndex].SetActive(true);
        // Every child of the car's first child gets colors[wheelIndex]; missing keys give car 0
        // and material 3.
        for (int i = 0; i < cars[carIndex].gameObject.transform.GetChild(0).childCount; i++)
            cars[carIndex].gameObject.transform.GetChild(0).GetChild(i).renderer.material = colors[wheelIndex];
    }
}
