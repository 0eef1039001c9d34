// Small helpers the scene builders share: objects, sprites, texts, colliders and buttons, set up
// in code as Unity's inspector would have them. The art is blank: sprites carry names only.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Build
{
	public const int GuiLayer = 8;

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static tk2dSprite Sprite(string name, Transform parent, string spriteName, float x = 0, float y = 0, float z = 0)
	{
		tk2dSprite sprite = Obj(name, parent, x, y, z).AddComponent<tk2dSprite>();
		sprite.SetSprite(spriteName);
		return sprite;
	}

	public static tk2dTextMesh Text(string name, Transform parent, string text, float x = 0, float y = 0, float z = 0)
	{
		tk2dTextMesh mesh = Obj(name, parent, x, y, z).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static BoxCollider Box(GameObject go, float width, float height, int layer = 0)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 0.1f);
		go.layer = layer;
		return box;
	}

	/// <summary>The main camera (800 x 480 pixels, 40 a unit) looking along +z from z -100.</summary>
	public static Camera Camera(string name = "Main Camera")
	{
		GameObject go = Obj(name, null, 0, 0, -100);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	public static EventSystem EventSystem()
	{
		return Obj("EventSystem").AddComponent<EventSystem>();
	}

	/// <summary>A Unity UI button: a sprite with a label and a collider, its onClick calling the action.</summary>
	public static Button Button(string name, Transform parent, string label, float x, float y, UnityAction onClick, float z = 0)
	{
		tk2dSprite sprite = Sprite(name, parent, "button", x, y, z);
		Text(name + "Label", sprite.transform, label, 0, 0, -0.1f);
		Box(sprite.gameObject, 3, 1);
		Button button = sprite.gameObject.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}
}
