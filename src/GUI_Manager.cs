/*
 * Turns screen touches, and left mouse presses in the editor, into ray hits on GUI colliders and
 * hands each hit to that collider's GUI_TAGS component. Update decides which presses count, and
 * finger_touched_screen spaces them out by touchInterval and casts from SelfCam. Start has to run
 * first, because it fills SelfCam and the resolution factors that other scripts read.
 */
using UnityEngine;

public class GUI_Manager : MonoBehaviour {

public SR SR;


void Start(){

	if(SR==null){
		SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
	}

		// Divides 1280 by width plus height, so an 800x480 screen gives 1 and larger screens give
		// values below 1.
		resolution_factor = (float)1280/ (Screen.width + Screen.height);
	
	
	

	// Divides by 800 on the long side and 480 on the short side. An 800x480 landscape screen
	// therefore gets 40 pixels per unit on both axes, and 1600x960 gets 80.
	if(Screen.width > Screen.height){
		resolution_factor_x = 40 * ((float)Screen.width/800);
		resolution_factor_y = 40 * ((float)Screen.height/480);
	}else{
		resolution_factor_x = 40 * ((float)Screen.width/480);
		resolution_factor_y = 40 * ((float)Screen.height/800);
	}
	
	
	// Expects a Camera on this same object, since every ray is cast from it.
	SelfCam = this.GetComponent< Camera>();
	
}



public float resolution_factor_x;
public float resolution_factor_y;

[HideInInspector]
public RaycastHit hit = new RaycastHit();
private Ray ray;
private Touch touch;
[HideInInspector]
public float resolution_factor;
/// <summary>
/// Bit mask that selects only layer 8 for the first raycast.
/// </summary>
private int layerMask = 1 << 8;

public float touchInterval;

bool mouse_held_down;

public Renderer tk2d_textmesh_Renderer;

public Camera SelfCam;

GUI_TAGS GUI_TAGS_script;
Transform collided_object;
void Update () {
	if(Input.touchCount > 0){
	
		for(int i=0;i<Input.touchCount;i++){
	
			touch = Input.touches[i];	
		
			// A new press is sent on only while no finger is marked held, and any touch that ends
			// or is cancelled clears that mark.
			if(touch.phase == TouchPhase.Began && !mouse_held_down){
				finger_touched_screen(touch.position,touch.fingerId);
				
				mouse_held_down = true;
			}
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				mouse_held_down = false;
			}
		
		}
	
	}
	
	if(Application.isEditor && Input.GetMouseButtonDown(0)){
		
		finger_touched_screen(Input.mousePosition,0);
		
		
		mouse_held_down = true;
	}
	
	
}//main


float RecordedTime;
bool GUIElementDetected;


int layerMask_1 = 1 << 9;
int layerMask_2 = 1 << 10;


GUI_TAGS GUI_TAGS_script_1;
Transform collided_object_1;

void finger_touched_screen(Vector3 finger_position,int finger_id){
	// Measured in real time since startup, so a change of time scale does not affect it; presses
	// closer together than touchInterval seconds are dropped.
	if(Time.realtimeSinceStartup - RecordedTime > touchInterval){
		RecordedTime = Time.realtimeSinceStartup;
		GUIElementDetected = false;
		
			ray = SelfCam.ScreenPointToRay(finger_position);			
	
		if(Physics.Raycast(ray, out hit, 200 ,layerMask)){
			collided_object = hit.collider.transform;	
			GUI_TAGS_script = collided_object.GetComponent<GUI_TAGS>();
			
			if(GUI_TAGS_script!=null){
				GUI_TAGS_script.finger_touched(finger_id,finger_position);
				GUIElementDetected = true;
				
			}
			
		}
		
		
		ray = SelfCam.ScreenPointToRay(finger_position);
		
		// A second cast on layer 9, so one touch can reach one tag on each layer.
		if(Physics.Raycast(ray, out hit, 200,layerMask_1)){
			collided_object_1 = hit.collider.transform;	
			GUI_TAGS_script_1 = collided_object_1.GetComponent<GUI_TAGS>();
			
			if(GUI_TAGS_script_1!=null){
				GUI_TAGS_script_1.finger_touched(finger_id,finger_position);
				GUIElementDetected = true;
				
			}
			
		}

		
		
		
	}//RecordedTime
	
}

}
