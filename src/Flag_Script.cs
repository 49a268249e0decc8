using UnityEngine;
public class Flag_Script : MonoBehaviour
{
	public GUITexture flag_guitexture;
	public Texture2D[] flages_texture2d;
	/// <summary>
	/// Sent by FlagSelector once it has saved a new choice: shows the player's saved flag.
	/// </summary>
	public virtual void  resetflage()
	{
		flag_guitexture.texture = flages_texture2d[PlayerPrefs.GetInt("playerteam")];
	}
}
