/*
 * Builds small scenes of touch controls (tag buttons, drag areas, knobs, sliders, a snap bar, an
 * expander, joysticks and a draggable card) and drives them with simulated touches, drags and
 * timed frames. The checks cover child positions, rotations and a shared panel. ButtonScene keeps
 * the reset-stats panel in the panel field, which the button tests read and switch off between
 * gestures, so a button firing shows up as the panel turning on or off.
 */
using UnityEngine;
using Xunit;
using Mode = GUI_tag_btn.operate_on_enum;

public class TouchControlTests
{
	GameObject panel;

	// Buttons named for the solitaire receiver's routes that show and hide its reset-stats panel.
	SR ButtonScene(params (float y, Mode mode)[] buttons)
	{
		SR sr = null;
		Engine.Build(() =>
		{
			sr = GuiRig.Scripts();
			sr.GUI_btn_receiver_script.Solitaire = true;
			panel = Build.Obj("ResetStatsNotification");
			panel.SetActive(false);
			sr.GSF_SolitaireGui.ResetStatsNotification = panel;
			foreach (var (y, mode) in buttons)
			{
				GUI_tag_btn btn = GuiRig.Control<GUI_tag_btn>("Btn" + mode, 0, y, 4, 1.6f);
				Build.Text("Label", btn.transform.GetChild(0), mode.ToString());
				btn.operate_on = mode;
				// Every button gets the route that shows the panel as its name and the close route
				// as its second name, so all tags in a scene fire the same receiver.
				btn.name = "BtnResetStatsNotification";
				btn.second_name = "BtnResetStatsNotificationClose";
			}
		});
		Engine.Frame();
		return sr;
	}

	[Fact]
	public void ButtonFiresItsReceiverOnceOnFingerUpOfAnyFingerAndNotWhenTheFingerSlidesOff()
	{
		using var play = new Play();
		ButtonScene((0, Mode.Finger_Up));
		// Touching down alone does nothing; the panel opens when the finger lifts.
		GuiRig.Touch(0, 0, TouchPhase.Began);
		Assert.False(panel.activeSelf);
		GuiRig.Touch(0, 0, TouchPhase.Ended);
		Assert.True(panel.activeSelf);

		panel.SetActive(false);
		Engine.Run(0.5f);
		// A drag that ends six units away, off the button, does not fire it, but the same tap made
		// with finger 1 does.
		GuiRig.Drag(0, 0, 6, 0);
		Assert.False(panel.activeSelf);

		GuiRig.Touch(0, 0, TouchPhase.Began, 1);
		GuiRig.Touch(0, 0, TouchPhase.Ended, 1);
		Assert.True(panel.activeSelf);
	}

