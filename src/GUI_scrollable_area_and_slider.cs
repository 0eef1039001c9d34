/*
 * Drags the first child inside fixed bounds and flings it after release like the plain scrollable
 * area, and also places the thumb of a linked slider to match every move. A press comes in through
 * finger_touched; Update feeds finger_moved with the tracked finger or the editor mouse until
 * finger_lifted, which may start a fling through swipe_detector. move_slider_target runs after
 * each drag step and on every frame of the check coroutine, so the thumb also follows the fling.
 * The conversion uses the linked slider's unit_factor_x and unit_factor_y, which GUI_slider
 * computes from this area's limits.
 */
using UnityEngine;
using System.Collections;

public class GUI_scrollable_area_and_slider : MonoBehaviour
{
	// Scripts Referance
	public SR SR;
	
	//scrollable distances
	public enum direction_enum{Horizontal,Vertical,Both,}
	public direction_enum direction=direction_enum.Both;
	private bool horizontal;
	private bool vertical;
	/// <summary>
	/// Content x stays between x_limit and 0 and y between 0 and y_limit; GUI_slider reads their
	/// absolute values to size its thumb.
	/// </summary>
	public float x_limit;
	public float y_limit;
	/// <summary>
	/// Object holding a GUI_slider whose first child is the thumb; required when the horizontal
	/// axis is enabled, since Start reads both.
	/// </summary>
	public Transform slider_target_x;
	private GUI_slider slider_target_x_script;
	private Transform slider_target_x_child;
	/// <summary>
	/// Same as slider_target_x, for the vertical axis.
	/// </summary>
	public Transform slider_target_y;
	private GUI_slider slider_target_y_script;
	private Transform slider_target_y_child;
	
	//Interaction
	int layerMask=1024;
	private bool mouse_held_down;
	/// <summary>
	/// Id of the touch that started the drag; other fingers are ignored.
	/// </summary>
	private int finger_id;
	private Transform self_transform;
	private Transform child_transform;
	/// <summary>
	/// Captured at the press; moves are measured from these, not from the previous frame.
	/// </summary>
	private Vector3 finger_recorded_position;
	private Vector3 child_transform_recorded_position;
	private Touch touch;
	private RaycastHit hit;
	private Ray ray;
	
	//swipe
	public float swipe_sensitivity=1f;
	public bool enable_swipe;
	public float swipe_detection_distance=1f;
	public bool swipe_on_finger_up=true;
	private Vector3 finger_recorded_position_for_swipe;
	/// <summary>
	/// Last step of the finger; the fling is built from this alone.
	/// </summary>
	private Vector3 finger_delta_position;
	private Vector3 finger_current_position;
	private float swipe_intensity;
	[HideInInspector]
	public string swipe_direction;
	private float swipe_angle;
	[HideInInspector]
	public Vector3 finger_position_global;
	public int swipe_direction_int;
	
	private float temp_x;
	private float temp_y;
	
	private Vector3 animate_to;
	
	private GameObject animate_position_helper;
	
	void Start ()
	{
		if(SR==null)
		{
			// Looked up on the object named Scripts_Reference when not assigned in the inspector.
			SR=GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}
		
		self_transform=transform;
		// The first child is the moving content; it must carry a GUI_TAGS component or the next
		// line throws.
		child_transform=self_transform.GetChild(0);
		
		child_transform.GetComponent<GUI_TAGS>().GUI_scrollable_area_and_slider=true;
		
		if(direction==direction_enum.Horizontal || direction==direction_enum.Both)
		{
			horizontal=true;
		}
		if(direction==direction_enum.Vertical || direction==direction_enum.Both)
		{
			vertical=true;
		}
		
		// The thumb and slider script are cached only for enabled axes; a missing target for an
		// enabled axis fails here.
		if(horizontal)
		{
			slider_target_x_child=slider_target_x.GetChild(0);
			slider_target_x_script=slider_target_x.GetComponent<GUI_slider>();
		}
		
		if(vertical)
		{
			slider_target_y_child=slider_target_y.GetChild(0);
			slider_target_y_script=slider_target_y.GetComponent<GUI_slider>();
		}
		
	}
	
