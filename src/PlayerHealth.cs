/*
 * Registers itself with GameManager on Start; damage that brings health to zero or below calls
 * GameOver.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	
	public int health = 20;

	void Start() {
		GameManager.instance.playerHealth = this;
	}
	
	public void TakeDamage(int aDamage) {
		health -= aDamage;

		if (health <= 0) {
			GameManager.instance.GameOver();
		}
	}

	public void Heal(int aHeal) {
		// Healing is ignored once health has reached zero.
		if (health > 0) {
			health += aHeal;
		}
	}

}
