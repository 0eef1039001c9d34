/*
 * Turns the last finger movement before release into a glide. While a finger is down it keeps only
 * the latest per-frame movement. On release it picks a direction and distance from that movement
 * and starts the scroll coroutine. Each frame the coroutine eases a helper object toward the
 * target and hands the helper's position to GUI_tag_drag.move_object. This continues until the
 * scroll is stopped by name from finger_touched or stop_scroll.
 */
using UnityEngine;
using System.Collections;

public class GUI_tag_scroll : MonoBehaviour {

	GUI_Manager GUI_Manager_script;
	public float swipe_sensitivity=1;
	
	public int finger_id;
	Touch touch;
	
	public bool mouse_held_down;
	GUI_tag_drag GUI_tag_drag_script;
	
	public Transform self_transform;
	public Transform child_transform;
	
	/// <summary>
	/// The helper has the same parent as the child, so copying the child's localPosition into it
	/// keeps both in the same space.
	/// </summary>
	Transform helper_cube;
	
	Vector3 finger_recorded_position;
	Vector3 finger_current_position;
	Vector3 finger_delta_position;
	float swipe_intensity;
	string swipe_direction;
	float swipe_angle;
	
	public float amount_to_animate;
	
	void create_helper(){
		GameObject go = new GameObject();
		helper_cube = go.transform;
		helper_cube.parent = transform;
		helper_cube.name = "helper";
	}
	
	public void finger_touched(int finger_id, Vector3 finger_position){
		if(!mouse_held_down){
			mouse_held_down = true;
			this.finger_id = finger_id;
			finger_recorded_position = finger_position;
			finger_delta_position = Vector3.zero;
			StopCoroutine("scroll");
		}
	}
	
	void Start () {
		GUI_Manager_script = GameObject.Find("3_GUI_MANAGER").GetComponent<GUI_Manager>();
		GUI_tag_drag_script = GetComponent<GUI_tag_drag>();	
		self_transform = transform;
		child_transform = transform.GetChild(0);
		child_transform.GetComponent<GUI_TAGS>().scroll = true;
		create_helper();
	}

	void Update () {
		if(mouse_held_down){
            for (int i = 0; i < Input.touchCount; ++i) {
                touch = Input.touches[i];
                if (touch.fingerId == finger_id) {
                    if (touch.phase == TouchPhase.Moved) {
                        finger_moved(touch.position);
					}
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        finger_lifted();
					}
				}
			}
			if(Application.isEditor){
				finger_moved(Input.mousePosition);
				if(Input.GetMouseButtonUp(0)){
					finger_lifted();
				}
			}
		}
	}
	
	/// <summary>
	/// Only the latest frame's movement survives, because earlier moves are overwritten. The glide
	/// therefore depends on how fast the finger moved just before lifting.
	/// </summary>
	void finger_moved(Vector3 finger_position){
		finger_current_position = finger_position;
		finger_delta_position = finger_current_position - finger_recorded_position;
		finger_recorded_position = finger_position;
	}
	
	void finger_lifted(){
		swipe_detector();
		mouse_held_down = false;
	}
	
	void swipe_detector(){
		finger_recorded_position = finger_current_position - finger_delta_position;
		finger_current_position = finger_recorded_position + finger_delta_position;
		
		// Intensity is the last movement's length times resolution_factor, divided by 4 and times
		// swipe_sensitivity. A 40 pixel move with factor 1 and sensitivity 1 gives 10 units.
		swipe_intensity = Vector3.Distance(finger_recorded_position, finger_current_position)*GUI_Manager_script.resolution_factor;
		swipe_intensity = swipe_intensity/4 * swipe_sensitivity;
		
		Vector2 center = new Vector2(finger_recorded_position.x, finger_recorded_position.y);
		Vector2 targetPos = new Vector2(finger_current_position.x, finger_current_position.y); 
		
		// Calculate the angle
		swipe_angle = Mathf.Atan2((targetPos.y - center.y),(targetPos.x - center.x)) * 180 / Mathf.PI;  
		if(swipe_angle<0) swipe_angle +=360;  
		
		// The angle falls into one of four 90 degree sectors centred on the axes; a move of (10,
		// 30) is about 72 degrees and counts as up.
		if(swipe_angle>315 || swipe_angle<=45) swipe_direction = "right";
		if(swipe_angle>45 && swipe_angle<=135) swipe_direction = "up";
		if(swipe_angle>135 && swipe_angle<=225) swipe_direction = "left";
		if(swipe_angle>225 && swipe_angle<=315) swipe_direction = "down";
		
		StartCoroutine("scroll");
	}
	
	public void stop_scroll(){
		StopCoroutine("scroll");
	}
	
	IEnumerator scroll(){
		helper_cube.localPosition = child_transform.localPosition;
		
		bool exit = false;
		
		int animation_direction = 1;
		// Only the chosen axis changes: left and down subtract the intensity, right and up add it.
		if(swipe_direction == "left" || swipe_direction == "down"){
			animation_direction = -1;
		}
		
		Vector3 target = new Vector3(0, 0, 0);
		if(swipe_direction == "left" || swipe_direction == "right"){
			target = new Vector3(child_transform.localPosition.x + (swipe_intensity * animation_direction),
															    child_transform.localPosition.y,
																child_transform.localPosition.z);
		}
		if(swipe_direction == "up" || swipe_direction == "down"){
			target = new Vector3(child_transform.localPosition.x,
														child_transform.localPosition.y + (swipe_intensity * animation_direction),
														child_transform.localPosition.z);
		}
		
		int i = 0;
		while(!exit){
			// Each frame covers swipe_sensitivity/50 of the remaining gap, which is 2% at
			// sensitivity 1, so the glide slows as it nears the target.
			helper_cube.localPosition = Vector3.Lerp(helper_cube.localPosition,
																						target,
																						swipe_sensitivity/50);
			GUI_tag_drag_script.move_object(helper_cube.localPosition.x, 
																			helper_cube.localPosition.y, 
																			"Scrollable_Area_or_Scrollable_Area_and_Slider");
			yield return null;
			i++;
		}
	}
}
