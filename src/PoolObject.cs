/*
 * Caches its transform and any ParticleSystem on the same object once, in Awake.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour
{
	[HideInInspector] public Transform selfTransform;
	[HideInInspector] public ParticleSystem particleSystemAttached;

	void Awake ()
	{
		selfTransform = transform;
		particleSystemAttached = GetComponent<ParticleSystem>();
	}
}
