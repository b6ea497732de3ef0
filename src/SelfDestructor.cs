/*
 * Removes its object lifeLength plus shrinkLength seconds after Start, optionally scaling it
 * linearly toward zero over the final shrinkLength seconds.
 */
using UnityEngine;

/// <summary>
/// Destroys itself after a set time, shrinking the graphic first.
/// </summary>
public class SelfDestructor : MonoBehaviour
{
	public float lifeLength = 0.5f;
	public float shrinkLength = 0.2f;
	public bool doShrink = true; 

	private float spawnTime;
	private float destroyTime;
	private Vector3 spawnScale;
	private Transform tr;

	void Start ()
	{
		spawnTime = Time.time;
		destroyTime = spawnTime + lifeLength + shrinkLength;
		tr = transform;
		spawnScale = tr.localScale;
	}

	void Update ()
	{
		if (Time.time > destroyTime) {
			Destroy(gameObject);
		} else if (doShrink) {
			float shrinkStartTime = destroyTime - shrinkLength;
			// Halfway through a 0.2 s shrink the factor is 0.5; a zero shrinkLength never reaches
			// here, as the destroy branch fires first.
			if (Time.time > shrinkStartTime) {
				float scaleFactor = 1 - (Time.time - shrinkStartTime) / shrinkLength;
				tr.localScale = spawnScale * scaleFactor;
			}
		}
	}
}
