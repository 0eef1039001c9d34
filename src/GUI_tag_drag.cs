/*
 * Moves this object's first child with a held finger and, depending on funtionality, uses that
 * motion as a free drag, a joystick, reorderable tabs, a slider, a scrollable area, or a
 * scrollable area that drives a slider. set_self_transform copies the enum choices into F_ and D_
 * flags, which assign_variables reads to cache the components each mode needs. finger_touched
 * records the finger and the child's start position, Update follows that finger or the editor
 * mouse into finger_moved, and finger_lifted ends the press. Linked sliders and scroll areas map
 * positions through unit factors computed by calculating_unit_factor.
 */
using UnityEngine;

//START SCRIPT
public class GUI_tag_drag : MonoBehaviour
{
    //SCRIPTS
    public SR SR;




    /// <summary>
    /// set_self_transform mirrors the chosen mode into the matching F_ flag, and code elsewhere
    /// reads those flags rather than this enum.
    /// </summary>
    public enum funtionality_enum { Simple, Joystick, Expandable_Tabs, Slider, Scrollable_Area, Scrollable_Area_and_Slider };
    public funtionality_enum funtionality;


    public enum direction_enum { Horizontal, Vertical, Both };
    /// <summary>
    /// Horizontal locks the child's y, Vertical locks its x, and Both leaves both axes free.
    /// </summary>
    public direction_enum direction = direction_enum.Both;
    public bool F_Simple;
    public bool F_Joystick;
    public bool F_Expandable_Tabs;
    public bool F_Slider;
    public bool F_Scrollable_Area;
    public bool F_Scrollable_Area_and_Slider;
    public bool D_Horizontal;
    public bool D_Vertical;
    public bool D_Both;
    public GUI_tag_scroll GUI_tag_scroll_script;
    public GUI_TAGS GUI_TAGS_script;
    private bool mouse_held_down;
    private int finger_id;

    /// <summary>
    /// Used only in Simple mode, where it clamps the child to plus or minus movement_radius_x and
    /// movement_radius_y.
    /// </summary>
    public bool limited_movement;
    public float movement_radius_x;
    public float movement_radius_y;
    /// <summary>
    /// For a slider these bound the handle's travel: x runs from 0 to slider_x_limit minus the
    /// handle length, and y runs from 0 down to slider_y_limit plus the handle length. For a
    /// scrollable area, x is clamped between slider_x_limit and 0, and y between 0 and
    /// slider_y_limit.
    /// </summary>
    public float slider_x_limit;
    public float slider_y_limit;
    public float slider_target_x_limit;
    public float slider_target_y_limit;
    public float slider_target_x_limit_final;
    public float slider_target_y_limit_final;
    /// <summary>
    /// Divided by 40 everywhere it is combined with the limits.
    /// </summary>
    public float ST_canvas_length_x;
    public float ST_canvas_length_y;
    public bool reverse;
    public Transform target_x_axis;
    public Transform target_y_axis;
    /// <summary>
    /// Ratio from this object's child position to its target's child position, set by
    /// calculating_unit_factor and left at zero until that runs.
    /// </summary>
    private float unit_factor_x;
    private float unit_factor_y;
    public float slider_minimum_x_length;
    public float slider_minimum_y_length;
    public float slider_x_length;
    public float slider_y_length;

    public Transform self_transform;
    public Transform child_transform;
    private Vector3 finger_recorded_position;
    private Vector3 child_transform_recorded_position;

    public GUI_tag_drag target_x_axis_gui_tag_drag_script;
    public GUI_tag_drag target_y_axis_gui_tag_drag_script;
    public GUI_tag_scroll target_x_axis_scroll_script;
    public GUI_tag_scroll target_y_axis_scroll_script;



    public Transform slider_BG;
    public tk2dTiledSprite slider_bg_child_tiled_sprite;
    public MeshRenderer slider_bg_child_MR;
    public MeshRenderer child_transform_MR;
    public tk2dTiledSprite child_transform_tiled_sprite;




