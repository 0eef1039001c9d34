/*
 * Despawns its object into pool after it has been enabled for life seconds; OnEnable restarts the
 * count on each reuse.
 */
using UnityEngine;

public class particleBridge : MonoBehaviour
{
	public Pool pool;
	public float life = 1;

	float shownFor;

	void OnEnable ()
	{
		shownFor = 0;
	}

	void Update ()
	{
		shownFor += Time.deltaTime;
		if (shownFor >= life)
		{
			pool.despawn(transform);
		}
	}
}
