/*
 * Drags a slider thumb, the first child, along a background and moves a linked scrollable area's
 * content to match. Start caches the sprites and targets, then calculate_unit_factor sizes the
 * thumb, fixes its travel range and sets the ratio of content travel to thumb travel. A press
 * comes in through finger_touched; Update follows the finger or editor mouse into finger_moved,
 * which clamps the thumb and calls move_slider_target to place the content, until finger_lifted.
 */
using UnityEngine;
public class GUI_slider : MonoBehaviour
{
	// Scripts Referance
	public SR SR;
	
	//scrollable distances
	public enum direction_enum{Horizontal,Vertical,Both,}
	public direction_enum direction=direction_enum.Both;
	private bool horizontal;
	private bool vertical;
	/// <summary>
	/// Smallest thumb length, in the same units as slider_BG_length; used when the proportional
	/// length would be shorter.
	/// </summary>
	public float slider_minimum_length;
	/// <summary>
	/// Thumb travel: x runs from 0 to x_limit and y from y_limit up to 0, both set by
	/// calculate_unit_factor.
	/// </summary>
	private float x_limit;
	private float y_limit;
	[HideInInspector]
	public float unit_factor_x;
	[HideInInspector]
	public float unit_factor_y;
	/// <summary>
	/// Object holding the GUI_scrollable_area_and_slider whose limit sizes this thumb; its first
	/// child is the content that moves.
	/// </summary>
	public Transform slider_target_x;
	private Transform slider_target_x_child;
	public Transform slider_target_y;
	private Transform slider_target_y_child;
	public Transform slider_bg;
	private tk2dTiledSprite slider_bg_TiledSprite;
	
	//Interaction
	private bool mouse_held_down;
	private int finger_id;
	private Transform self_transform;
	private Transform child_transform;
	tk2dTiledSprite child_transform_TiledSprite;
	private Vector3 finger_recorded_position;
	private Vector3 child_transform_recorded_position;
	private Touch touch;
	
	private float temp_x;
	private float temp_y;
	
	private float slider_target_limit;
	private float slider_BG_length;
	private float slider_length_percentage;
	private float slider_length;
	
	
	void Start ()
	{
		if(SR==null)
		{
			SR=GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}
		
		self_transform=transform;
		child_transform=self_transform.GetChild(0);
		
		child_transform.GetComponent<GUI_TAGS>().GUI_slider=true;
		
		if(direction==direction_enum.Horizontal || direction==direction_enum.Both)
		{
			horizontal=true;
		}
		if(direction==direction_enum.Vertical || direction==direction_enum.Both)
		{
			vertical=true;
		}
		
		slider_bg_TiledSprite=slider_bg.GetComponent<tk2dTiledSprite>();
		child_transform_TiledSprite=child_transform.GetComponent<tk2dTiledSprite>();
		
		if(horizontal)
		{
			slider_target_x_child=slider_target_x.GetChild(0);
		}
		
		if(vertical)
		{
			slider_target_y_child=slider_target_y.GetChild(0);
		}
		
		// Limits and unit factors stay zero until this runs.
		calculate_unit_factor();
	}
	