    public float radius;
    public Transform joystick;
    public Transform joystick_helper;
    private Touch touch;

    private RaycastHit hit;
    private Ray ray;
    /// <summary>
    /// When a dragged tab looks for the tab beneath it, only layer 10 colliders are hit.
    /// </summary>
    private int layerMask = 1 << 10;
    public int index;
    public float width;
    public float height;
    public float tab_height;
    public float top_margin;
    /// <summary>
    /// Tabs swap only with tab backgrounds that carry the same id, so several tab lists can
    /// coexist.
    /// </summary>
    public int expandible_area_id = 1;
    public Transform tab_bg;
    public bool indexing;
    public Transform index_textmesh;
    public BoxCollider child_transform_box_collider;
    public BoxCollider tab_bg_box_collider;
    private Vector2 center; //FOR JoystcikCOde
    private Vector2 targetPos;
    private float swipe_angle;
    private int collided_transform_index;
    private float temp_x;
    private float temp_y;
    private Vector3 tab_bg_screen_point;
    private Transform collided_transform;
    private tags tags_script;




    /// <summary>
    /// Resets every flag before setting the ones that match funtionality and direction, so calling
    /// it again after either enum changes leaves no stale flag.
    /// </summary>
    public void set_self_transform()
    {
        self_transform = transform;
        child_transform = transform.GetChild(0);
        F_Simple = false;
        F_Joystick = false;
        F_Expandable_Tabs = false;
        F_Slider = false;
        F_Scrollable_Area = false;
        F_Scrollable_Area_and_Slider = false;
        if (funtionality == funtionality_enum.Simple) { F_Simple = true; }
        if (funtionality == funtionality_enum.Joystick) { F_Joystick = true; }
        if (funtionality == funtionality_enum.Expandable_Tabs) { F_Expandable_Tabs = true; }
        if (funtionality == funtionality_enum.Slider) { F_Slider = true; }
        if (funtionality == funtionality_enum.Scrollable_Area) { F_Scrollable_Area = true; }
        if (funtionality == funtionality_enum.Scrollable_Area_and_Slider) { F_Scrollable_Area_and_Slider = true; }
        D_Horizontal = false;
        D_Vertical = false;
        D_Both = false;
        if (direction == direction_enum.Horizontal) { D_Horizontal = true; }
        if (direction == direction_enum.Vertical) { D_Vertical = true; }
        if (direction == direction_enum.Both) { D_Both = true; }
    }


