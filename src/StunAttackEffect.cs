/*
 * Applies a stun attack once to each Attackable it reaches, whether overlapping at Start or
 * entering its trigger later. The force's x is flipped to the player's facing, read from
 * GameManager, and the effect follows followedTransform with z held at zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hits each Attackable it reaches once, with stun damage at its height and a push by its force.
/// </summary>
public class StunAttackEffect : MonoBehaviour
{
	public ActionHeight attackHeight = ActionHeight.None;
	public int damage = 0;
	public Transform followedTransform;
	public Vector3 force;

	private Transform tr;
	private Vector3 rotatedForce;
	private List<Attackable> attacked;

	void Start ()
	{
		tr = transform;
		FollowTransform();

		attacked = new List<Attackable>();

		Vector3 forwardDir = GameManager.instance.playerMovement.ForwardDir();
		float forwardForce;
		// Force x is given for a right-facing player; facing left negates it, so (3,1,0) becomes
		// (-3,1,0).
		if (forwardDir.x > 0)
			forwardForce = force.x;
		else
			forwardForce = -force.x;
		rotatedForce = force;
		rotatedForce.x = forwardForce;

		// Catches targets already inside at spawn, which would raise no trigger enter.
		float overlapRadius = collider.bounds.extents.x;
		Collider[] frontColliders = Physics.OverlapSphere(transform.position, overlapRadius);
		foreach (Collider collider in frontColliders) {
			HandleCollider(collider);
		}
	}

	void FixedUpdate ()
	{
		FollowTransform();
	}
	
	void OnTriggerEnter(Collider aCollider) 
	{
		HandleCollider(aCollider);
	}

	void HandleCollider(Collider aCollider) 
	{
		Attackable attackable = aCollider.GetComponent<Attackable>();
		// The attacked list keeps a target from being hit twice by the start sweep and later
		// triggers.
		if (attackable && !attacked.Contains(attackable)) {
			attackable.HandleStunAttack(attackHeight, damage, rotatedForce);
			attacked.Add(attackable);
		}
	}

	void FollowTransform()
	{
		if (followedTransform) {
			Vector3 pos = followedTransform.position;
			pos.z = 0;
			tr.position = pos;
		}
	}
}
