// The home scene: GSF_Home with its blackout sprite, the Checkers and Solitaire buttons, and the
// gamepad mapper with the button that toggles it.
using UnityEngine;

/// <summary>
/// Builds the home scene's menu and gamepad mapper and wires them to GSF_Home.
/// </summary>
public static class HomeScene
{
	public static void Build()
	{
		global::Build.Camera();
		global::Build.EventSystem();

		GameObject scripts = global::Build.Obj("GSF_Home");
		// The animations library and data manager live on the same object as GSF_Home.
		scripts.AddComponent<AnimationsLibrary>();
		scripts.AddComponent<DataManager>();
		GSF_Home home = scripts.AddComponent<GSF_Home>();
		home.blackoutSprite = global::Build.Sprite("Blackout", null, "blackout", 0, 0, -50);
		home.blackoutSprite.color = Color.black;

		global::Build.Text("Title", null, "Solitaire & Checkers", 0, 4);
		// Index 0 loads checkers and 1 loads solitaire.
		global::Build.Button("Checkers", null, "Checkers", -3, 1, () => home.loadGame(0));
		global::Build.Button("Solitaire", null, "Solitaire", 3, 1, () => home.loadGame(1));

		controllerGamepadBridge bridge = scripts.AddComponent<controllerGamepadBridge>();
		bridge.buttonsKeyCodes = new[] { KeyCode.JoystickButton0, KeyCode.JoystickButton1, KeyCode.JoystickButton2, KeyCode.JoystickButton3 };

		GameObject mapperObject = global::Build.Obj("GamepadMapper");
		gamepadMapper mapper = mapperObject.AddComponent<gamepadMapper>();
		mapper.gamepadBridge = bridge;
		mapper.redColor = Color.red;
		mapper.greenColor = Color.green;
		mapper.elements = global::Build.Obj("GamepadElements", mapperObject.transform, 0, -1);
		// The slot array is sized from the key-code array, so there is one slot per gamepad
		// button.
		mapper.buttonsHighligterTransform = new Transform[bridge.buttonsKeyCodes.Length];
		for (int i = 0; i < mapper.buttonsHighligterTransform.Length; i++)
			mapper.buttonsHighligterTransform[i] = global::Build.Sprite("GamepadSlot" + i, mapper.elements.transform, "gamepad_button", -3 + 2 * i, 0).transform;
		mapper.highlighter = global::Build.Sprite("GamepadHighlighter", mapper.elements.transform, "highlight", -3, 0, -0.1f);
		mapper.highlighter.color = Color.red;
		mapper.msgMesh = global::Build.Text("GamepadMessage", mapper.elements.transform, "press the button higligted with \nred on your gamepad", 0, 1.5f);
		// btnMesh is the button's label, the first text mesh under it.
		mapper.btnMesh = global::Build.Button("ConfigureGamepad", null, "Configure gamepad", 0, -4, mapper.toggle).GetComponentsInChildren<tk2dTextMesh>()[0];
	}
}
