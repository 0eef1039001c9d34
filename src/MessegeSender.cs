/*
 * Forwards one of three configured method names to this GameObject through SendMessage, or invokes
 * ev1, each from a parameterless public method.
 */
using UnityEngine;
using UnityEngine.Events;


public class MessegeSender : MonoBehaviour
{
	public string message;
	public string message1;
	public string message2;
	public UnityEvent ev1;

	public void sendMsg ()
	{
		transform.SendMessage (message);
	}

	public void sendMsg1 ()
	{
		transform.SendMessage (message1);
	}

	public void sendMsg2 ()
	{
		transform.SendMessage (message2);
	}

	public void invokeEv1 ()
	{
		ev1.Invoke ();
	}
}
