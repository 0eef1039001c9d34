/*
 * Turns a press on this button into calls to SR.GUI_btn_receiver_script.initiate, with operate_on
 * choosing when each call happens. finger_touched starts a press and records the finger. Update
 * then follows that finger id, or the mouse in the editor, through finger_moved until
 * finger_lifted ends the press. While the press is held, the object is scaled down and the child's
 * tk2d sprite or text is dimmed, and both are undone on release. When colorEffect is on, RayCast
 * cancels the press without firing if the finger slides off the button.
 */
using UnityEngine;

//START SCRIPT
public class GUI_tag_btn : MonoBehaviour
{
    //SCRIPTS
    public SR SR;
    [HideInInspector] public parameters parameters;

    /// <summary>
    /// Finger_Down fires on touch, Finger_Hold fires every frame while held, Finger_Up fires on
    /// release, Click fires only on a quick release, Swipe fires on release with a direction, and
    /// Finger_Down_Up fires name on touch and second_name on release.
    /// </summary>
    public enum operate_on_enum { Finger_Down, Finger_Hold, Finger_Up, Click, Swipe, Finger_Down_Up };
    public operate_on_enum operate_on = operate_on_enum.Finger_Up;

    private int finger_id;
    private bool mouse_held_down;
    private float recorded_time;

    /// <summary>
    /// Seconds, measured against Time.realtimeSinceStartup. With the default 0.1, a press of 0.08 s
    /// fires and a press of 0.12 s does not.
    /// </summary>
    public float click_detect_duration = 0.1f;

    public bool pressed_effect;
    public float scale_down = 0.9f;

    private Touch touch;

    [HideInInspector] public Transform self_transform;
    [HideInInspector] public Transform child_transform;

    [HideInInspector] public tk2dSprite child_transformtk2dSprite;
    [HideInInspector] public tk2dTiledSprite child_transformtk2dTiledSprite;
    [HideInInspector] public tk2dTextMesh child_transformTextMesh;

    private Vector3 finger_recorded_position;
    private Vector3 child_transform_recorded_position;

    public string name;
    public string second_name;
    public float swipe_sensitivity = 1f;
    public float swipe_detection_distance = 1f;
    private Vector3 finger_delta_position;
    private Vector3 finger_current_position;
    private float swipe_intensity;
    [HideInInspector] public string swipe_direction;
    private float swipe_angle;


    public int index;
    public string type;
    public float value;
    public bool active = true;
    public bool colorEffect;
    public bool PlaySound = true;


    [HideInInspector] public RaycastHit hit;
    private Ray ray;
    /// <summary>
    /// RayCast tests only colliders on layer 8.
    /// </summary>
    private int layerMask = 1 << 8;
    /// <summary>
    /// Set at random for each button and compared in RayCast to tell whether the collider under the
    /// finger belongs to this same button.
    /// </summary>
    public float ButtonId;






    /// <summary>
    /// Finds SR on the object named Scripts_Reference and takes the first child as the visual,
    /// marking its GUI_TAGS as btn. It caches the child's tk2d components; any of these may be
    /// null, and later code checks each one. colorEffect is switched on whenever the child has
    /// children of its own, whatever the inspector said.
    /// </summary>
    public void assign_variables()
    {
        SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
        self_transform = transform;
        child_transform = self_transform.GetChild(0);
        self_transform.GetChild(0).GetComponent<GUI_TAGS>().btn = true;
        parameters = GetComponent<parameters>();

        child_transformtk2dSprite = child_transform.GetComponent<tk2dSprite>();
        child_transformtk2dTiledSprite = child_transform.GetComponent<tk2dTiledSprite>();
        child_transformTextMesh = child_transform.GetComponent<tk2dTextMesh>();
        if (child_transform.childCount > 0) { colorEffect = true; }
        ButtonId = Random.Range(0.001f, 100000);
    }



    void Start()
    {
        // assign_variables runs only when SR was not already set, so an earlier explicit call is
        // not repeated.
        if (SR == null) { assign_variables(); }
    }




