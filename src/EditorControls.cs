/*
 * Looks up the scene's SR object by name at start when none was assigned.
 */
using UnityEngine;

public class EditorControls : MonoBehaviour
{
	public SR SR;
	bool move_left;
	bool move_right;
	bool move_forward;
	bool move_backward;
	
	void Start ()
	{
		if (SR == null) {
			SR = GameObject.Find ("Scripts_Reference").GetComponent<SR> ();
		}
	}
	
	void Update ()
	{
	}
}