	void Update ()
	{
		if(mouse_held_down)
		{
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
	
	
	public void finger_touched(int finger_id_local,Vector3 finger_position)
	{
		if(!mouse_held_down)
		{
			mouse_held_down=true;
			finger_id=finger_id_local;
			finger_recorded_position=finger_position;
			child_transform_recorded_position=child_transform.localPosition;
		}
	}
	void finger_moved(Vector3 finger_position)
	{
		if(horizontal)
		{
			// Example: thumb started at 2, finger moved right by 60 with resolution_factor_x 2: 2
			// + 30 = 32, then clamped to x_limit.
			temp_x=child_transform_recorded_position.x+((finger_position.x-finger_recorded_position.x) / SR.GUI_Manager_script.resolution_factor_x);
			
			if(temp_x<0)
			{
				temp_x=0;
			}
			
			child_transform.localPosition=new Vector3(temp_x, child_transform.localPosition.y,0);
			if(child_transform.localPosition.x>x_limit)
			{
				child_transform.localPosition=new Vector3(x_limit, child_transform.localPosition.y,0);
			}
		}
		if(vertical)
		{
			temp_y=child_transform_recorded_position.y+((finger_position.y-finger_recorded_position.y) / SR.GUI_Manager_script.resolution_factor_y);
			
			// The vertical thumb moves down from 0, so y is kept between the negative y_limit and
			// 0.
			if(temp_y>0)
			{
				temp_y=0;
			}
			
			child_transform.localPosition=new Vector3(child_transform.localPosition.x,temp_y,0);
			if(child_transform.localPosition.y<y_limit)
			{
				child_transform.localPosition=new Vector3(child_transform.localPosition.x,y_limit,0);
			}
		}
		
		//move target
		move_slider_target();
	}
	
	
	/// <summary>
	/// No fling here; the thumb stops where it was released.
	/// </summary>
	void finger_lifted()
	{
		mouse_held_down=false;
	}
	
	void move_slider_target()
	{
		//move the target if the child transform
		if(horizontal)
		{
			// Negated because the content moves left as the thumb moves right. Example: thumb x 5
			// with unit_factor_x 4 puts the content at -20.
			slider_target_x_child.localPosition=new Vector3( -child_transform.localPosition.x * unit_factor_x
			                                                ,slider_target_x_child.localPosition.y,slider_target_x_child.localPosition.z);
		}
		
		if(vertical)
		{
			// Both values are negative in the usual case, so a thumb at -5 with unit_factor_y -4
			// lifts the content to 20.
			slider_target_y_child.localPosition=new Vector3(slider_target_y_child.localPosition.x,child_transform.localPosition.y * unit_factor_y
			                                                ,slider_target_y_child.localPosition.z);
		}
	}
	
	/// <summary>
	/// Start calls this once; being public, it recomputes thumb size and travel from the current
	/// limits when called again.
	/// </summary>
	public void  calculate_unit_factor()
	{
		if(horizontal)
		{
			slider_target_limit=Mathf.Abs(slider_target_x.GetComponent<GUI_scrollable_area_and_slider>().x_limit);
			slider_BG_length=slider_bg_TiledSprite.dimensions.x/40;
			// The thumb's share of the background equals the background's share of background plus
			// scroll distance. Example: dimensions.x 400 gives 10; with a limit of 30 the share is
			// 25 percent, the length 2.5, x_limit 7.5 and unit_factor_x 4, so a thumb at 7.5 moves
			// the content to -30, and the sprite width becomes 100.
			slider_length_percentage=slider_BG_length*100 / (slider_target_limit+slider_BG_length);
			slider_length=slider_BG_length * slider_length_percentage /100;
			
			if(slider_length<slider_minimum_length)
			{
				slider_length=slider_minimum_length;
			}
			
			x_limit=slider_BG_length-slider_length;
			
			unit_factor_x=slider_target_limit/x_limit;
			child_transform_TiledSprite.dimensions=new Vector2(slider_length*40,child_transform_TiledSprite.dimensions.y);
			
		}
		
		if(vertical)
		{
			// Reuses the shared work fields; the horizontal results already live in x_limit and
			// unit_factor_x.
			slider_target_limit=Mathf.Abs(slider_target_y.GetComponent<GUI_scrollable_area_and_slider>().y_limit);
			slider_BG_length=slider_bg_TiledSprite.dimensions.y/40;
			slider_length_percentage=slider_BG_length*100 / (slider_target_limit+slider_BG_length);
			slider_length=slider_BG_length * slider_length_percentage /100;
			
			if(slider_length<slider_minimum_length)
			{
				slider_length=slider_minimum_length;
			}
			
			// Negative so the thumb travels down from 0, which also makes unit_factor_y negative.
			y_limit=-(slider_BG_length-slider_length);
			
			unit_factor_y=slider_target_limit/y_limit;
			child_transform_TiledSprite.dimensions=new Vector2(child_transform_TiledSprite.dimensions.x,slider_length*40);
		}
	}
}
