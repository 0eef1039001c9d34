/*
 * Links a draggable handle to one or two scroll areas. While the handle's finger is held, each
 * frame copies the handle's local position, flipped and scaled, onto the chosen axis of each
 * linked area's first child. Touching the handle stops any glide those areas have running, so the
 * glide and the handle cannot fight.
 */
using UnityEngine;

public class GUI_tag_slider : MonoBehaviour {
	public enum NoOfAxisToControl_enum {One, Two};
	public NoOfAxisToControl_enum NoOfAxisToControl;
	
	GUI_Manager GUI_Manager_script;
	
	public Transform slider_of_1;
	public Transform slider_of_2;
	
	public string axis_1;
	public string axis_2;
	
	public float axis_1_length;
	public float axis_2_length;
	
	public int finger_id;
	public bool mouse_held_down;
	
 	GUI_tag_scroll GUI_tag_scroll_script_1;
 	GUI_tag_scroll GUI_tag_scroll_script_2;
	
	Touch touch;

	float unit_factor_1;
	float unit_factor_2;
	
	public Transform child_transform;
	public Transform self_transform;
	
	public void finger_touched(int finger_id, Vector3 finger_position){
        if (!mouse_held_down) {
			if(unit_factor_1 == 0){
				// Computed once, on the first touch, from the GUI_tag_drag on this object as area
				// length over handle travel. With axis_1_length 300 and movement_radius_x 50 the
				// factor is 6. A result of zero is computed again on the next touch.
				unit_factor_1 = axis_1_length/GetComponent<GUI_tag_drag>().movement_radius_x;
				unit_factor_2 = axis_2_length/GetComponent<GUI_tag_drag>().movement_radius_y;
			}
			mouse_held_down = true;
			this.finger_id = finger_id;
			if(GUI_tag_scroll_script_1!= null){
				GUI_tag_scroll_script_1.stop_scroll();
			}
			if(GUI_tag_scroll_script_2!= null){
				GUI_tag_scroll_script_2.stop_scroll();
			}
        }
	}
	
	void Start () {
		GUI_Manager_script = GameObject.Find("3_GUI_MANAGER").GetComponent<GUI_Manager>();
		
		self_transform = transform;
		// The scroll component is read from the assigned object before the field is replaced by
		// its first child, which is the object finger_moved moves.
		GUI_tag_scroll_script_1 = slider_of_1.GetComponent<GUI_tag_scroll>();
		slider_of_1 = slider_of_1.GetChild(0);
		
		if(slider_of_2 != null){
			GUI_tag_scroll_script_2 = slider_of_2.GetComponent<GUI_tag_scroll>();
			slider_of_2 = slider_of_2.GetChild(0);
		}

		child_transform = transform.GetChild(0);
		child_transform.GetComponent<GUI_TAGS>().slider = true;
	}
	
	void Update () {
		if(mouse_held_down){
            for (int i = 0; i < Input.touchCount; ++i) {
                touch = Input.touches[i];
                if (touch.fingerId == finger_id) {
                    if (touch.phase == TouchPhase.Moved) {
                        finger_moved();
					}
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        finger_lifted();
					}
				}
			}
			if(Application.isEditor){
				finger_moved();
				if(Input.GetMouseButtonUp(0)){
					finger_lifted();
				}
			}
		}
	}
	
	/// <summary>
	/// The handle itself is never moved here. Its current position is mirrored with the sign
	/// flipped, so with factor 6 a handle at x 10 puts the area at -60.
	/// </summary>
	public void finger_moved(){
		if(axis_1 == "x"){
			slider_of_1.localPosition = new Vector3(-child_transform.localPosition.x * unit_factor_1, 
																							slider_of_1.localPosition.y, 
																							slider_of_1.localPosition.z);
		}
		if(axis_1 == "y"){
			slider_of_1.localPosition = new Vector3(slider_of_1.localPosition.x,
																							-child_transform.localPosition.y * unit_factor_1, 
																							slider_of_1.localPosition.z);
		}
		
		if(axis_2 == "x"){
			slider_of_2.localPosition = new Vector3(-child_transform.localPosition.x * unit_factor_2, 
																							slider_of_2.localPosition.y,
																							slider_of_2.localPosition.z);
		}
		if(axis_2 == "y"){
			slider_of_2.localPosition = new Vector3(slider_of_2.localPosition.x,
																							-child_transform.localPosition.y * unit_factor_2,
																							slider_of_2.localPosition.z);
		}
	}
	
	void finger_lifted(){
		mouse_held_down = false;
	}
}
