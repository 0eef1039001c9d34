/*
 * Lets a finger, or the mouse in the editor, drag this object's first child relative to where the
 * touch began. The child can be clamped to its starting offset and locked to one axis.
 * finger_touched records the finger and both start positions. Update then passes that finger's
 * moves to finger_moved until it lifts. In joystick mode it also stretches and turns the
 * joystick's display toward the child.
 */
using UnityEngine;

public class GUI_tag_expand : MonoBehaviour {
	
	GUI_Manager GUI_Manager_script;
	GUI_tag_scroll GUI_tag_scroll_script;
	
	public float height;
	public float tab_height;
	public float top_margin;
	
	public Transform object_to_expand;
	public bool animation;

	public bool nested;	
	public bool background;
	
	public bool on_mouse_up;
	
	public Transform joystick;
	
	public string direction;
	public bool limited_movement;
	
	public bool joystick_controller;
	public float radius;
	float movement_radius_x;
	float movement_radius_y;
	
	public int finger_id;
	public bool mouse_held_down;
	Touch touch;
	
	public Transform self_transform;
	public Transform child_transform;
	
	Vector3 finger_recorded_position;
	Vector3 child_transform_recorded_position;
	
	Vector3 temp_vector_3;
	
	/// <summary>
	/// Ignored while a drag is active, so a second finger cannot take over. Both start positions
	/// are kept so each move adds the finger's offset to where the child started, instead of
	/// jumping the child to the finger.
	/// </summary>
	public void finger_touched(int finger_id_, Vector3 finger_position){
		if(!mouse_held_down){
			if(GUI_tag_scroll_script != null){
				GUI_tag_scroll_script.stop_scroll();
			}
			mouse_held_down = true;
			
			finger_id = finger_id_;
			finger_recorded_position = finger_position;
			
			child_transform_recorded_position = child_transform.localPosition;
		}
	}
	
	void Start () {
		GUI_tag_scroll_script = GetComponent<GUI_tag_scroll>();
		GUI_Manager_script = GameObject.Find("3_GUI_MANAGER").GetComponent<GUI_Manager>();
		self_transform = transform;
		child_transform = transform.GetChild(0);
		child_transform.GetComponent<GUI_TAGS>().expand = true;
		// The starting offset sets the clamp used by limited_movement: a child starting at (30,
		// -20) may move within -30..30 in x and -20..20 in y.
		movement_radius_x = Mathf.Abs(child_transform.localPosition.x);
		movement_radius_y = Mathf.Abs(child_transform.localPosition.y);
		tab_height = child_transform.GetComponent<tk2dTiledSprite>().dimensions.y/24f + top_margin;
		if(nested){
		}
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
	
	void finger_moved(Vector3 finger_position){
		// Screen pixels become local units through the manager's resolution factors: a 100 pixel
		// drag right with resolution_factor_x 2 moves the child 50 units from its recorded start.
		float x = child_transform_recorded_position.x + (finger_position.x - finger_recorded_position.x)/GUI_Manager_script.resolution_factor_x;
		float y = child_transform_recorded_position.y + (finger_position.y - finger_recorded_position.y)/GUI_Manager_script.resolution_factor_y;
		
		if(limited_movement){
			if(x < -movement_radius_x){
				x = -movement_radius_x;
			}
			if(x > movement_radius_x){
				x = movement_radius_x;
			}
			if(y < -movement_radius_y){
				y = -movement_radius_y;
			}
			if(y > movement_radius_y){
				y = movement_radius_y;
			}
		}
		if(direction == "x"){
			y = child_transform.localPosition.y;
		}
		if(direction == "y"){
			x = child_transform.localPosition.x;
		}
		child_transform.localPosition = new Vector3(x, y, child_transform.localPosition.z);
		
		// The joystick's first child is pushed out along its local x by that distance only while
		// it is under radius; beyond that the last value stays.
		if(Vector3.Distance(Vector3.zero, child_transform.localPosition) < radius){
			joystick.GetChild(0).localPosition = new Vector3(Vector3.Distance(Vector3.zero, child_transform.localPosition), 0, 0);
		}
		
		if(joystick_controller){				
			Vector2 center 		= new Vector2(0, 0);
			Vector2 targetPos 	= new Vector2(child_transform.localPosition.x, child_transform.localPosition.y); 	
			
			// Calculate the angle	
			float angle = Mathf.Atan2((targetPos.y - center.y),(targetPos.x - center.x)) * 180 / Mathf.PI;  
			// Atan2 gives -180..180 degrees and negatives are shifted up, so an offset of (-1, -1)
			// gives -135 and then 225.
			if(angle<0) angle +=360; 

			joystick.localEulerAngles = new Vector3(0, 0, angle);
		}
	}
	
	void finger_lifted(){		
		mouse_held_down = false;
		if(on_mouse_up){
		}
	}
}