	void Update ()
	{
		if(mouse_held_down)
		{
			// Only the recorded finger drives the drag; a Stationary phase causes no update.
			for(int i=0;i<Input.touchCount;i++)
			{
				touch=Input.touches[i];
				if(touch.fingerId==finger_id)
				{
					if(touch.phase==TouchPhase.Moved)
					{
						finger_moved(touch.position);
					}
					if(touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled)
					{
						finger_lifted();
					}
				}
			}

			// In the editor the mouse position is applied every frame while held, and a
			// left-button release ends the drag.
			if(Application.isEditor)
			{
				finger_moved(Input.mousePosition);
				
				if(Input.GetMouseButtonUp(0))
				{
					finger_lifted();
				}
			}
		}
	}
	
	
	/// <summary>
	/// Starts a drag unless one is running. An active fling helper is passed to despawn first, and
	/// the step delta is zeroed so a press without movement gives no fling.
	/// </summary>
	public void finger_touched(int finger_id_local,Vector3 finger_position)
	{
		if(!mouse_held_down)
		{
			if(animate_position_helper!=null && animate_position_helper.activeInHierarchy)
			{
				SR.GF_script.despawn(animate_position_helper.transform,"common");
			}
			
			mouse_held_down=true;
			finger_id=finger_id_local;
			finger_recorded_position=finger_position;
			finger_recorded_position_for_swipe=finger_position;
			finger_delta_position=Vector3.zero;
			child_transform_recorded_position=child_transform.localPosition;
		}
	}
	void finger_moved(Vector3 finger_position)
	{
		if(horizontal)
		{
			// Example: child started at x -5, finger moved from 100 to 60, resolution_factor_x 2:
			// -5 + (-40 / 2) = -25, then clamped to 0 above and x_limit below.
			temp_x=child_transform_recorded_position.x+((finger_position.x-finger_recorded_position.x) / SR.GUI_Manager_script.resolution_factor_x);
			
			if(temp_x>0)
			{
				temp_x=0;
			}
			
			child_transform.localPosition=new Vector3(temp_x, child_transform.localPosition.y,0);
			if(child_transform.localPosition.x<x_limit)
			{
				child_transform.localPosition=new Vector3(x_limit, child_transform.localPosition.y,0);
			}
		}
		if(vertical)
		{
			// Vertical range is the reverse: y may not drop below 0 nor exceed y_limit.
			temp_y=child_transform_recorded_position.y+((finger_position.y-finger_recorded_position.y) / SR.GUI_Manager_script.resolution_factor_y);
			
			if(temp_y<0)
			{
				temp_y=0;
			}
			
			child_transform.localPosition=new Vector3(child_transform.localPosition.x,temp_y,0);
			if(child_transform.localPosition.y>y_limit)
			{
				child_transform.localPosition=new Vector3(child_transform.localPosition.x,y_limit,0);
			}
		}

		//move slider
		move_slider_target();
		
		//swipe 
		if(enable_swipe)
		{
			// The thumb has already been placed by move_slider_target above, after clamping, so it
			// reflects the in-bounds position.
			finger_current_position=finger_position;
			// The reference advances each call, so only the latest step is kept.
			finger_delta_position=finger_current_position-finger_recorded_position_for_swipe;
			finger_recorded_position_for_swipe=finger_position;
		}
	}
	
	/// <summary>
	/// Divides the content offset by the slider's unit factor to get the thumb offset. Example:
	/// unit_factor_x 4 and content x -30 give thumb x 30 / 4 = 7.5. An axis is skipped while its
	/// content position is outside the side of 0 shown in the conditions below, so the thumb keeps
	/// its last value there.
	/// </summary>
	void move_slider_target()
	{
		//move the target if the child transform
		if(horizontal)
		{
			if(child_transform.localPosition.x<=0)
			{
				slider_target_x_child.localPosition=new Vector3(Mathf.Abs(child_transform.localPosition.x) * (1/slider_target_x_script.unit_factor_x)
				                                                ,slider_target_x_child.localPosition.y,slider_target_x_child.localPosition.z);
			}
		}
		
		if(vertical)
		{
			if(child_transform.localPosition.y>=0)
			{
				// unit_factor_y is negative whenever the slider's thumb is shorter than its
				// background, so content y 10 with unit_factor_y -2 puts the thumb at -5.
				slider_target_y_child.localPosition=new Vector3(slider_target_y_child.localPosition.x,child_transform.localPosition.y * (1/slider_target_y_script.unit_factor_y)
				                                                ,slider_target_y_child.localPosition.z);
			}
		}
	}
	
