// Stand-in for the Unity engine's UI Button and EventSystem. The EventSystem component reads the
// touches each frame: a tap that begins and ends on a collider whose object (or a parent) has a
// Button sets currentSelectedGameObject to that object and invokes the Button's onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.UI;

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; private set; }

		public GameObject currentSelectedGameObject { get; private set; }

		Button pressed;

		void OnEnable() { current = this; }

		void OnDisable()
		{
			if (current == this) current = null;
		}

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		void Update()
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.fingerId != 0) continue;
				if (touch.phase == TouchPhase.Began) pressed = ButtonAt(touch.position);
				if (touch.phase != TouchPhase.Ended) continue;
				Button released = ButtonAt(touch.position);
				if (released != null && released == pressed)
				{
					currentSelectedGameObject = released.gameObject;
					released.onClick.Invoke();
				}
				pressed = null;
			}
		}

		static Button ButtonAt(Vector2 screenPoint)
		{
			Camera cam = Camera.main;
			if (cam == null || !Physics.Raycast(cam.ScreenPointToRay(screenPoint), out RaycastHit hit)) return null;
			Button button = hit.collider.GetComponentInParent<Button>();
			return button != null && button.isActiveAndEnabled ? button : null;
		}
	}
}
