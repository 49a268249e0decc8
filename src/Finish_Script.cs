/*
 * Logs a lose or win message when an AI- or Player-tagged collider enters this trigger.
 */
using UnityEngine;
public class Finish_Script : MonoBehaviour
{
	public virtual void  OnTriggerEnter( Collider other)
	{
		if(other.collider.tag == "AI")
		{
			Debug.Log("You Lose the Game");
		}
		if(other.collider.tag == "Player")
		{
			Debug.Log("You Win the Game");
		}
	}
}