    void Update()
    {
        // Nothing is tracked until finger_touched has started a press.
        if (mouse_held_down)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                touch = Input.touches[i];
                // Only the finger that started the press is followed; other touches are ignored.
                if (touch.fingerId == finger_id)
                {
                    if (touch.phase == TouchPhase.Moved) { // FINGER MOVED
                        finger_moved(touch.position);
                    }
                    if (touch.phase == TouchPhase.Ended) { // FINGER LIFTED UP
                        finger_lifted();
                    }
                    // A cancelled touch restores the pressed look but fires nothing.
                    if (touch.phase == TouchPhase.Canceled) { finger_lifted(false); } // TOUCH CANCELLED: NO ACTION
                }
            }
            // In the editor, the mouse position goes to finger_moved every frame whether or not it
            // moved, and releasing the left button ends the press.
            if (Application.isEditor)
            {
                finger_moved(Input.mousePosition);
                if (Input.GetMouseButtonUp(0)) { // MOUSE EDITOR
                    finger_lifted();
                }
            }
            // Finger_Hold calls initiate once per frame for as long as the press lasts.
            if (operate_on == operate_on_enum.Finger_Hold) { 
                        SR.GUI_btn_receiver_script.initiate(name, self_transform);
            }
        }
    }





    //___________________________________________________________FINGER_TOUCHED
    public void finger_touched(int finger_id_, Vector3 finger_position)
    {
        // A second finger on a button that is already held is ignored until the first finger is
        // lifted.
        if (!mouse_held_down)
        {
            this.mouse_held_down = true;
            this.finger_id = finger_id_;
            this.finger_recorded_position = finger_position;
            // Clearing the delta means a swipe with no movement ends with zero intensity.
            this.finger_delta_position = Vector3.zero;
            if (this.operate_on == operate_on_enum.Click) { this.recorded_time = Time.realtimeSinceStartup; }
            //______________FINGER_DOWN_FUNCTION
            if (operate_on == operate_on_enum.Finger_Down) { 
                        SR.GUI_btn_receiver_script.initiate(name, self_transform);
            }
            if (operate_on == operate_on_enum.Finger_Down_Up) { 

                        SR.GUI_btn_receiver_script.initiate(name, self_transform);
            }
            // The pressed look scales x and y to scale_down and darkens sprites to half grey. Text
            // keeps its colour, but its alpha drops to 0.3. finger_lifted restores scale 1 and
            // full colour or alpha.
            if (this.pressed_effect) { this.transform.localScale = new Vector3(this.scale_down, this.scale_down, 1f); }
            if (this.colorEffect) {
                if (this.child_transformtk2dSprite != null) { this.child_transformtk2dSprite.color = new Color(0.5f, 0.5f, 0.5f); }
                if (this.child_transformtk2dTiledSprite != null) { this.child_transformtk2dTiledSprite.color = new Color(0.5f, 0.5f, 0.5f); }
                if (this.child_transformTextMesh != null) { this.child_transformTextMesh.color = new Color(this.child_transformTextMesh.color.r, this.child_transformTextMesh.color.g, this.child_transformTextMesh.color.b, 0.3f); }
            }
        }
    }//___________________________________________________________

    private void finger_moved(Vector3 finger_position)
    {
        // Only the last movement step is kept: the delta is the current position minus the
        // previous one, and the recorded position then moves on to the current one.
        if (this.operate_on == operate_on_enum.Swipe)
        {
            this.finger_current_position = finger_position;
            this.finger_delta_position = this.finger_current_position - this.finger_recorded_position;
            this.finger_recorded_position = finger_position;
        }
        // Slide-off detection runs only for buttons with colorEffect.
        if (this.colorEffect)
        {
            this.finger_current_position = finger_position;
            RayCast();
        }
    }

    /// <summary>
    /// Casts from SelfCam through the finger's screen point, up to 200 units, on layer 8. The press
    /// is cancelled without action when nothing is hit, or when the hit collider's parent has no
    /// GUI_tag_btn or one with a different ButtonId.
    /// </summary>
    void RayCast()
    {
        ray = this.SR.GUI_Manager_script.SelfCam.ScreenPointToRay(this.finger_current_position);
        if (Physics.Raycast(ray, out hit, 200, layerMask))
        {
            var hit_btn_script = hit.transform.parent.GetComponent<GUI_tag_btn>();
            if (hit_btn_script != null)
            {
                if (hit_btn_script.ButtonId != this.ButtonId) { finger_lifted(false); }
            }
            else
            {
                finger_lifted(false);
            }
        }
        else
        {
            finger_lifted(false);
        }
    }



    private void finger_lifted(bool TakeAction = true)
    {
        // The look is restored on every ending, whether the press fired or was cancelled.
        if (pressed_effect) { self_transform.localScale = new Vector3(1, 1, 1); }
        if (this.colorEffect)
        {
            if (this.child_transformtk2dSprite != null) { this.child_transformtk2dSprite.color = new Color(1, 1, 1); }
            if (this.child_transformtk2dTiledSprite != null) { this.child_transformtk2dTiledSprite.color = new Color(1, 1, 1); }
            if (this.child_transformTextMesh != null) { this.child_transformTextMesh.color = new Color(this.child_transformTextMesh.color.r, this.child_transformTextMesh.color.g, this.child_transformTextMesh.color.b, 1); }
        }

        if (TakeAction)
        {
            if (this.operate_on == operate_on_enum.Finger_Up) { this.SR.GUI_btn_receiver_script.initiate(this.name, this.self_transform); }
            // A hold longer than click_detect_duration ends silently.
            if (this.operate_on == operate_on_enum.Click && ((Time.realtimeSinceStartup - this.recorded_time) < this.click_detect_duration)) { this.SR.GUI_btn_receiver_script.initiate(this.name, this.self_transform); }
            if (this.operate_on == operate_on_enum.Swipe) { swipe_detector(); }
            if (this.operate_on == operate_on_enum.Finger_Down_Up)
            {
                this.SR.GUI_btn_receiver_script.initiate(this.second_name, this.self_transform);
            }
        }
        // Cleared last so that the next finger_touched is accepted.
        this.mouse_held_down = false;
    }


    /// <summary>
    /// Rebuilds the last movement step from finger_current_position and finger_delta_position.
    /// Intensity is the step's length times resolution_factor, divided by 4, times
    /// swipe_sensitivity. The atan2 angle is shifted into 0 to 360 and split into four 90-degree
    /// sectors centred on right, up, left and down. For example, a step of (3, 4) gives about 53
    /// degrees, which is "up", and (-5, -1) gives -169 + 360 = 191, which is "left".
    /// </summary>
    void swipe_detector()
    {
        this.finger_recorded_position = this.finger_current_position - this.finger_delta_position;
        finger_current_position = this.finger_recorded_position + this.finger_delta_position;
        this.swipe_intensity = Vector3.Distance(this.finger_recorded_position, this.finger_current_position) * this.SR.GUI_Manager_script.resolution_factor;
        this.swipe_intensity = (this.swipe_intensity / 4) * this.swipe_sensitivity;
        Vector2 center = new Vector2(this.finger_recorded_position.x, this.finger_recorded_position.y);
        Vector2 targetPos = new Vector2(this.finger_current_position.x, this.finger_current_position.y);
        swipe_angle = Mathf.Atan2(targetPos.y - center.y, targetPos.x - center.x) * 180 / Mathf.PI;
        if (swipe_angle < 0) { swipe_angle = swipe_angle + 360; }
        if (swipe_angle > 315 || swipe_angle <= 45) { this.swipe_direction = "right"; }
        if (swipe_angle > 45 && swipe_angle <= 135) { this.swipe_direction = "up"; }
        if (swipe_angle > 135 && swipe_angle <= 225) { this.swipe_direction = "left"; }
        if (swipe_angle > 225 && swipe_angle <= 315) { this.swipe_direction = "down"; }
        // Zero intensity, which comes from no movement after the touch, replaces the direction
        // with a text marker; initiate is still called.
        if (swipe_intensity == 0) { this.swipe_direction = "Swipe Was Too Slow"; }
        this.SR.GUI_btn_receiver_script.initiate(this.name, this.self_transform);
    }
}//END SCRIPT
