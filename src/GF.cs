/*
 * Gathers helpers the game calls by name. Each tween runs on a new ScriptAnims child object.
 * animate_position converts the start value into the end value's space, deactivates its helper
 * when done and hands the callback name and target to the GUI receiver. AnimatePosition instead
 * destroys its helper and sends the callback as a Unity message. Fades step the alpha of every
 * tk2d sprite and text under an object, and spawning goes through SR.newPool.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class GF : MonoBehaviour
{
	public SR SR;

	void Start ()
	{
		if (SR == null)
		{
			SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}
	}

	//Modes of the from and to values in animate_position: w = world | l = local
	public Transform animate_position (Transform target, Vector3 from, Vector3 to, float time, float delay, string ease, string property, string callback = "", string fromMode = "l", string toMode = "l", bool worldSpace = false)
	{
		// The tween runs in local space unless toMode is "w" or worldSpace is set. from is
		// converted to that space, so a world from with a local to becomes a parent-relative
		// point.
		bool local = toMode != "w" && !worldSpace;
		if (fromMode == "w" && local)
		{
			from = WorldToLocal(target, from, property);
		}
		if (fromMode != "w" && !local)
		{
			from = LocalToWorld(target, from, property);
		}

		ScriptAnims anims = Helper();
		anims.Animate(target, from, to, time, delay, property, local, Easing(ease), () =>
		{
			// The helper stays as an inactive child of GF, and despawn likewise only deactivates
			// such helpers.
			anims.selfGameObject.SetActive(false);
			if (!string.IsNullOrEmpty(callback))
			{
				SR.GUI_btn_receiver_script.initiate(callback, target);
			}
		});
		return anims.selfTransform;
	}

	public ScriptAnims AnimatePosition (Transform target, Vector3 from, Vector3 to, float time, string property, bool local, string ease, float delay = 0, string callback = null, GameObject callbackReceiver = null, string callbackParameter = null)
	{
		ScriptAnims anims = Helper();
		anims.Animate(target, from, to, time, delay, property, local, Easing(ease), () =>
		{
			Destroy(anims.selfGameObject);
			if (!string.IsNullOrEmpty(callback))
			{
				(callbackReceiver != null ? callbackReceiver : target.gameObject).SendMessage(callback, callbackParameter);
			}
		});
		return anims;
	}

	ScriptAnims Helper ()
	{
		GameObject helper = new GameObject("ScriptAnims");
		helper.transform.parent = transform;
		return helper.AddComponent<ScriptAnims>();
	}

	System.Func<float, float> Easing (string ease)
	{
		// Names match without regard to case, and ease must not be null. Any unknown name,
		// "linear" included, gives linear.
		ease = ease.ToLower();
		if (ease == "easein")
		{
			return t => t * t;
		}
		if (ease == "slippery_start")
		{
			return t => 1 - (1 - t) * (1 - t);
		}
		return t => t;
	}

	static Vector3 WorldToLocal (Transform target, Vector3 value, string property)
	{
		Transform parent = target.parent;
		if (parent == null) return value;
		// Rotations convert by subtracting the parent's Euler angles axis by axis: world (0,90,0)
		// under a parent at (0,30,0) gives local (0,60,0).
		if (property == "rotation") return value - parent.eulerAngles;
		return parent.InverseTransformPoint(value);
	}

	static Vector3 LocalToWorld (Transform target, Vector3 value, string property)
	{
		Transform parent = target.parent;
		if (parent == null) return value;
		if (property == "rotation") return value + parent.eulerAngles;
		return parent.TransformPoint(value);
	}

	public void despawn (Transform instance, string pool)
	{
		if (instance.GetComponent<ScriptAnims>() != null)
		{
			instance.gameObject.SetActive(false);
		}
		else
		{
			SR.newPool.despawn(instance);
		}
	}

	public Transform instantiate (string name, Vector3 position, Transform parent, string pool)
	{
		return SR.newPool.spawn(name, position, parent).selfTransform;
	}

	public void opacityIncrease (GameObject target, float speed)
	{
		target.SetActive(true);
		StartCoroutine(Fade(target, speed, false));
	}

	public void opacityReduce (GameObject target, float speed, bool deactivateWhenClear)
	{
		StartCoroutine(Fade(target, -speed, deactivateWhenClear));
	}

	IEnumerator Fade (GameObject target, float speed, bool deactivateWhenClear)
	{
		// Inactive children are included. Each frame, alpha moves by speed times deltaTime, so
		// speed 2 takes about half a second from 0 to 1.
		tk2dBaseSprite[] sprites = target.GetComponentsInChildren<tk2dBaseSprite>(true);
		tk2dTextMesh[] texts = target.GetComponentsInChildren<tk2dTextMesh>(true);
		bool fading = true;
		while (fading)
		{
			yield return null;
			fading = false;
			foreach (tk2dBaseSprite sprite in sprites)
			{
				sprite.color = Faded(sprite.color, speed, ref fading);
			}
			foreach (tk2dTextMesh text in texts)
			{
				text.color = Faded(text.color, speed, ref fading);
			}
		}
		if (deactivateWhenClear)
		{
			target.SetActive(false);
		}
	}

	static Color Faded (Color color, float speed, ref bool fading)
	{
		color.a = Mathf.Clamp01(color.a + speed * Time.deltaTime);
		// The loop goes on while any sprite or text has not yet reached 1 when rising, or 0 when
		// falling.
		fading |= speed > 0 ? color.a < 1 : color.a > 0;
		return color;
	}

	public string FormattedNumber (int number)
	{
		// Grouping is culture-invariant, so 1234567 gives "1,234,567" whatever the device's
		// locale.
		return number.ToString("N0", CultureInfo.InvariantCulture);
	}
}
