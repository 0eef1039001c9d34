/*
 * Runs sprite alpha fades and transform moves as coroutines. Both go through tween, which waits
 * out any delay, calls apply each frame with progress from 0 toward 1, then once more with exactly
 * 1. Only after that do the callers deactivate the sprite if asked and call onDone.
 */
using UnityEngine;
using System.Collections;

public class AnimationsLibrary : MonoBehaviour
{
	public static AnimationsLibrary ins;

	/// <summary>
	/// Each curve maps progress from 0 to 1 onto 0 to 1: at 0.5, linear gives 0.5, easeIn 0.25 and
	/// easeOut 0.75.
	/// </summary>
	public System.Func<float, float> linear = t => t;
	public System.Func<float, float> easeIn = t => t * t;
	public System.Func<float, float> easeOut = t => 1 - (1 - t) * (1 - t);

	void Awake ()
	{
		ins = this;
	}

	public void fadeIn (tk2dBaseSprite sprite, float time, System.Func<float, float> easing, System.Action onDone)
	{
		sprite.gameObject.SetActive(true);
		StartCoroutine(fade(sprite, 1, time, false, easing, onDone));
	}

	public void fadeOut (tk2dBaseSprite sprite, float time, bool deactivateWhenClear, System.Func<float, float> easing, System.Action onDone = null)
	{
		StartCoroutine(fade(sprite, 0, time, deactivateWhenClear, easing, onDone));
	}

	IEnumerator fade (tk2dBaseSprite sprite, float alpha, float time, bool deactivateWhenClear, System.Func<float, float> easing, System.Action onDone)
	{
		// Only alpha changes, starting from the sprite's current alpha; the colour channels are
		// kept as captured here.
		Color start = sprite.color;
		yield return StartCoroutine(tween(time, 0, (float t) => sprite.color = new Color(start.r, start.g, start.b, Mathf.Lerp(start.a, alpha, easing(t)))));
		if (deactivateWhenClear)
		{
			sprite.gameObject.SetActive(false);
		}
		if (onDone != null)
		{
			onDone();
		}
	}

	public void move (Transform target, Vector3 from, Vector3 to, float time, bool local, System.Action onDone, float delay)
	{
		StartCoroutine(moving(target, from, to, time, local, onDone, delay));
	}

	IEnumerator moving (Transform target, Vector3 from, Vector3 to, float time, bool local, System.Action onDone, float delay)
	{
		// Moves are always linear, since no easing is applied here.
		yield return StartCoroutine(tween(time, delay, (float t) =>
		{
			Vector3 position = Vector3.Lerp(from, to, t);
			if (local) target.localPosition = position; else target.position = position;
		}));
		if (onDone != null)
		{
			onDone();
		}
	}

	IEnumerator tween (float time, float delay, System.Action<float> apply)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		float elapsed = 0;
		// With time 0 or less the loop is skipped, and apply(1) snaps straight to the end.
		while (elapsed < time)
		{
			// Progress stays below 1 inside the loop: time 0.25 with 0.1 s frames applies 0, 0.4
			// and 0.8, then 1 after the loop.
			apply(elapsed / time);
			yield return null;
			elapsed += Time.deltaTime;
		}
		apply(1);
	}
}
