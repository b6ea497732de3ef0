/*
 * Ends the game when an object with PlayerHealth enters this trigger.
 */
using UnityEngine;

public class GameEnder : MonoBehaviour
{
	void OnTriggerEnter(Collider aCollider)
	{
		if (aCollider.GetComponent<PlayerHealth>()) {
			GameManager.instance.GameOver();
		}
	}
}
