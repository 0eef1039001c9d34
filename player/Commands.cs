// The player's commands: tap, drag, key, wait and show, fed to the stand-in engine's input and
// frames of 1/60 s.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each command turns into input state followed by one or more engine frames, so the game sees it
/// exactly as it would see live input. Argument errors are raised as ArgumentException, which the
/// console loop prints before reading the next line.
/// </summary>
public static class Commands
{
	public static void Run(string line)
	{
		// A null separator splits on any whitespace, and RemoveEmptyEntries drops runs of spaces.
		// A blank line therefore gives no words and does nothing.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "tap":
				// Exactly two arguments are read as X and Y. Any other count joins the arguments
				// back into one target for Point, which accepts an object name or an "X,Y" pair.
				Vector2 at = words.Length == 3 ? new Vector2(Number(words[1]), Number(words[2])) : Point(Rest(words, 1));
				// Began and Ended each get their own frame, so the press and the release never
				// fall in the same update.
				Touch(at, TouchPhase.Began);
				Touch(at, TouchPhase.Ended);
				break;
			case "drag":
				// Each target must be a single word, so a drag needs an "X,Y" pair or an object
				// name without spaces.
				if (words.Length != 3) throw new ArgumentException("drag FROM TO");
				Drag(Point(words[1]), Point(words[2]));
				break;
			case "key":
				// The key name may contain spaces, and one frame follows the press so the game
				// reads it.
				Input.PressKey(Input.ParseKey(Rest(words, 1)));
				Engine.Frame();
				break;
			case "wait":
				Engine.Run(Number(Rest(words, 1)));
				break;
			case "show":
				foreach (string seen in Show()) Console.WriteLine(seen);
				break;
			default:
				throw new ArgumentException("unknown command: " + words[0] + " (tap, drag, key, wait, show, quit)");
		}
	}

	/// <summary>
	/// Joins every word from index from onward with single spaces. For example,
	/// ["key","left","shift"] with from 1 gives "left shift". It throws, naming the command, when
	/// nothing follows it.
	/// </summary>
	static string Rest(string[] words, int from)
	{
		if (words.Length <= from) throw new ArgumentException(words[0] + " needs an argument");
		return string.Join(" ", words.Skip(from));
	}

	static float Number(string text)
	{
		// With the invariant culture, "1.5" parses the same on any machine locale.
		// NumberStyles.Float allows a sign, a decimal point and an exponent.
		if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) throw new ArgumentException("not a number: " + text);
		return value;
	}

	static void Touch(Vector2 at, TouchPhase phase)
	{
		Input.SetTouch(at, phase);
		Engine.Frame();
	}

	static void Drag(Vector2 from, Vector2 to)
	{
		Touch(from, TouchPhase.Began);
		const int steps = 8;
		// A drag takes ten frames: Began at from, eight evenly spaced Moved steps, then Ended at
		// to. From (0,0) to (80,40), step 1 is (10,5) and step 8 is (80,40).
		for (int i = 1; i <= steps; i++) Touch(from + (to - from) * (i / (float)steps), TouchPhase.Moved);
		Touch(to, TouchPhase.Ended);
	}

	/// <summary>An object's name (the screen point of its collider, else of itself) or "X,Y".</summary>
	public static Vector2 Point(string target)
	{
		// A target that splits into two parseable parts is used directly as a screen point,
		// without looking for any object.
		string[] xy = target.Split(',');
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			return new Vector2(x, y);
		GameObject go = GameObject.Find(target);
		if (go == null) throw new ArgumentException("nothing active is named " + target);
		// The first enabled BoxCollider on the object or its children is used, so a disabled
		// collider is passed over.
		BoxCollider box = go.GetComponentsInChildren<BoxCollider>().FirstOrDefault(b => b.enabled);
		if (box == null) return Camera.main.WorldToScreenPoint(go.transform.position);
		Vector3 center = box.transform.TransformPoint(box.center);
		// This is the collider's world height, used to spread the probes from its top edge to its
		// bottom edge.
		float height = box.size.y * box.transform.lossyScale.y;
		// Where another object lies over the centre (a card under the next one), the point is
		// taken from the part that shows, searching from the top edge down.
		for (int i = 0; i < 20; i++)
		{
			// The probes start at 0.475 of the height above the centre (i=0) and move down by 0.05
			// each time, ending at -0.475 (i=19). The first probe whose ray hits this collider
			// first is returned.
			Vector3 screen = Camera.main.WorldToScreenPoint(center + new Vector3(0, height * (0.475f - i * 0.05f), 0));
			if (Physics.Raycast(Camera.main.ScreenPointToRay(screen), out RaycastHit hit) && hit.collider == box) return screen;
		}
		// When no probe reaches the collider, the covered centre is returned anyway.
		return Camera.main.WorldToScreenPoint(center);
	}

	/// <summary>What a person would see: each visible sprite, text and mesh, nearest first.</summary>
	public static List<string> Show()
	{
		var seen = new List<(float z, string line)>();
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			// An object turned between 90 and 270 degrees about y faces away from the camera and
			// is skipped.
			float y = go.transform.eulerAngles.y;
			MeshRenderer mesh = go.GetComponent<MeshRenderer>();
			if ((mesh != null && !mesh.enabled) || (y > 90 && y < 270)) continue;
			string what = null;
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			// A sprite wins over a text, and a fully transparent one is hidden. An object counts
			// as a bare mesh only when it has neither a sprite nor a text component.
			if (sprite != null && sprite.enabled && sprite.color.a > 0) what = "sprite " + sprite.CurrentSpriteName;
			else if (text != null && text.enabled && text.color.a > 0) what = "text \"" + text.text.Replace("\n", "\\n") + "\"";
			else if (sprite == null && text == null && mesh != null) what = "mesh";
			if (what == null) continue;
			Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
			// Objects whose position projects outside the screen rectangle are left out, even if
			// part of them shows.
			if (screen.x < 0 || screen.x > Screen.width || screen.y < 0 || screen.y > Screen.height) continue;
			// Positions are rounded to whole pixels and printed with the invariant culture.
			seen.Add((go.transform.position.z, string.Format(CultureInfo.InvariantCulture, "{0}: {1} at {2:0},{3:0}", go.name, what, screen.x, screen.y)));
		}
		// The camera sits at z -100 looking along +z, so a smaller z is nearer. OrderBy is stable,
		// so ties keep the order of Engine.Objects.
		return seen.OrderBy(s => s.z).Select(s => s.line).ToList();
	}
}
