/*
 * Sits on a collider and passes the first touch on it to the handler scripts on its parent, then
 * ignores further touches until that finger lifts. Each boolean flag selects one handler type, and
 * handlers such as GUI_drag and GUI_joystick turn their own flag on in their Start. Update watches
 * the stored finger id, or the mouse button in the editor, to release the latch.
 */
using UnityEngine;

public class GUI_TAGS : MonoBehaviour {

public int layer = 1;
public int finger_id;




public bool mouse_held_down;


public bool drag;
public bool scroll;
public bool slider;
public bool button;
public bool pinch;
public bool snap;
public bool expand;
public bool btn;
public bool GUI_scrollable_area;
public bool GUI_scrollable_area_and_slider;
public bool GUI_slider;
public bool GUI_joystick;
public bool GUI_drag;

public bool solitaireCard;

Touch touch;

public Transform self_transform;
public Transform parent_transform;

/// <summary>
/// Clears the latch whenever the object is enabled again, so a tag that was disabled while held
/// takes touches once more.
/// </summary>
void OnEnable(){

mouse_held_down = false;

}

/// <summary>
/// Every flag that is set forwards the same finger id and screen position, and each expects its
/// handler component on the parent transform.
/// </summary>
public void finger_touched(int finger_id_,Vector3 finger_position){

	if(!mouse_held_down){
	
		mouse_held_down = true;
		finger_id = finger_id_;
	
		if(drag){
			
			parent_transform.GetComponent<GUI_tag_drag>().finger_touched(finger_id_,finger_position);
			
		}

		if(slider){

			parent_transform.GetComponent<GUI_tag_slider>().finger_touched(finger_id_,finger_position);
			
		}
		
		if(scroll){
			
			parent_transform.GetComponent<GUI_tag_scroll>().finger_touched(finger_id_,finger_position);
			
		}
		
		if(snap){
			
			parent_transform.GetComponent<GUI_tag_snap>().finger_touched(finger_id_,finger_position);
			
		}
		
		if(snap){
			
			parent_transform.GetComponent<GUI_tag_snap>().finger_touched(finger_id_,finger_position);
			
		}
		
		if(expand){
			
			parent_transform.GetComponent<GUI_tag_expand>().finger_touched(finger_id_,finger_position);
			
		}
		
		if(btn){
			
			parent_transform.GetComponent<GUI_tag_btn>().finger_touched(finger_id_,finger_position);
			
		}


		if(GUI_scrollable_area){
			
			parent_transform.GetComponent<GUI_scrollable_area>().finger_touched(finger_id_,finger_position);//GUI_scrollable_area
			
		}		

		if(GUI_scrollable_area_and_slider){
			
			parent_transform.GetComponent<GUI_scrollable_area_and_slider>().finger_touched(finger_id_,finger_position);
			
		}	
		
		if(GUI_slider){
			
			parent_transform.GetComponent<GUI_slider>().finger_touched(finger_id_,finger_position);
			
		}	


		if(GUI_joystick){
			
			parent_transform.GetComponent<GUI_joystick>().finger_touched(finger_id_,finger_position);
			
		}			

		if(GUI_drag){
			
			parent_transform.GetComponent<GUI_drag>().finger_touched(finger_id_,finger_position);
			
		}

		if(solitaireCard){
			
			parent_transform.GetComponent<CardNew>().finger_touched(finger_id_,finger_position);
			
		}
		
	}
	
	
}

void Start(){
	self_transform = transform;
	// finger_touched looks up every handler on this parent, so the handlers belong on the
	// collider's parent.
	parent_transform = transform.parent;
}


void Update () {

if(mouse_held_down){

	for(int i=0;i<Input.touchCount;i++){
			touch = Input.touches[i];			
		
			if(touch.fingerId == finger_id){
				// Only the touch with the recorded finger id can release the latch, so other
				// fingers ending leave it in place.
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
					finger_lifted();		
				}
			}
		}
	
	
	
	
	if(Application.isEditor && Input.GetMouseButtonUp(0)){
			finger_lifted();
	}
}


}

void finger_lifted(){

	mouse_held_down = false;
}

}