    /// <summary>
    /// set_self_transform must run first, since every branch reads the F_ and D_ flags. For tabs,
    /// width and height come from tab_bg's tiled sprite divided by 40. The tab background's tags
    /// are pointed back at this tab, so a dragged tab can find it by raycast. The slider modes look
    /// up GUI_tag_drag and, for Slider, GUI_tag_scroll on the target of each enabled axis.
    /// </summary>
    public void assign_variables() //SCRIPT_ORIENTATION_AND_VARIABLE_SETTING
    {
        SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
        GUI_tag_scroll_script = GetComponent<GUI_tag_scroll>();
        self_transform = transform;
        child_transform = transform.GetChild(0);
        child_transform.GetComponent<GUI_TAGS>().drag = true;



        if (F_Expandable_Tabs)
        {
            child_transform_box_collider = child_transform.GetComponent<BoxCollider>();
            tab_bg_box_collider = tab_bg.GetComponent<BoxCollider>();
            width = tab_bg.GetComponent<tk2dTiledSprite>().dimensions.x / 40;
            height = tab_bg.GetComponent<tk2dTiledSprite>().dimensions.y / 40;
            tab_bg.GetComponent<tags>().expandible_area_background = true;
            tab_bg.GetComponent<tags>().expandible_area_id = expandible_area_id;
            tab_bg.GetComponent<tags>().expandible_tab_transform = self_transform;
            limited_movement = false;
            // The slot pitch is the background height over 40 plus top_margin. A height of 80 with
            // a margin of 0.5 gives 2.5, so index 3 sits at y = -7.5.
            tab_height = (tab_bg.GetComponent<tk2dTiledSprite>().dimensions.y / 40) + top_margin;
            self_transform.localPosition = new Vector3(self_transform.localPosition.x, -(tab_height * index), self_transform.localPosition.z);
        }
        if (F_Joystick)
        {
            // Forcing Both changes direction after the D_ flags were set, which is why Start calls
            // set_self_transform a second time.
            direction = direction_enum.Both;
            limited_movement = false;
        }
        if (F_Slider)
        {
            if (D_Horizontal || D_Both)
            {
                target_x_axis_scroll_script = target_x_axis.GetComponent<GUI_tag_scroll>();
            }
            if (D_Vertical || D_Both)
            {
                target_y_axis_scroll_script = target_y_axis.GetComponent<GUI_tag_scroll>();
            }
            slider_bg_child_tiled_sprite = slider_BG.GetChild(0).GetComponent<tk2dTiledSprite>();
            slider_bg_child_MR = slider_BG.GetChild(0).GetComponent<MeshRenderer>();
            child_transform_MR = child_transform.GetComponent<MeshRenderer>();
            child_transform_tiled_sprite = child_transform.GetComponent<tk2dTiledSprite>();
        }
        if ((F_Slider || F_Scrollable_Area_and_Slider))
        {
            if (D_Horizontal || D_Both)
            {
                target_x_axis_gui_tag_drag_script = target_x_axis.GetComponent<GUI_tag_drag>();
            }
            if (D_Vertical || D_Both)
            {
                target_y_axis_gui_tag_drag_script = target_y_axis.GetComponent<GUI_tag_drag>();
            }
        }
    }



    void Start()
    {
        set_self_transform();
        if (SR == null) { assign_variables(); }
        // From Start, factors are computed only in the combined mode, which also runs
        // calculating_unit_factor on its target sliders.
        if (F_Scrollable_Area_and_Slider) { calculating_unit_factor(); }
        set_self_transform();
    }

    /// <summary>
    /// Clears any press left over from disabling the object mid-drag, so Update does not follow a
    /// stale finger.
    /// </summary>
    void OnEnable() { mouse_held_down = false; }



    /// <summary>
    /// Calls stop_scroll on each target scroll script that exists; finger_touched uses this when a
    /// slider is grabbed.
    /// </summary>
    public void stop_target_swipe()
    {
        if (target_x_axis_scroll_script != null)
        {
            target_x_axis_scroll_script.stop_scroll();
        }
        if (target_y_axis_scroll_script != null)
        {
            target_y_axis_scroll_script.stop_scroll();
        }
    }

