/*
 * Tweens one transform's position, rotation or scale over a time measured in game time, not by
 * counting frames. Animate stores the settings and starts Begin, which waits out the delay and
 * takes the first step. Update then steps each frame until the end value is set, after which
 * finished runs once.
 */
using UnityEngine;
using System.Collections;

public class ScriptAnims : MonoBehaviour
{
	public GameObject selfGameObject;
	public Transform selfTransform;

	Transform target;
	Vector3 from, to;
	float time;
	double startTime;
	string property;
	System.Func<float, float> easing;
	bool local;
	bool running;
	System.Action finished;

	public void Animate (Transform _target, Vector3 _from, Vector3 _to, float _time, float _delay, string _property, bool _local, System.Func<float, float> _easing, System.Action _finished)
	{
		selfGameObject = gameObject;
		selfTransform = transform;
		target = _target;
		from = _from;
		to = _to;
		time = _time;
		// Property is matched without regard to case; any other name changes nothing but still
		// finishes.
		property = _property.ToLower();
		local = _local;
		easing = _easing;
		finished = _finished;
		StartCoroutine(Begin(_delay));
	}

	IEnumerator Begin (float delay)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		startTime = Time.timeAsDouble;
		running = true;
		Step();
	}

	void Update ()
	{
		if (running)
		{
			Step();
		}
	}

	void Step ()
	{
		double elapsed = Time.timeAsDouble - startTime;
		// The 1e-5 margin ends the tween once it is within a hair of time, and time 0 ends on the
		// first step.
		if (elapsed < time - 1e-5)
		{
			// LerpUnclamped lets an easing that leaves the range 0 to 1 overshoot the ends.
			Apply(Vector3.LerpUnclamped(from, to, easing((float)(elapsed / time))));
			return;
		}
		Apply(to);
		running = false;
		finished();
	}

	void Apply (Vector3 value)
	{
		if (property == "position")
		{
			if (local) target.localPosition = value; else target.position = value;
		}
		if (property == "rotation")
		{
			if (local) target.localEulerAngles = value; else target.eulerAngles = value;
		}
		if (property == "scale")
		{
			target.localScale = value;
		}
	}
}
