/*
 * Drives an on-screen joystick. A touch on the collider child starts tracking, and finger movement
 * then moves that child; the joystick turns toward the child and pushes its knob out by the
 * child's distance, capped at radius. Pixel movement is converted with GUI_Manager's resolution
 * factors, so that Start must already have run. Lifting the finger returns the child, knob and
 * helper to zero.
 */
using UnityEngine;

public class GUI_joystick : MonoBehaviour {

public SR SR;
public float radius;
public Transform joystick;
public Transform joystick_helper;



public bool mouse_held_down;

int finger_id;

Touch touch;


void Start(){

	if(SR==null){
		SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
	}


	self_transform = transform;
	child_transform = self_transform.GetChild(0);
	
	// Turns on the flag that makes the child's GUI_TAGS forward touches to this script.
	child_transform.GetComponent<GUI_TAGS>().GUI_joystick = true;
	
}

void Update () {

if(mouse_held_down){

for(int i=0;i<Input.touchCount;i++){
		touch = Input.touches[i];			
	
		if(touch.fingerId == finger_id){
			if(touch.phase == TouchPhase.Moved){
				finger_moved(touch.position);
			}
			
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				finger_lifted();		
			}
		}
	}


	
	if(Application.isEditor){
		
		// In the editor the mouse position moves the stick every frame while it is held.
		finger_moved(Input.mousePosition);
		
		
		if(Input.GetMouseButtonUp(0)){
			finger_lifted();
		}
	}
	
	
	
	}
}

void finger_lifted(){
	mouse_held_down = false;
	child_transform.localPosition = new Vector3(0,0,0);
	joystick.GetChild(0).localPosition = new Vector3(0,0,0);
	joystick_helper.localPosition = new Vector3(0,0,0);
}


Vector3 finger_recorded_position;
Vector3 child_transform_recorded_position;

public void finger_touched(int finger_id_local,Vector3 finger_position){
	if(!mouse_held_down){
		
		mouse_held_down = true;
		finger_id = finger_id_local;
		
		
		finger_recorded_position = finger_position;
		child_transform_recorded_position = child_transform.localPosition;

		
		
		
	}
}

Transform self_transform;
Transform child_transform;

void finger_moved(Vector3 finger_position){
	
	temp_x = child_transform_recorded_position.x + ((finger_position.x - finger_recorded_position.x)/ SR.GUI_Manager_script.resolution_factor_x);
	temp_y = child_transform_recorded_position.y + ((finger_position.y - finger_recorded_position.y)/ SR.GUI_Manager_script.resolution_factor_y);
	
	child_transform.localPosition = new Vector3(temp_x,temp_y,0);
	
	// The knob sits on the joystick's local x axis. A child at (3,4) gives a distance of 5, which
	// is cut to 2 if radius is 2.
	joystick.GetChild(0).localPosition = new Vector3(Vector3.Distance(Vector3.zero,child_transform.localPosition),0,0);
	if(joystick.GetChild (0).localPosition.x > radius){
	joystick.GetChild (0).localPosition = new Vector3(radius,0,0);
	}
	joystick_helper.position = joystick.GetChild (0).position;


	center = new Vector2(0,0);
	targetPos = new Vector2(child_transform.localPosition.x,child_transform.localPosition.y);

	// Angle in degrees from the origin to the child; (3,4) gives about 53.13.
	swipe_angle = Mathf.Atan2(targetPos.y - center.y, targetPos.x - center.x) * 180 / Mathf.PI;

	// Maps atan2's -180 to 180 range onto 0 to 360, so (0,-1) gives -90 and then 270.
	if(swipe_angle < 0){
		swipe_angle = swipe_angle + 360;
	}

	// Turns the joystick so its x axis, and the knob on it, points toward the child.
	joystick.localEulerAngles = new Vector3(0,0,swipe_angle);

}

float temp_x;
float temp_y;

Vector2 center;
Vector2 targetPos;
float swipe_angle;
}