    void Update()
    {
        if (mouse_held_down)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                touch = Input.touches[i];
                if (touch.fingerId == finger_id)
                {
                    if (touch.phase == TouchPhase.Moved) { // FINGER MOVED
                        finger_moved(touch.position);
                    }
                    // A cancelled touch ends the drag just as a lift does.
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) { // FINGER LIFTED UP
                        finger_lifted();
                    }
                }
            }
            if (Application.isEditor)
            {
                // In the editor, the mouse position is applied every frame while held.
                finger_moved(Input.mousePosition);
                if (Input.GetMouseButtonUp(0)) { // MOUSE EDITOR
                    finger_lifted();
                }
            }
        }
    }



    //___________________________________________________________FINGER_TOUCHED
    public void finger_touched(int finger_id_, Vector3 finger_position)
    {
        if (!mouse_held_down)
        {
            // Any scrolling of this object stops when it is grabbed.
            if (GUI_tag_scroll_script != null)
            {
                GUI_tag_scroll_script.stop_scroll();
            }
            mouse_held_down = true;
            finger_id = finger_id_;
            finger_recorded_position = finger_position;
            // Movement is always computed from this start position plus the total finger offset,
            // not added up frame by frame.
            child_transform_recorded_position = child_transform.localPosition;
            if (F_Expandable_Tabs)
            {
                // The grabbed tab shifts 0.5 back along its local z, and both its colliders are
                // disabled so the tab-swap raycast can reach the background beneath it.
                child_transform.Translate(0, 0, -0.5f);
                child_transform_box_collider.enabled = false;
                tab_bg_box_collider.enabled = false;
            }
            if (F_Slider)
            {
                stop_target_swipe();
            }
        }
    }//___________________________________________________________

    private void finger_moved(Vector3 finger_position)
    {
        // For example, a child starting at x = 1 with the finger moved from 100 to 180 pixels and
        // resolution_factor_x of 40 gives 1 + 80 / 40 = 3.
        temp_x = child_transform_recorded_position.x + (finger_position.x - finger_recorded_position.x) / SR.GUI_Manager_script.resolution_factor_x;
        temp_y = child_transform_recorded_position.y + (finger_position.y - finger_recorded_position.y) / SR.GUI_Manager_script.resolution_factor_y;
        if (F_Simple && limited_movement)
        {
            if (temp_x < -movement_radius_x) { temp_x = -movement_radius_x; }
            if (temp_x > movement_radius_x) { temp_x = movement_radius_x; }
            if (temp_y < -movement_radius_y) { temp_y = -movement_radius_y; }
            if (temp_y > movement_radius_y) { temp_y = movement_radius_y; }
        }
        // A locked axis keeps the child's current coordinate.
        if (D_Horizontal) { temp_y = child_transform.localPosition.y; }
        if (D_Vertical) { temp_x = child_transform.localPosition.x; }

        child_transform.localPosition = new Vector3(temp_x, temp_y, child_transform.localPosition.z);
        if (F_Joystick)
        {
            // The knob sits on the joystick's local x axis at the handle's distance from the
            // origin, capped at radius, and the joystick is rotated to the handle's angle. A
            // handle at (3, 4) with radius 2 puts the knob at 2 and rotates the joystick by about
            // 53 degrees.
            joystick.GetChild(0).localPosition = new Vector3(Vector3.Distance(Vector3.zero, child_transform.localPosition), 0, 0);
            if (joystick.GetChild(0).localPosition.x > radius) { joystick.GetChild(0).localPosition = new Vector3(radius, 0, 0); }
            joystick_helper.position = joystick.GetChild(0).position;    // START//JOY_CONTROL_ORIENTATON

            center = new Vector2(0, 0);
            targetPos = new Vector2(child_transform.localPosition.x, child_transform.localPosition.y);
            swipe_angle = Mathf.Atan2(targetPos.y - center.y, targetPos.x - center.x) * 180 / Mathf.PI;
            if (swipe_angle < 0) { swipe_angle = swipe_angle + 360; }

            joystick.localEulerAngles = new Vector3(0, 0, swipe_angle);
            // END//JOY_CONTROL_ORIENTATION
        }
        if (F_Expandable_Tabs)
        {
            // Casts from Camera.main through tab_bg's screen point, with z dropped, up to 60 units
            // on layer 10, to find the tab background underneath.
            tab_bg_screen_point = Camera.main.WorldToScreenPoint(tab_bg.position);
            tab_bg_screen_point = new Vector3(tab_bg_screen_point.x, tab_bg_screen_point.y, 0);
            ray = Camera.main.ScreenPointToRay(tab_bg_screen_point);

            if (Physics.Raycast(ray, out hit, 60, layerMask))
            {
                collided_transform = hit.collider.transform;
                tags_script = collided_transform.GetComponent<tags>();
                // On a match the two tabs trade indices. The other tab jumps at once to this tab's
                // slot and gets its label, and this tab takes the other's index but snaps into its
                // new slot only on release. Labels show the index plus one followed by " -".
                if (tags_script != null && tags_script.expandible_area_background && tags_script.expandible_area_id == expandible_area_id)
                {
                    GUI_tag_drag collided_tab_script = (tags_script.expandible_tab_transform).GetComponent<GUI_tag_drag>();
                    collided_transform_index = collided_tab_script.index;
                    tags_script.expandible_tab_transform.localPosition = new Vector3(tags_script.expandible_tab_transform.localPosition.x, -(tab_height * index), tags_script.expandible_tab_transform.localPosition.z);
                    collided_tab_script.index = index;
                    int ind = index + 1;
                    if (indexing) { collided_tab_script.index_textmesh.GetComponent<tk2dTextMesh>().text = "" + ind + " -"; }
                    index = collided_transform_index;
                    ind = index + 1;
                    if (indexing) { index_textmesh.GetComponent<tk2dTextMesh>().text = "" + ind + " -"; }
                }
            }
        }
        // Both slider and scroll modes pass the computed position through move_object for
        // clamping.
        if (F_Slider)
        {
            move_object(temp_x, temp_y, "Slider");
        }
        if (F_Scrollable_Area || F_Scrollable_Area_and_Slider)
        {
            move_object(temp_x, temp_y, "Scrollable_Area_or_Scrollable_Area_and_Slider");
        }
    }

    /// <summary>
    /// Applies the mode's clamping to an already computed position and writes it to the child. For
    /// slider modes it then moves each target's first child by the unit factor. The axis locks are
    /// applied again here.
    /// </summary>
    public void move_object(float temp_x, float temp_y, string functionality_name)
    {
        if (D_Horizontal) { temp_y = child_transform.localPosition.y; }
        if (D_Vertical) { temp_x = child_transform.localPosition.x; }
        if (functionality_name == "Slider")
        {
            if (D_Horizontal || D_Both)
            {
                if (temp_x < 0) { temp_x = 0; }
                if (temp_x > slider_x_limit - slider_x_length) { temp_x = slider_x_limit - slider_x_length; }
            }
            if (D_Vertical || D_Both)
            {
                // Vertical travel runs downward from 0 and is bounded by slider_y_limit plus the
                // handle length.
                if (temp_y < slider_y_limit + slider_y_length) { temp_y = slider_y_limit + slider_y_length; }
                if (temp_y > 0) { temp_y = 0; }
            }
            child_transform.localPosition = new Vector3(temp_x, temp_y, child_transform.localPosition.z);
            if (D_Horizontal || D_Both)
            {
                Transform target_child_transform = target_x_axis.GetChild(0);
                target_child_transform.localPosition = new Vector3(child_transform.localPosition.x * unit_factor_x, target_child_transform.localPosition.y, target_child_transform.localPosition.z);
            }
            if (D_Vertical || D_Both)
            {
                Transform target_child_transform = target_y_axis.GetChild(0);
                target_child_transform.localPosition = new Vector3(target_child_transform.localPosition.x, child_transform.localPosition.y * unit_factor_y, target_child_transform.localPosition.z);
            }
        }
        if (functionality_name == "Scrollable_Area_or_Scrollable_Area_and_Slider")
        {
            // Content moves only left and up: x stays between slider_x_limit and 0, and y between
            // 0 and slider_y_limit.
            if (temp_y < 0) { temp_y = 0; }
            if (temp_y > slider_y_limit) { temp_y = slider_y_limit; }
            if (temp_x < slider_x_limit) { temp_x = slider_x_limit; }
            if (temp_x > 0) { temp_x = 0; }
            child_transform.localPosition = new Vector3(temp_x, temp_y, child_transform.localPosition.z);
            // The slider handle follows the content. With unit_factor_x of -0.25, content at x =
            // -30 puts the handle at 7.5.
            if (F_Scrollable_Area_and_Slider)
            {
                if (D_Horizontal || D_Both)
                {
                    Transform target_child_transform = target_x_axis.GetChild(0);
                    target_child_transform.localPosition = new Vector3(child_transform.localPosition.x * unit_factor_x, target_child_transform.localPosition.y, target_child_transform.localPosition.z);
                }
                if (D_Vertical || D_Both)
                {
                    Transform target_child_transform = target_y_axis.GetChild(0);
                    target_child_transform.localPosition = new Vector3(target_child_transform.localPosition.x, child_transform.localPosition.y * unit_factor_y, target_child_transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// For the joystick, the handle, knob and helper return to the origin. For tabs, the child goes
    /// back to its recorded start, which undoes the drag and the z offset. The colliders come back
    /// on, and the tab snaps to the slot of its index, which may have been swapped.
    /// </summary>
    private void finger_lifted()
    {
        mouse_held_down = false;
        if (F_Joystick)
        {
            child_transform.localPosition = new Vector3(0, 0, 0);
            child_transform.localPosition = new Vector3(0, 0, 0);
            joystick.GetChild(0).localPosition = new Vector3(0, 0, 0);
            joystick_helper.localPosition = new Vector3(0, 0, 0);
        }
        if (F_Expandable_Tabs)
        {
            child_transform.localPosition = child_transform_recorded_position;
            child_transform_box_collider.enabled = true;
            tab_bg_box_collider.enabled = true;
            self_transform.localPosition = new Vector3(self_transform.localPosition.x, -(tab_height * index), self_transform.localPosition.z);
        }
    }

    /// <summary>
    /// For a horizontal slider, the background is anchored middle-left at the handle and sized to
    /// slider_x_limit times 40. The handle shows only when the target's range goes past the canvas.
    /// Its length is slider_x_limit squared over the magnitude of the final target limit, but at
    /// least slider_minimum_x_length. For example, limit 10, canvas 400 and target limit -30 give
    /// final = -40, length = 2.5 and factor = -30 / 7.5 = -4, so handle travel 0 to 7.5 maps the
    /// target from 0 to -30.
    /// </summary>
    public void calculating_unit_factor()
    {
        if (D_Horizontal || D_Both)
        {
            if (F_Slider)
            {
                if (slider_BG != null)
                {
                    slider_bg_child_tiled_sprite.anchor = tk2dBaseSprite.Anchor.MiddleLeft;
                    slider_BG.position = self_transform.position;
                    slider_bg_child_tiled_sprite.dimensions = new Vector2(Mathf.FloorToInt((slider_x_limit * 40)), slider_bg_child_tiled_sprite.dimensions.y);
                }

                calculate_slider_target_x_limit();
                if (slider_target_x_limit_final + (ST_canvas_length_x / 40) < 0) //THIS_HAS_SLIDER_EFFECT
                {
                    slider_bg_child_MR.enabled = true;
                    child_transform_MR.enabled = true;
                    slider_x_length = Mathf.Abs(slider_x_limit / (slider_target_x_limit_final / slider_x_limit));
                    if (slider_x_length < slider_minimum_x_length) { slider_x_length = slider_minimum_x_length; }
                    child_transform_tiled_sprite.dimensions = new Vector2(Mathf.FloorToInt(slider_x_length * 40), child_transform_tiled_sprite.dimensions.y);
                    unit_factor_x = (slider_target_x_limit_final + (ST_canvas_length_x / 40)) / (slider_x_limit - slider_x_length);
                }
                else
                {
                    slider_bg_child_MR.enabled = false;
                    child_transform_MR.enabled = false;
                }
            }
            // In the combined mode the target slider's factors are computed first, so its handle
            // length is known. This area's full range is then mapped onto the handle's travel: a
            // travel of 7.5 with slider_x_limit -30 gives -0.25. A zero limit leaves the factor
            // unchanged.
            if (F_Scrollable_Area_and_Slider && target_x_axis_gui_tag_drag_script != null)
            {
                target_x_axis_gui_tag_drag_script.calculating_unit_factor();
                if (slider_x_limit != 0) { unit_factor_x = (target_x_axis_gui_tag_drag_script.slider_x_limit - target_x_axis_gui_tag_drag_script.slider_x_length) / slider_x_limit; }
            }
        }

        if (D_Vertical || D_Both)
        {
            if (F_Slider)
            {
                if (slider_BG != null)
                {
                    slider_bg_child_tiled_sprite.anchor = tk2dBaseSprite.Anchor.UpperCenter;
                    slider_BG.position = self_transform.position;
                    slider_bg_child_tiled_sprite.dimensions = new Vector2(slider_bg_child_tiled_sprite.dimensions.x, Mathf.Abs(Mathf.FloorToInt((slider_y_limit * 40))));
                }
                calculate_slider_target_y_limit();
                if (slider_target_y_limit_final - (ST_canvas_length_y / 40) > 0) //THIS_HAS_SLIDER_EFFECT
                {
                    slider_bg_child_MR.enabled = true;
                    child_transform_MR.enabled = true;
                }
                else
                {
                    slider_bg_child_MR.enabled = false;
                    child_transform_MR.enabled = false;
                }

                // The length and factor are computed here even when the handle is hidden. For
                // example, slider_y_limit -10, canvas 400 and target limit 30 give final 40,
                // length |-10 / -4| = 2.5 and factor 30 / -7.5 = -4, so handle y -7.5 maps to
                // target y 30.
                slider_y_length = Mathf.Abs(slider_y_limit / (slider_target_y_limit_final / slider_y_limit));
                if (slider_y_length < slider_minimum_y_length) { slider_y_length = slider_minimum_y_length; }
                child_transform_tiled_sprite.dimensions = new Vector2(child_transform_tiled_sprite.dimensions.x, Mathf.Abs(Mathf.FloorToInt(slider_y_length * 40)));
                unit_factor_y = ((slider_target_y_limit_final - (ST_canvas_length_y / 40)) / (slider_y_limit + slider_y_length));
            }



            // Mirrors the horizontal case, using the handle's travel of slider_y_limit plus its
            // length.
            if (F_Scrollable_Area_and_Slider && target_y_axis_gui_tag_drag_script != null)
            {
                target_y_axis_gui_tag_drag_script.calculating_unit_factor();
                if (slider_y_limit != 0) { unit_factor_y = (target_y_axis_gui_tag_drag_script.slider_y_limit + target_y_axis_gui_tag_drag_script.slider_y_length) / slider_y_limit; }
            }
        }

        // With both axes set, the background's anchor ends as upper-left, overriding the anchors
        // set above.
        if (D_Both) { if (F_Slider) { if (slider_BG != null) { slider_bg_child_tiled_sprite.anchor = tk2dBaseSprite.Anchor.UpperLeft; } } }
    }


    /// <summary>
    /// Uses the target's own slider_x_limit when a target GUI_tag_drag exists, and otherwise the
    /// slider_target_x_limit field. Either way ST_canvas_length_x / 40 is subtracted here, and
    /// calculating_unit_factor adds it back when testing visibility and computing the factor.
    /// </summary>
    public void calculate_slider_target_x_limit()
    {
        if (target_x_axis_gui_tag_drag_script != null)
        {
            slider_target_x_limit_final = target_x_axis_gui_tag_drag_script.slider_x_limit - (ST_canvas_length_x / 40);
        }
        else
        {
            slider_target_x_limit_final = (slider_target_x_limit - (ST_canvas_length_x / 40));
        }
    }
    /// <summary>
    /// Mirrors the x version, but adds ST_canvas_length_y / 40 instead of subtracting it, and
    /// calculating_unit_factor subtracts it back.
    /// </summary>
    public void calculate_slider_target_y_limit()
    {
        if (target_y_axis_gui_tag_drag_script != null)
        {
            slider_target_y_limit_final = target_y_axis_gui_tag_drag_script.slider_y_limit + (ST_canvas_length_y / 40);
        }
        else
        {
            slider_target_y_limit_final = (slider_target_y_limit + (ST_canvas_length_y / 40));
        }
    }

}//END SCRIPT
