/*
 * Runs the README example: dragging a horizontal scrollable area moves its content by the drag
 * length converted to world units.
 */
using UnityEngine;
using Xunit;

public class ReadmeExampleTests
{
	[Fact]
	public void PlacingAComponentRunsAsWritten()
	{
		using var play = new Play();
		Engine.Reset();
		GUI_scrollable_area area = null;
		Engine.Build(() =>
		{
			SR sr = Build.Obj("Scripts_Reference").AddComponent<SR>();
			GameObject manager = Build.Obj("3_GUI_MANAGER", null, 0, 0, -50);
			manager.tag = "MainCamera";
			manager.AddComponent<Camera>();
			sr.GUI_Manager_script = manager.AddComponent<GUI_Manager>();

			area = Build.Obj("List").AddComponent<GUI_scrollable_area>();
			area.direction = GUI_scrollable_area.direction_enum.Horizontal;
			area.x_limit = -10;
			GameObject content = Build.Obj("ListContent", area.transform);
			content.AddComponent<GUI_TAGS>();
			// This 40 by 4 box on the GUI layer is the surface the drag has to hit.
			Build.Box(content, 40, 4, Build.GuiLayer);
		});
		Engine.Frame();                       // Start: each script finds its parts
		Commands.Run("drag 400,240 240,240"); // 160 pixels left: 4 units
		float x = area.transform.GetChild(0).localPosition.x; // -4
		Assert.Equal(-4, x, 3);
	}
}
