/*
 * Lets a solitaire card be dragged by a finger, or by the mouse in the editor. Start flags the
 * GUI_TAGS on the first child so that touches on it reach finger_touched here. That call records
 * the finger's and the card's starting positions, and Update then moves the card while held and
 * stores where the finger lifted. The dragged transform is this object, not the collider child.
 */
using UnityEngine;

public class GUI_drag : MonoBehaviour {

public SR SR;


public enum direction_enum {Horizontal, Vertical, Both};
public direction_enum direction = direction_enum.Both;


bool horizontal;
bool vertical;


bool mouse_held_down;
int finger_id;

Transform self_transform;
Transform child_transform;

Vector3 finger_recorded_position;
[HideInInspector]
public Vector3 FingerLiftedPosition;
Vector3 child_transform_recorded_position;

Card Card;

Touch touch;

void Start(){		//		SCRIPTS REFERENCE
	if(SR==null){
		SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
	}

	self_transform = transform;
	
	child_transform = self_transform.GetChild(0);
	
	// Expects a GUI_TAGS component on the first child.
	child_transform.GetComponent<GUI_TAGS>().GUI_drag = true;
	
	if(direction == direction_enum.Horizontal || direction == direction_enum.Both){
		horizontal = true;
	}
	
	if(direction == direction_enum.Vertical || direction == direction_enum.Both){
		vertical = true;
	}

	// Expects a Card on this object, because finger_touched reads it on every touch.
	Card = GetComponent<Card>();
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
				finger_lifted(touch.position);
			}
		}
	
	
	}
	
	if(Application.isEditor){
		
		finger_moved(Input.mousePosition);
		
		
		if(Input.GetMouseButtonUp(0)){
			finger_lifted(Input.mousePosition);
		}
	}
	

}

}

public void finger_touched(int finger_id_local,Vector3 finger_position){

// A touch is refused during the game-start or game-over animation, while any card is animating,
// while already held, or when the card is hidden.
if(!SR.GSF_Solitaire.GameoverAnimtionRunning && !SR.GSF_Solitaire.GameStartAnimtionRunning && !SR.GSF_Solitaire.CardAnimating && !mouse_held_down && !Card.Hidden){

	// A deck card can be dragged only when it is the last child of its parent.
	if(Card.DeckCard && Card.HeiarchyIndex!=Card.SelfTransform.parent.childCount-1){
		return;
	}

	if(!mouse_held_down){
		
		mouse_held_down = true;
		finger_id = finger_id_local;
		
		
		finger_recorded_position = finger_position;
		child_transform_recorded_position = self_transform.localPosition;

	}
}
}

void finger_moved(Vector3 finger_position){

	// Divides the pixel movement by pixels per unit. On an 800x480 screen the divisor is 40, so an
	// 80-pixel move shifts x by 2 units.
	temp_x = child_transform_recorded_position.x + (
									(finger_position.x - finger_recorded_position.x)/ (40 * ((float)Screen.width/800)));
	temp_y = child_transform_recorded_position.y + (
									(finger_position.y - finger_recorded_position.y)/ (40 * ((float)Screen.height/480)));

	// Z stays fixed at -30 throughout the drag.
	self_transform.localPosition = new Vector3(temp_x,temp_y,-30);	


}

float temp_x;
float temp_y;


void finger_lifted(Vector3 FingerPosition){

	mouse_held_down = false;
	// Keeps the release point, which is public, so it can still be read after the drag ends.
	FingerLiftedPosition = FingerPosition;
}

}
