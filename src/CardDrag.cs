using UnityEngine;
using UnityEngine.UI;

public class CardDrag : MonoBehaviour
{
    public enum direction_enum
    {
        Horizontal,
        Vertical,
        Both
    }

    public SR SR;
    public direction_enum direction = direction_enum.Both;           // the direction the card may be dragged in
    private bool horizontal = false;
    private bool vertical = false;

    private bool mouse_held_down = false;               // is the finger held down
    private int finger_id;                           // which finger id is controlling it
    private Transform self_transform;                  // a reference to the transform
    private Transform child_transform;   
    private Vector3 finger_recorded_position;		// the position of the finger when it touched the element
    [HideInInspector]
    public Vector3 FingerLiftedPosition;		// the position of the finger when you take it off the element
    private Vector3 child_transform_recorded_position;
    private Card Card;
    private float temp_x;
    private float temp_y;

    // called before the first frame
    void Start()
    {
        if (SR == null)
        {
            SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
        }
        self_transform = transform;
        child_transform = self_transform.GetChild(0);
        child_transform.GetComponent<GUI_TAGS>().GUI_drag = true;

        if (direction == direction_enum.Horizontal || direction == direction_enum.Both)
        {
            horizontal = true;
        }
        if (direction == direction_enum.Vertical || direction == direction_enum.Both)
        {
            vertical = true;
        }
        Card = GetComponent<Card>();
    }

    private Touch touch;        // creates a touch element to find each finger touch
    // called every frame
    void Update()
    {
        if (mouse_held_down)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {                      // runs a loop over the fingers touching
                touch = Input.touches[i];                               // gets the variables of the index of the fingers - i
                if (touch.fingerId == finger_id)
                {                         // finds the finger id of the current finger

                    if (touch.phase == TouchPhase.Moved)
                    {             // if the finger moves
                        finger_moved(touch.position);                 // sends the finger position to the finger_moved function
                    }
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {            // if the finger is no longer touching
                        finger_lifted(touch.position);              // send the finger position to the finger_lifted function
                    }
                }
            }
            if (Application.isEditor)
            {
                finger_moved(Input.mousePosition);
                if (Input.GetMouseButtonUp(0))
                {
                    finger_lifted(Input.mousePosition);
                }
            }
        }
    }

    // called when the element is touched
    public void finger_touched(int finger_id_local, Vector3 finger_position)
    {
        if (!SR.GSF_Solitaire.GameoverAnimtionRunning && !SR.GSF_Solitaire.GameStartAnimtionRunning && !SR.GSF_Solitaire.CardAnimating && !mouse_held_down && !Card.Hidden)
        {   // if the finger is not held down on this object
            if (Card.DeckCard)
            {                                     // if this is a deck card - 
                if (Card.HeiarchyIndex != Card.SelfTransform.parent.childCount - 1)
                {  // and this isn't the topmost of the deck - 
                    return;                                                      // burn this run
                }
            }
            mouse_held_down = true;                             // the finger is now being held down
            finger_id = finger_id_local;                        // store the id of the finger
            finger_recorded_position = finger_position;  // get the position of the finger starting point
            child_transform_recorded_position = self_transform.localPosition;     // get the position of the dragable part
        }
    }

    // when the finger is dragged along the screen - 
    void finger_moved(Vector3 finger_position)
    {      // gets the location of where the finger is
        // (Finger movement / screen-scaled swipe multiple) gives the amount the object needs to move - adding to object position
        temp_x = child_transform_recorded_position.x + (finger_position.x - finger_recorded_position.x) / (40f * (Screen.width / 800f));
        temp_y = child_transform_recorded_position.y + (finger_position.y - finger_recorded_position.y) / (40f * (Screen.height / 480f));
        self_transform.localPosition = new Vector3(temp_x, temp_y, -30f);
    }


    // when the finger is taken off the object - 
    void finger_lifted(Vector3 FingerPosition)
    {   // stores the position of the finger after it was lifted
        FingerLiftedPosition = FingerPosition;
        mouse_held_down = false;            // the finger is no longer held down on this object
    }

}
