/*
 * When a collider carrying PlayerHealth enters this trigger, deals damage, spawns hitPrefab here,
 * then destroys itself.
 */
using UnityEngine;

public class PlayerDamager : MonoBehaviour {

	public GameObject hitPrefab;
	public int damage = 1;

	void OnTriggerEnter(Collider aCollider) {
		PlayerHealth health = aCollider.GetComponent<PlayerHealth>();
		
		if (health) {
			health.TakeDamage(damage);
			Instantiate(hitPrefab, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}

	}

}
