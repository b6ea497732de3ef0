/*
 * Fires projectiles at the player on a timer that starts when the player first comes within
 * attackDist. A warning renderer shows during the last second before each shot, and a stun pushes
 * the next shot back.
 */
using UnityEngine;

public class EnemyAttacks : MonoBehaviour
{
	public Rigidbody projectilePrefab;
	public Transform fireTransform;
	public Renderer warningRenderer;

	public float secsBwAttacks = 3;
	public float attackDist = 10;

	public float projectileSpeed = 15;

	private float nextAttackTime;
	private bool activated = false;

	private Transform tr;

	void Start ()
	{
		// Reseeds the global generator from this instance's id, then stretches the interval by a
		// random 0 to 100%; for example, 3 becomes 3 to 6 seconds.
		Random.seed = GetInstanceID();
		secsBwAttacks += Random.value * secsBwAttacks;

		nextAttackTime = Time.time + secsBwAttacks;

		tr = transform;

		warningRenderer.enabled = false;
	}

	void Update ()
	{
		Vector3 pos = tr.position;
		if (Vector3.Distance(GameManager.instance.PlayerPos(), pos) > attackDist) {
			return;
		}
		if (!activated) {
			activated = true;
			nextAttackTime = Time.time + secsBwAttacks;
		}

		if (nextAttackTime <= Time.time) {
			Attack();
		} else if (nextAttackTime - 1 <= Time.time) {
			warningRenderer.enabled = true;
		}
	}

	void Attack()
	{
		// attack
		Rigidbody r = Instantiate(projectilePrefab, fireTransform.position, Quaternion.identity) as Rigidbody;
		Vector3 targetPos = GameManager.instance.PlayerPos();
		targetPos.y += 1.2f;
		// Velocity scales with the distance to the target, so farther shots fly faster. Adding 1.2
		// aims above the player's position.
		r.velocity = (targetPos - fireTransform.position) * projectileSpeed;

		warningRenderer.enabled = false;
		nextAttackTime = Time.time + secsBwAttacks;
	}

	public void Stunned()
	{
		// reset attack timer
		nextAttackTime = Time.time + GetComponent<Attackable>().stunTime + secsBwAttacks;
		warningRenderer.enabled = false;
	}
}
