/*
 * Runs a garage screen where the player picks one of four wheel materials and steps through car
 * objects. The wheel choice and car index persist in PlayerPrefs as "selectedWheel" (default 3)
 * and "Car". OnGUI draws the swatches, lays invisible buttons over them and over the left and
 * right arrows, then highlights the saved wheel's rect.
 */
using UnityEngine;
public class Gardge_GUI : MonoBehaviour
{
	private Rect[] rects;
	public Texture blackWheel;
	public Texture blueWheel;
	public GameObject[] cars;
	private int selectedIndex1 = 0;
	private int selectedIndex2 = 4;
	public Texture selectTexture;
	public Texture selectWheelTexture;
	public Material[] colors;
	public float x = 0;
	public float y = 0;
	public GUIStyle emptyStyle;
	public Texture yellowWheel;
	public Texture redWheel;
	private int carIndex = 0;
	private float SW = Screen.width;
	private float SH = Screen.height;
	public virtual void  Start()
	{
		// Square swatches sit in a row, and rect index i matches colors index i as used by
		// setWheelShape.
		rects = new Rect[4];
		rects[0] = new Rect(Screen.width * 0.2f, Screen.height * 0.13f, Screen.width * 0.085f, Screen.width * 0.085f);
		rects[1] = new Rect(Screen.width * 0.4f, Screen.height * 0.13f, Screen.width * 0.085f, Screen.width * 0.085f);
		rects[2] = new Rect(Screen.width * 0.6f, Screen.height * 0.13f, Screen.width * 0.085f, Screen.width * 0.085f);
		rects[3] = new Rect(Screen.width * 0.8f, Screen.height * 0.13f, Screen.width * 0.085f, Screen.width * 0.085f);
		// Because carIndex starts at 0, only cars[0] gets the saved wheel here, and which cars are
		// active is left unchanged.
		for(var j = 0; j < cars[carIndex].gameObject.transform.GetChild(0).childCount; j++)
		{
			cars[carIndex].gameObject.transform.GetChild(0).GetChild(j).renderer.material = colors[PlayerPrefs.GetInt("selectedWheel", 3)];
		}
	}
	public virtual void  setTexture()
	{
		GUI.DrawTexture(rects[0], redWheel);
		GUI.DrawTexture(rects[1], blueWheel);
		GUI.DrawTexture(rects[2], yellowWheel);
		GUI.DrawTexture(rects[3], blackWheel);
	}
	public virtual void  setWheelShape( int wheelIndex)
	{
		for(var j = 0; j < cars[carIndex].gameObject.transform.GetChild(0).childCount; j++)
		{
			// Every renderer under the car's first child gets the same material.
			cars[carIndex].gameObject.transform.GetChild(0).GetChild(j).renderer.material = colors[wheelIndex];
		}
		PlayerPrefs.SetInt("selectedWheel", wheelIndex);
	}
	public virtual void  setClick()
	{
		// An empty label with emptyStyle makes each button an invisible click area over a swatch
		// drawn by setTexture.
		if(GUI.Button(rects[0], string.Empty, emptyStyle))
		{
			selectedIndex2 = 0;
			setWheelShape(selectedIndex2);
		}
		if(GUI.Button(rects[1], string.Empty, emptyStyle))
		{
			selectedIndex2 = 1;
			setWheelShape(selectedIndex2);
		}
		if(GUI.Button(rects[2], string.Empty, emptyStyle))
		{
			selectedIndex2 = 2;
			setWheelShape(selectedIndex2);
		}
		if(GUI.Button(rects[3], string.Empty, emptyStyle))
		{
			selectedIndex2 = 3;
			setWheelShape(selectedIndex2);
		}
		if(GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.4f, Screen.width * 0.085f, Screen.width * 0.085f), string.Empty, emptyStyle))
		{
			preCar();
		}
		if(GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.4f, Screen.width * 0.085f, Screen.width * 0.085f), string.Empty, emptyStyle))
		{
			nextCar();
		}
	}
	public virtual void  nextCar()
	{
		// The index stops at the last car, so pressing next at the end reapplies that car.
		if(carIndex < cars.Length - 1)
		{
			carIndex++;
		}
		// The shown car gets the saved wheel material.
		for(var i = 0; i < cars.Length; i++)
		{
			cars[i].SetActive(false);
		}
		// All cars are deactivated first, so only the car at carIndex stays active.
		cars[carIndex].SetActive(true);
		setWheelShape(PlayerPrefs.GetInt("selectedWheel", 3));
		PlayerPrefs.SetInt("Car", carIndex);
	}
	public virtual void  preCar()
	{
		if(carIndex > 0)
		{
			carIndex--;
		}
		for(var i = 0; i < cars.Length; i++)
		{
			cars[i].SetActive(false);
		}
		cars[carIndex].SetActive(true);
		setWheelShape(PlayerPrefs.GetInt("selectedWheel", 3));
		PlayerPrefs.SetInt("Car", carIndex);
	}
	public virtual void  OnGUI()
	{
		setTexture();
		setClick();
		// This is drawn last so the highlight sits over the swatches, and the saved value must be
		// 0 to 3 to index rects.
		GUI.DrawTexture(rects[PlayerPrefs.GetInt("selectedWheel", 3)], selectWheelTexture);
	}
}
