/*
 * Shows a four-step countdown overlay that picks a texture by which one-second window after level
 * load the clock is in, shifted by animationInReplay seconds. Each step's image grows from a point
 * near screen centre.
 */
using UnityEngine;
public class CountDown_GUI : MonoBehaviour
{
	public int oneI = 0;
	public int secondI = 0;
	public int thirdI = 0;
	public int goSignalCount = 0;
	public Texture signalTexture1;
	public Texture signalTexture2;
	public Texture signalTexture3;
	public Texture signalTexture4;
	public int animationInReplay = 0;
	public virtual void  OnGUI()
	{
		// Each window is open at both ends, so nothing is drawn at exactly 1 to 5 seconds past the
		// offset, and nothing is drawn after 5.
		if(Time.timeSinceLevelLoad > 1+animationInReplay && Time.timeSinceLevelLoad < 2+animationInReplay)
		{
			// Each call raises oneI by four. From 0, the offsets are 0 and 0 (integer halves of 0
			// and 1), the size grows by 2 and 3, and oneI ends at 4, so growth follows OnGUI calls
			// rather than seconds.
			GUI.DrawTexture(new Rect((Screen.width * 0.45f) - (oneI++/2), (Screen.height * 0.4f) - (oneI++/2), Screen.width * 0.1f + (oneI++), Screen.height * 0.1f + (oneI++)), signalTexture1);
		}
		else
		{
			if(Time.timeSinceLevelLoad > 2+animationInReplay && Time.timeSinceLevelLoad < 3+animationInReplay)
			{
				GUI.DrawTexture(new Rect((Screen.width * 0.45f) - (secondI++/2), (Screen.height * 0.4f) - (secondI++/2), Screen.width * 0.1f + (secondI++), Screen.height * 0.1f + (secondI++)), signalTexture2);
			}
			else
			{
				if(Time.timeSinceLevelLoad > 3+animationInReplay && Time.timeSinceLevelLoad < 4+animationInReplay)
				{
					GUI.DrawTexture(new Rect((Screen.width * 0.45f) - (thirdI++/2), (Screen.height * 0.4f) - (thirdI++/2), Screen.width * 0.1f + (thirdI++), Screen.height * 0.1f + (thirdI++)), signalTexture3);
				}
				else
				{
					if(Time.timeSinceLevelLoad > 4+animationInReplay && Time.timeSinceLevelLoad < 5+animationInReplay)
					{
						GUI.DrawTexture(new Rect((Screen.width * 0.45f) - (goSignalCount++/2), (Screen.height * 0.4f) - (goSignalCount++/2), Screen.width * 0.1f + (goSignalCount++), Screen.height * 0.1f + (goSignalCount++)), signalTexture4);
					}
				}
			}
		}
	}
}