	/// <summary>
	/// Ends the drag before the fling, so a new press is accepted while the fling runs.
	/// </summary>
	void finger_lifted()
	{
		//swipe 
		mouse_held_down=false;
		if(enable_swipe)
		{
			swipe_detector();
		}		
	}
	
	
	void swipe_detector()
	{
		//reference point
		finger_recorded_position_for_swipe=finger_current_position-finger_delta_position;
		
		finger_current_position=finger_recorded_position_for_swipe+finger_delta_position;
		
		// Distance equals the length of finger_delta_position. Example: a 40-pixel step with both
		// factors 1 gives 10, above 2, so a fling starts.
		swipe_intensity=Vector3.Distance(finger_recorded_position_for_swipe,finger_current_position) * SR.GUI_Manager_script.resolution_factor;
		swipe_intensity=swipe_intensity/4 * swipe_sensitivity;
		
		if(swipe_intensity>2)
		{
			Vector2 center = new Vector2 (finger_recorded_position_for_swipe.x, finger_recorded_position_for_swipe.y); 
			Vector2 targetPos = new Vector2 (finger_current_position.x, finger_current_position.y);
			
			// Degrees from atan2, shifted into 0 to 360. Example: a step of (30, 40) gives about
			// 53 degrees, the up sector.
			swipe_angle = Mathf.Atan2(targetPos.y - center.y, targetPos.x - center.x)*180/3.141592f;
			
			if (swipe_angle < 0)
			{
				swipe_angle += 360;
			}
			
			
			
			if (swipe_angle > 315 || swipe_angle <= 45)
			{
				swipe_direction="right"; 
			}
			if (swipe_angle > 45 && swipe_angle <= 135)
			{
				swipe_direction="up"; 
			}
			if (swipe_angle > 135 && swipe_angle <= 225)
			{
				swipe_direction="left"; 
			}       
			if (swipe_angle > 225 && swipe_angle <= 315)
			{
				swipe_direction="down"; 
			}
			
			
			// Only enabled axes change the target; a swipe along a disabled axis animates to the
			// current position.
			animate_to=child_transform.localPosition;
			if(horizontal)
			{
				if(swipe_direction=="right")
				{
					animate_to=new Vector3(child_transform.localPosition.x+swipe_intensity,child_transform.localPosition.y,0);
				}
				if(swipe_direction=="left")
				{
					animate_to=new Vector3(child_transform.localPosition.x-swipe_intensity,child_transform.localPosition.y,0);
				}
			}
			if(vertical)
			{
				if(swipe_direction=="up")
				{
					animate_to=new Vector3(child_transform.localPosition.x,child_transform.localPosition.y+swipe_intensity,0);
				}
				if(swipe_direction=="down")
				{
					animate_to=new Vector3(child_transform.localPosition.x,child_transform.localPosition.y-swipe_intensity,0);
				}
			}
			
			// check runs alongside to clamp the content and move the thumb each frame while the
			// helper is active.
			animate_position_helper=SR.GF_script.animate_position(child_transform,child_transform.localPosition,animate_to,2,0,"slippery_start","position").gameObject;
			StartCoroutine("check");
		}
	}
	
	/// <summary>
	/// Once per frame while the helper is active: an out-of-range position is put back on the edge,
	/// the helper is passed to despawn, and the thumb is then placed from the final position.
	/// </summary>
	IEnumerator check()
	{
		while(animate_position_helper.activeInHierarchy )
		{
			// stop while x and y is out of range
			if(horizontal)
			{
				if(child_transform.localPosition.x<x_limit)
				{
					child_transform.localPosition=new Vector3(x_limit,child_transform.localPosition.y,0);
					SR.GF_script.despawn(animate_position_helper.transform,"common");
				}
				if(child_transform.localPosition.x>0)
				{
					child_transform.localPosition=new Vector3(0,child_transform.localPosition.y,0);
					SR.GF_script.despawn(animate_position_helper.transform,"common");
				}
			}
			
			if(vertical)
			{
				if(child_transform.localPosition.y>y_limit)
				{
					child_transform.localPosition=new Vector3(child_transform.localPosition.x,y_limit,0);
					SR.GF_script.despawn(animate_position_helper.transform,"common");
				}
				if(child_transform.localPosition.y<0)
				{
					child_transform.localPosition=new Vector3(child_transform.localPosition.x,0,0);
					SR.GF_script.despawn(animate_position_helper.transform,"common");
				}
			}
			
			//move slider
			move_slider_target();
			
			yield return null;
		}
	}
	
}