	[Fact]
	public void TagsDispatchFingerDownDownUpClickHoldAndSwipeToTheButton()
	{
		using var play = new Play();
		ButtonScene((4, Mode.Finger_Down), (2, Mode.Finger_Down_Up), (0, Mode.Click), (-2, Mode.Finger_Hold), (-4, Mode.Swipe));

		// Finger_Down fires on touch down only, so lifting after the panel is cleared leaves it
		// off.
		GuiRig.Touch(0, 4, TouchPhase.Began);
		Assert.True(panel.activeSelf);
		panel.SetActive(false);
		GuiRig.Touch(0, 4, TouchPhase.Ended);
		Assert.False(panel.activeSelf);

		// Finger_Down_Up fires the show route on down and the close route on up.
		GuiRig.Touch(0, 2, TouchPhase.Began);
		Assert.True(panel.activeSelf);
		GuiRig.Touch(0, 2, TouchPhase.Ended);
		Assert.False(panel.activeSelf);

		// Click fires on a quick tap but not on a press held for 0.2 s before lifting.
		Commands.Run("tap " + GuiRig.At(0, 0).Replace(',', ' '));
		Assert.True(panel.activeSelf);
		panel.SetActive(false);
		GuiRig.Touch(0, 0, TouchPhase.Began);
		Engine.Run(0.2f);
		GuiRig.Touch(0, 0, TouchPhase.Ended);
		Assert.False(panel.activeSelf);

		// Finger_Hold fires while the finger is down: the panel, cleared after the touch began, is
		// on again one frame later, and it stays off once the finger lifts.
		GuiRig.Touch(0, -2, TouchPhase.Began);
		panel.SetActive(false);
		Engine.Frame();
		Assert.True(panel.activeSelf);
		GuiRig.Touch(0, -2, TouchPhase.Ended);
		panel.SetActive(false);
		Engine.Run(0.2f);
		Assert.False(panel.activeSelf);

		// A three-unit drag to the right fires the swipe with direction "right". A short half-unit
		// move leaves that value in place, and only the later tap reports the swipe as too slow.
		GuiRig.Drag(-1.5f, -4, 1.5f, -4);
		Assert.True(panel.activeSelf);
		GUI_tag_btn swipe = GameObject.Find("BtnSwipe").GetComponent<GUI_tag_btn>();
		Assert.Equal("right", swipe.swipe_direction);
		GuiRig.Touch(0.5f, -4, TouchPhase.Began);
		GuiRig.Touch(1, -4, TouchPhase.Moved);
		GuiRig.Touch(1, -4, TouchPhase.Ended);
		Assert.Equal("right", swipe.swipe_direction);
		Commands.Run("tap 400 80");
		Assert.Equal("Swipe Was Too Slow", swipe.swipe_direction);
	}

	// A scrollable GUI_tag_drag with a GUI_tag_scroll (child_transform set as the inspector has it).
	static GUI_tag_drag Area(float y)
	{
		GUI_tag_drag area = GuiRig.Control<GUI_tag_drag>("Area", 0, y, 40, 6);
		area.child_transform = area.transform.GetChild(0);
		area.funtionality = GUI_tag_drag.funtionality_enum.Scrollable_Area;
		area.slider_x_limit = -6;
		area.slider_y_limit = 3;
		area.gameObject.AddComponent<GUI_tag_scroll>();
		return area;
	}

