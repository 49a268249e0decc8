using UnityEngine;
public class Play_Script : MonoBehaviour
{
	public GameObject gameobject;
	private bool opened = false;
	/// <summary>
	/// Opens the panel once. Later clicks are ignored until the panel's close button sends "reset".
	/// </summary>
	public virtual void  OnMouseUp()
	{
		if(!opened)
		{
			gameobject.active = true;
			opened = true;
		}
	}
	public virtual void  reset()
	{
		opened = false;
	}
}
