/*
 * Carries public marker fields for other scripts to read and set; its own Start and Update do
 * nothing.
 */
using UnityEngine;

public class tags : MonoBehaviour
{
	// General
	public bool animating = false;
	public bool expandible_area_background = false;
	public int expandible_area_id = 0;
	public Transform expandible_tab_transform;

	void Start ()
	{
	
	}
	

	void Update ()
	{
	
	}

}
