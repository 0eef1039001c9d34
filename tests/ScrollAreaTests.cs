/*
 * Builds a horizontal or two-axis GUI_scrollable_area, on its own or tied to a GUI_slider, and
 * drives it with simulated drags, touches and timed frames while checking its child's position.
 * The first test traces a plain drag, a swipe glide and the stop at each limit. The second checks
 * that area and slider move each other at a fixed ratio. The two theories run the same Swipes
 * sequence on both area types, and the direction they pass sets the expected y.
 */
using UnityEngine;
using Xunit;

public class ScrollAreaTests
{
	[Fact]
	public void AreaFollowsADragWithinItsLimitsAndASwipeGlidesItToALimitAtMost()
	{
		using var play = new Play();
		GUI_scrollable_area area = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			area = GuiRig.Control<GUI_scrollable_area>("List", 0, 0, 40, 4);
			area.direction = GUI_scrollable_area.direction_enum.Horizontal;
			area.x_limit = -10;
			area.enable_swipe = true;
		});
		Engine.Frame();

		// A one-unit drag moves the child exactly one unit, and a further second of frames adds no
		// glide.
		GuiRig.Drag(0, 0, -1, 0);
		Engine.Run(1);
		Assert.Equal(-1, GuiRig.Child(area).x, 3);

		// This four-unit drag takes x to -5, and the swipe glide carries it on: to between -9.5
		// and -8 after one second, then onto the -10 limit after 2.1 seconds in all.
		GuiRig.Drag(0, 0, -4, 0);
		Engine.Run(1);
		Assert.InRange(GuiRig.Child(area).x, -9.5f, -8);
		Engine.Run(1.1f);
		Assert.Equal(-10, GuiRig.Child(area).x, 3);

		// Dragging back eight units puts x at -2 at once, and the glide that follows stops at 0,
		// the upper end of the range.
		GuiRig.Drag(0, 0, 8, 0);
		Assert.Equal(-2, GuiRig.Child(area).x, 1);
		Engine.Run(2.1f);
		Assert.Equal(0, GuiRig.Child(area).x, 3);
	}

	[Fact]
	public void AreaAndItsSliderMoveEachOtherInProportion()
	{
		using var play = new Play();
		GUI_scrollable_area_and_slider area = null;
		GUI_slider bar = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			area = GuiRig.Control<GUI_scrollable_area_and_slider>("List", 0, 2, 40, 4);
			area.direction = GUI_scrollable_area_and_slider.direction_enum.Horizontal;
			area.x_limit = -12;
			bar = GuiRig.Control<GUI_slider>("Bar", -2, -4, 1, 1);
			bar.transform.GetChild(0).gameObject.AddComponent<tk2dTiledSprite>();
			bar.direction = GUI_slider.direction_enum.Horizontal;
			bar.slider_bg = Build.Obj("BarBG", bar.transform).transform;
			bar.slider_bg.gameObject.AddComponent<tk2dTiledSprite>().dimensions = new Vector2(160, 20);
			area.slider_target_x = bar.transform;
			bar.slider_target_x = area.transform;
		});
		Engine.Frame();

		// Two units of area drag move the bar 0.5, so the bar moves a quarter as far as the area
		// and in the opposite direction.
		GuiRig.Drag(0, 2, -2, 2);
		Assert.Equal(0.5f, GuiRig.Child(bar).x, 3);

		// The bar's child sits at 0.5 under a bar at x -2, so this drag starts on it and moves it
		// to 1.5, which sets the area to -6, four times as far in the other direction.
		GuiRig.Drag(-1.5f, -4, -0.5f, -4);
		Assert.Equal(-6, GuiRig.Child(area).x, 3);
		// This drag asks for 8.5 more units, but the bar stops at 3 and the area stops at its -12
		// limit.
		GuiRig.Drag(-0.5f, -4, 8, -4);
		Assert.Equal(3, GuiRig.Child(bar).x, 3);
		Assert.Equal(-12, GuiRig.Child(area).x, 3);
	}

	[Theory]
	[InlineData(GUI_scrollable_area.direction_enum.Horizontal, 0)]
	[InlineData(GUI_scrollable_area.direction_enum.Both, 4.5f)]
	public void AreaGlidesOnlyFromASwipeAlongItsAxes(GUI_scrollable_area.direction_enum direction, float y)
	{
		using var play = new Play();
		GUI_scrollable_area area = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			area = GuiRig.Control<GUI_scrollable_area>("List", 0, 0, 40, 12);
			area.direction = direction;
			area.x_limit = -10;
			area.y_limit = 10;
			area.enable_swipe = true;
		});
		Engine.Frame();
		Swipes(area, y);
	}

	[Theory]
	[InlineData(GUI_scrollable_area_and_slider.direction_enum.Horizontal, 0)]
	[InlineData(GUI_scrollable_area_and_slider.direction_enum.Both, 4.5f)]
	public void AreaAndSliderGlidesOnlyFromASwipeAlongItsAxes(GUI_scrollable_area_and_slider.direction_enum direction, float y)
	{
		using var play = new Play();
		GUI_scrollable_area_and_slider area = null;
		Engine.Build(() =>
		{
			GuiRig.Scripts();
			area = GuiRig.Control<GUI_scrollable_area_and_slider>("List", 0, 0, 40, 12);
			area.direction = direction;
			area.x_limit = -10;
			area.y_limit = 10;
			area.enable_swipe = true;
			GUI_slider bar = GuiRig.Control<GUI_slider>("Bar", 0, -8, 1, 1); // one bar for both axes
			bar.transform.GetChild(0).gameObject.AddComponent<tk2dTiledSprite>();
			bar.slider_bg = Build.Obj("BarBG", bar.transform).transform;
			bar.slider_bg.gameObject.AddComponent<tk2dTiledSprite>().dimensions = new Vector2(160, 160);
			area.slider_target_x = area.slider_target_y = bar.transform;
			bar.slider_target_x = bar.slider_target_y = area.transform;
		});
		Engine.Frame();
		Swipes(area, y);
	}

	// A touch with one short move (too slow to swipe), a swipe up (to y where the area scrolls up),
	// a swipe to the left, then a tap.
	static void Swipes(Component area, float y)
	{
		GuiRig.Touch(0, 0, TouchPhase.Began);
		GuiRig.Touch(-0.125f, 0, TouchPhase.Moved);
		GuiRig.Touch(-0.125f, 0, TouchPhase.Ended);
		Engine.Run(2.1f);
		// The short, slow move above leaves x at -0.125 with no glide. After this upward swipe, y
		// is 0 when the area scrolls only horizontally and 4.5 when it scrolls both ways.
		GuiRig.Drag(0, 0, 0, 2);
		Engine.Run(2.1f);
		Assert.Equal(new Vector3(-0.125f, y, 0), GuiRig.Child(area));
		// After this left swipe, its glide and the tap, x rests at -4.625, which is 4.5 to the
		// left of -0.125.
		GuiRig.Drag(0, 0, -2, 0);
		Engine.Run(2.1f);
		Commands.Run("tap 400 240");
		Engine.Run(2.1f);
		Assert.Equal(new Vector3(-4.625f, y, 0), GuiRig.Child(area));
	}
}
