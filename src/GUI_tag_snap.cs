/*
 * Moves a target toward the point touched on this object. finger_touched raycasts the touch onto
 * layer 8 within 60 units, places a helper there and restarts the snapping coroutine. The
 * coroutine eases toward the helper each frame until the finger lifts. In Normal mode the target's
 * world position moves; in Slider_BG mode a second helper moves instead, and its local position is
 * passed to the target's GUI_tag_drag.
 */
using UnityEngine;
using System.Collections;

public class GUI_tag_snap : MonoBehaviour {
	
	public enum funtionality_enum {Normal, Slider_BG};
	public funtionality_enum funtionality;
	
	GUI_Manager GUI_Manager_script;
    Touch touch;
	RaycastHit hit;
	int layerMask = 1 << 8;
    Ray ray;
	
	public int finger_id;
	public bool mouse_held_down;
	
	Transform helper_cube;
	Transform helper_cube_2;
	
	public float snapping_speed=5;
	public Transform object_to_snap;
	
	public Transform child_transform;
	public Transform self_transform;
	
	void create_helper(){
		GameObject go = new GameObject();
		helper_cube = go.transform;
		helper_cube.parent = transform;
		helper_cube.name = "helper";
		GameObject go2 = new GameObject();
		helper_cube_2 = go2.transform;
		helper_cube_2.parent = transform;
		helper_cube_2.name = "helper";
	}
	
	public void finger_touched(int finger_id, Vector3 finger_position){
		if(!mouse_held_down){
			mouse_held_down = true;
			this.finger_id = finger_id;
			
            ray = Camera.main.ScreenPointToRay(finger_position);
			// On a miss the helper keeps its last point, so the target heads back toward the
			// previous spot.
			if(Physics.Raycast(ray, out hit, 60, layerMask)){
				helper_cube.position = hit.point;
			}
			
			StopCoroutine("snapping");
			StartCoroutine("snapping");
		}
	}
	
	void Start () {
		GUI_Manager_script = GameObject.Find("3_GUI_MANAGER").GetComponent<GUI_Manager>();
		create_helper();
		self_transform = transform;
		child_transform = transform.GetChild(0);
		child_transform.GetComponent<GUI_TAGS>().snap = true;
	}
	
	void Update () {
		// Only release (or a cancelled touch) is watched; the position used is the one given to
		// finger_touched.
		if(mouse_held_down){
            for (int i = 0; i < Input.touchCount; ++i) {
                touch = Input.touches[i];
                if (touch.fingerId == finger_id) {
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                        finger_lifted();
					}
				}
			}
			if(Application.isEditor){
				if(Input.GetMouseButtonUp(0)){
					finger_lifted();
				}
			}
		}
	}
	
	void finger_lifted(){
		StopCoroutine("snapping");
		mouse_held_down = false;
	}
	
	IEnumerator snapping(){
		GUI_tag_drag slider_target_GUI_tag_drag_script = object_to_snap.GetComponent<GUI_tag_drag>();
		
		if(funtionality == funtionality_enum.Slider_BG){
			// Parenting the second helper to the target's first child, zeroing it and parenting it
			// back keeps its world position. It ends up on that child but in the target's own
			// space.
			helper_cube_2.parent = object_to_snap.GetChild(0);
			helper_cube_2.localPosition = new Vector3(0, 0, 0);
			helper_cube_2.parent = object_to_snap;
			slider_target_GUI_tag_drag_script.stop_target_swipe();
		}
		
		int i = 0;
		while(true){
			if(funtionality == funtionality_enum.Normal){
				// Each frame covers snapping_speed/20 of the gap, 25% at the default speed of 5.
				object_to_snap.position = Vector3.Lerp(object_to_snap.position,
																							helper_cube.position,
																							snapping_speed/20);
			}
			if(funtionality == funtionality_enum.Slider_BG){
				helper_cube_2.position = Vector3.Lerp(helper_cube_2.position,
																							helper_cube.position,
																							snapping_speed/20);
				
				slider_target_GUI_tag_drag_script.move_object(helper_cube_2.localPosition.x, 
																											helper_cube_2.localPosition.y, 
																											"Slider");
			}
			yield return null;
		i++;
		}
	}
}
