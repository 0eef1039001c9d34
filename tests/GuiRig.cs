// The rig a scene gives the touch controls, built inside Engine.Build: "Scripts_Reference" (SR,
// GF, sounds, GUI_btn_receiver and the solitaire scripts its routes reach; GSF_Solitaire disabled,
// its Start needs the whole table) and "3_GUI_MANAGER" (main camera at z -50 and GUI_Manager).
// A control is an object with its script and a first child holding GUI_TAGS and a collider on
// layer 8. Points are world units; the camera shows 40 pixels a unit around 400,240.
using System;
using UnityEngine;

public static class GuiRig
{
	public static SR Scripts()
	{
		GameObject refs = Build.Obj("Scripts_Reference");
		SR sr = refs.AddComponent<SR>();
		sr.GF_script = refs.AddComponent<GF>();
		sr.sounds_script = refs.AddComponent<sounds>();
		sr.sounds_script.soundClipNames = new string[0];
		sr.GUI_btn_receiver_script = refs.AddComponent<GUI_btn_receiver>();
		sr.GSF_Solitaire = refs.AddComponent<GSF_Solitaire>();
		sr.GSF_Solitaire.enabled = false;
		sr.GSF_SolitaireGui = refs.AddComponent<GSF_SolitaireGui>();
		GameObject manager = Build.Obj("3_GUI_MANAGER", null, 0, 0, -50);
		manager.tag = "MainCamera";
		manager.AddComponent<Camera>();
		sr.GUI_Manager_script = manager.AddComponent<GUI_Manager>();
		return sr;
	}

	public static T Control<T>(string name, float x, float y, float width, float height, Transform parent = null) where T : Component
	{
		T control = Build.Obj(name, parent, x, y).AddComponent<T>();
		GameObject touch = Build.Obj(name + "Touch", control.transform);
		touch.AddComponent<GUI_TAGS>();
		Build.Box(touch, width, height, Build.GuiLayer);
		return control;
	}

	public static string At(float x, float y) { return FormattableString.Invariant($"{400 + 40 * x},{240 + 40 * y}"); }

	public static void Drag(float x, float y, float toX, float toY) { Commands.Run("drag " + At(x, y) + " " + At(toX, toY)); }

	public static void Touch(float x, float y, TouchPhase phase, int finger = 0)
	{
		Input.SetTouch(new Vector2(400 + 40 * x, 240 + 40 * y), phase, finger);
		Engine.Frame();
	}

	public static Vector3 Child(Component control) { return control.transform.GetChild(0).localPosition; }
}
