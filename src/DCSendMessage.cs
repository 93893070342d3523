/*
 * Forwards a method name to target via SendMessage; a target without that method is ignored
 * instead of raising an error.
 */
using UnityEngine;

public class DCSendMessage : MonoBehaviour {

	public GameObject target;

	public void SendMessageToTarget( string msg )
	{
		target.SendMessage( msg, SendMessageOptions.DontRequireReceiver );
	}
}
