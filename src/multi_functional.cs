/*
 * Moves a camera rig in response to physics events on this object. While a trigger overlaps, it
 * pushes the parent forward and lengthens the child. A collision starts bring_camera_close, which
 * eases this object forward and then hands over to take_camera_far. Leaving a trigger starts
 * take_camera_far.
 */
using UnityEngine;
using System.Collections;

public class multi_functional : MonoBehaviour {

	
	public SR SR;

	public functionality_enum functionality;

	// Use this for initialization
	void Start () {
	
		if (SR == null) {
			SR  = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}

		// GetChild(0) needs at least one child, and the event handlers use these cached
		// transforms, so they depend on Start having run.
		self_transform = transform;
		child_transform = self_transform.GetChild(0);
		parent_transform = self_transform.parent;

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerStay (Collider other) {

		parent_transform.Translate(0,0,0.1f);
		// Subtracting a negative z adds 0.1, so the child's z scale grows on every physics step of
		// the overlap, with no cap here.
		child_transform.localScale-=new Vector3(0,0,-0.1f);

		// String-based StopCoroutine only stops coroutines that were started by name, which is how
		// both of these are started.
		StopCoroutine("take_camera_far");

		print(Time.time);

	}

	void OnCollisionEnter (Collision other) {
		
		StopCoroutine("take_camera_far");
		StartCoroutine("bring_camera_close");

		
	}

	void OnTriggerExit (Collider other) {

		StartCoroutine("take_camera_far");
		print(Time.time);


	}
	


	private Transform self_transform, child_transform, parent_transform;

	private float close_up_distance;
	private float distance_covered;
	private float time_for_covering_distance;

	private bool camera_coming_close;

	/// <summary>
	/// Moves at 0.2/2.5 = 0.08 units per second for 2.5 seconds, and only while local z is below
	/// -1.
	/// </summary>
	public IEnumerator bring_camera_close () {

		camera_coming_close = true;

		close_up_distance = 0.2f;

		distance_covered = 0;

		time_for_covering_distance = 2.5f;

		while (distance_covered < close_up_distance) {
		
			distance_covered += (close_up_distance/time_for_covering_distance) * Time.deltaTime;

			if (self_transform.localPosition.z < -1) {
			
				self_transform.localPosition += new Vector3(0,0,(close_up_distance/time_for_covering_distance) * Time.deltaTime);

			}

			yield return null;			

		}

		// distance_covered ends at or above 0.2, so this adds zero or a negative amount that takes
		// back the last frame's overshoot.
		if (self_transform.localPosition.z < -1) {
			
			self_transform.localPosition += new Vector3(0,0,close_up_distance - distance_covered);
			
		}

		camera_coming_close = false;

		yield return new WaitForSeconds(1);

		StartCoroutine("take_camera_far");

	}


	
	public IEnumerator take_camera_far () {

		// Runs once rather than looping: after half a second it makes a single 0.1 step.
		yield return new WaitForSeconds(0.5f);


		parent_transform.Translate(0,0,0.1f);

		
		if (child_transform.localScale.z < 2) {

			child_transform.localScale+=new Vector3(0,0,0.1f);

		}


		// The check reads the parent's position but moves the child.
		if (parent_transform.localPosition.z < -1) {
			
			child_transform.localPosition+=new Vector3(0,0,0.1f);
			
		}
		
	}



	public enum functionality_enum {Camera_follow_target}


}