	[Fact]
	public void TagDragMovesTheChildWithinItsLimitsAndTagScrollGlidesItOnByItsLastMoveOnly()
	{
		using var play = new Play();
		GUI_tag_drag area = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			area = Area(0);
		});
		Engine.Frame();

		// The child follows the two-unit drag at once, then glides on to between -3.5 and -4.
		GuiRig.Drag(0, 0, -2, 0);
		Assert.InRange(GuiRig.Child(area).x, -2.1f, -2);
		Engine.Run(1);
		Assert.InRange(GuiRig.Child(area).x, -4, -3.5f);

		// A new touch stops the glide, so x is unchanged 0.3 s later.
		GuiRig.Touch(0, 0, TouchPhase.Began);
		float x = GuiRig.Child(area).x;
		Engine.Run(0.3f);
		Assert.Equal(x, GuiRig.Child(area).x);

		// Lifting far off without a move gives no glide, while a tiny final move of -0.25 starts a
		// glide of 0.5 to 1.5 units.
		GuiRig.Touch(6, -1, TouchPhase.Ended);
		Engine.Run(0.3f);
		Assert.Equal(x, GuiRig.Child(area).x);
		GuiRig.Touch(0, 0, TouchPhase.Began);
		GuiRig.Touch(-0.25f, 0, TouchPhase.Moved);
		GuiRig.Touch(-0.25f, 0, TouchPhase.Ended);
		Engine.Run(0.3f);
		Assert.InRange(GuiRig.Child(area).x, x - 1.5f, x - 0.5f);

		// A drag of -12 in x and +5 in y is clamped to the limits, x -6 and y 3.
		GuiRig.Drag(6, -1, -6, 4);
		Assert.Equal(new Vector3(-6, 3, 0), GuiRig.Child(area));
	}

	[Fact]
	public void TagDragKeepsALimitedHorizontalControlOnItsAxisAndWithinItsRadiusForAnyFinger()
	{
		using var play = new Play();
		GUI_tag_drag knob = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			knob = GuiRig.Control<GUI_tag_drag>("Knob", 0, 0, 1, 1);
			knob.child_transform = knob.transform.GetChild(0);
			knob.direction = GUI_tag_drag.direction_enum.Horizontal;
			knob.limited_movement = true;
			knob.movement_radius_x = 1.5f;
		});
		Engine.Frame();

		// The horizontal knob drops the y of the drag and clamps x to the 1.5 radius, and finger 1
		// clamps the other side the same way.
		GuiRig.Drag(0, 0, 3, 1);
		Assert.Equal(new Vector3(1.5f, 0, 0), GuiRig.Child(knob));
		GuiRig.Touch(1.5f, 0, TouchPhase.Began, 1);
		GuiRig.Touch(-3, 0, TouchPhase.Moved, 1);
		Assert.Equal(new Vector3(-1.5f, 0, 0), GuiRig.Child(knob));
	}

	[Fact]
	public void TagSliderMirrorsItsHandleOntoTheAreaAndStopsItsGlide()
	{
		using var play = new Play();
		GUI_tag_drag area = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			area = Area(4);
			GUI_tag_drag handle = GuiRig.Control<GUI_tag_drag>("Handle", 0, -4, 1, 1);
			handle.limited_movement = true;
			handle.movement_radius_x = 2;
			GUI_tag_slider slider = handle.gameObject.AddComponent<GUI_tag_slider>();
			slider.slider_of_1 = area.transform;
			slider.axis_1 = "x";
			slider.axis_1_length = 10;
		});
		Engine.Frame();

		// One handle unit moves the area by -5, so the handle, clamped at radius 2 by the second
		// drag, holds the area at -10.
		GuiRig.Drag(0, -4, 1, -4);
		Assert.Equal(-5, GuiRig.Child(area).x, 3);
		GuiRig.Drag(1, -4, 4, -4);
		Assert.Equal(-10, GuiRig.Child(area).x, 3);

		// Dragging the area starts a glide, and touching the handle, now at x 2, stops it.
		GuiRig.Drag(0, 4, -2, 4);
		GuiRig.Touch(2, -4, TouchPhase.Began);
		float x = GuiRig.Child(area).x;
		Engine.Run(0.3f);
		Assert.Equal(x, GuiRig.Child(area).x);
	}

	[Fact]
	public void TagDragSliderAndItsAreaMoveEachOtherInProportionAndTheSliderStopsTheAreasGlide()
	{
		using var play = new Play();
		GUI_tag_drag slider = null, area = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			slider = GuiRig.Control<GUI_tag_drag>("Slider", -2, -4, 1, 1); // first: the area's Start sizes it
			slider.funtionality = GUI_tag_drag.funtionality_enum.Slider;
			slider.direction = GUI_tag_drag.direction_enum.Horizontal;
			slider.slider_x_limit = 4;
			slider.slider_BG = Build.Obj("SliderBG", slider.transform).transform;
			Build.Obj("SliderBGSprite", slider.slider_BG).AddComponent<tk2dTiledSprite>();
			slider.transform.GetChild(0).gameObject.AddComponent<tk2dTiledSprite>();
			area = Area(4);
			area.funtionality = GUI_tag_drag.funtionality_enum.Scrollable_Area_and_Slider;
			area.direction = GUI_tag_drag.direction_enum.Horizontal;
			area.slider_x_limit = -12;
			area.target_x_axis = slider.transform;
			slider.target_x_axis = area.transform;
		});
		Engine.Frame();

		// Moving the slider one unit sets the area to -4.5. Dragging the area three more units to
		// -7.5 puts the slider at 7.5 × 2/9 = 5/3, and the touch below lands on the slider there
		// and stops the area's glide.
		GuiRig.Drag(-2, -4, -1, -4);
		Assert.Equal(-4.5f, GuiRig.Child(area).x, 3);
		GuiRig.Drag(0, 4, -3, 4);
		Assert.Equal(GuiRig.Child(area).x * -2 / 9, GuiRig.Child(slider).x, 3); // 1.67 at -7.5
		GuiRig.Touch(-2 + 5 / 3f, -4, TouchPhase.Began);
		float x = GuiRig.Child(area).x;
		Engine.Run(0.3f);
		Assert.Equal(x, GuiRig.Child(area).x);
	}

	[Fact]
	public void TagSnapMovesItsTargetTowardTheFingerUntilItLiftsOrItsTouchIsCancelled()
	{
		using var play = new Play();
		Transform marker = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			marker = Build.Obj("Marker", null, -4, 0).transform;
			GuiRig.Control<GUI_tag_snap>("SnapBar", 0, 0, 10, 1).object_to_snap = marker;
		});
		Engine.Frame();

		// Held at x 3 for a second, the marker reaches 3.
		GuiRig.Touch(3, 0, TouchPhase.Began);
		Engine.Run(1);
		Assert.Equal(3, marker.position.x, 3);
		GuiRig.Touch(3, 0, TouchPhase.Ended);

		// A touch lifted at once still leaves the marker moved 1.5 toward -3 after 0.3 s.
		GuiRig.Touch(-3, 0, TouchPhase.Began);
		GuiRig.Touch(-3, 0, TouchPhase.Ended);
		Engine.Run(0.3f);
		Assert.Equal(1.5f, marker.position.x, 3);

		// A cancelled touch freezes the marker where it is, and a later touch still moves it.
		GuiRig.Touch(-3, 0, TouchPhase.Began);
		GuiRig.Touch(-3, 0, TouchPhase.Canceled);
		float x = marker.position.x;
		Engine.Run(0.3f);
		Assert.Equal(x, marker.position.x);
		GuiRig.Touch(3, 0, TouchPhase.Began);
		Engine.Run(1);
		Assert.Equal(3, marker.position.x, 3);
	}

	[Fact]
	public void TagExpandDragsItsChildWithinItsStartOffsetAndTurnsItsJoystick()
	{
		using var play = new Play();
		GUI_tag_expand expand = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			// The pad at (-3, 1) puts the expander at world (0, 0) and its child, at local (2, 1),
			// at world (2, 1).
			expand = GuiRig.Control<GUI_tag_expand>("Expand", 3, -1, 1, 1, Build.Obj("Pad", null, -3, 1).transform);
			expand.transform.GetChild(0).localPosition = new Vector3(2, 1, 0);
			expand.transform.GetChild(0).gameObject.AddComponent<tk2dTiledSprite>();
			expand.limited_movement = true;
			expand.joystick_controller = true;
			expand.radius = 3;
			expand.joystick = Build.Obj("Arrow", null, 0, 0).transform;
			Build.Obj("ArrowTip", expand.joystick);
		});
		Engine.Frame();

		// The drag by (-8, -4) stops at (-2, -1), the start offset mirrored. The joystick tip sits
		// at that offset's length, sqrt 5 ≈ 2.236, inside radius 3, and the stick turns to
		// atan2(-1, -2) ≈ 206.57 degrees.
		GuiRig.Drag(2, 1, -6, -3);
		Assert.Equal(new Vector3(-2, -1, 0), GuiRig.Child(expand));
		Assert.Equal(2.236f, expand.joystick.GetChild(0).localPosition.x, 3);
		Assert.Equal(206.57f, expand.joystick.localEulerAngles.z, 1);
	}

	[Fact]
	public void JoysticksFollowTheFingerWithinTheirRadiusTurnTowardItAndCentreOnRelease()
	{
		using var play = new Play();
		GUI_joystick stick = null;
		GUI_tag_drag knob = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			Transform pad = Build.Obj("Pad", null, -2, -1).transform; // both sticks off their parent's origin
			// With the pad at (-2, -1), the stick sits at world (0, 0) and the knob at world (6,
			// 0).
			stick = GuiRig.Control<GUI_joystick>("Stick", 2, 1, 2, 2, pad);
			stick.radius = 2;
			stick.joystick = Build.Obj("Arrow").transform;
			Build.Obj("ArrowTip", stick.joystick);
			stick.joystick_helper = Build.Obj("Helper").transform;
			knob = GuiRig.Control<GUI_tag_drag>("Knob", 8, 1, 2, 2, pad);
			knob.funtionality = GUI_tag_drag.funtionality_enum.Joystick;
			knob.radius = 2;
			knob.joystick = Build.Obj("KnobArrow").transform;
			Build.Obj("KnobArrowTip", knob.joystick);
			knob.joystick_helper = Build.Obj("KnobHelper").transform;
		});
		Engine.Frame();

		// The child follows the finger to (-3, 3), while the tip stops at radius 2, turned to 135
		// degrees, the angle of (-3, 3).
		GuiRig.Touch(0, 0, TouchPhase.Began);
		GuiRig.Touch(-3, 3, TouchPhase.Moved);
		Assert.Equal(new Vector3(-3, 3, 0), GuiRig.Child(stick));
		Assert.Equal(new Vector3(2, 0, 0), stick.joystick.GetChild(0).localPosition);
		Assert.Equal(135, stick.joystick.localEulerAngles.z, 3);
		// With the finger straight above at 3, the helper is held on the radius at (0, 2).
		GuiRig.Touch(0, 2.5f, TouchPhase.Moved);
		GuiRig.Touch(0, 3, TouchPhase.Moved);
		Assert.Equal(0, stick.joystick_helper.position.x, 3);
		Assert.Equal(2, stick.joystick_helper.position.y, 3);

		// Lifting the finger returns both the child and the tip to zero.
		GuiRig.Touch(-3, 3, TouchPhase.Ended);
		Assert.Equal(Vector3.zero, GuiRig.Child(stick));
		Assert.Equal(Vector3.zero, stick.joystick.GetChild(0).localPosition);

		// Within the knob's radius of 2, a move of 1.5 straight up puts the tip at 1.5 and turns
		// it to 90 degrees.
		GuiRig.Touch(6, 0, TouchPhase.Began);
		GuiRig.Touch(6, 1.5f, TouchPhase.Moved);
		Assert.Equal(new Vector3(1.5f, 0, 0), knob.joystick.GetChild(0).localPosition);
		Assert.Equal(90, knob.joystick.localEulerAngles.z, 3);
	}

	[Fact]
	public void DragMovesAFaceUpCardWithTheFingerAndLeavesAHiddenOne()
	{
		using var play = new Play();
		Card card = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			GUI_drag drag = GuiRig.Control<GUI_drag>("QH", 0, 0, 1.5f, 2);
			Build.Sprite("Face", drag.transform, "QH");
			Build.Obj("ChildCards", drag.transform);
			drag.transform.GetChild(0).gameObject.AddComponent<tk2dSprite>();
			card = drag.gameObject.AddComponent<Card>();
		});
		Engine.Frame();

		// A face-up card follows the finger and is moved to z -30.
		GuiRig.Touch(0, 0, TouchPhase.Began);
		GuiRig.Touch(2, 1, TouchPhase.Moved);
		Assert.Equal(new Vector3(2, 1, -30), card.transform.localPosition);
		GuiRig.Touch(2, 1, TouchPhase.Ended);
		Assert.Equal(new Vector3(480, 280, 0), card.GetComponent<GUI_drag>().FingerLiftedPosition);

		// Once hidden, the card ignores the drag and stays where the last drag left it.
		card.Hidden = true;
		GuiRig.Drag(2, 1, -2, 0);
		Assert.Equal(new Vector3(2, 1, -30), card.transform.localPosition);
	}
}
