/*
 * When an arrow pickup touches this trigger, this hides the edge markers, spawns arrowPickupPrefab
 * at the pickup's spot, destroys the pickup and arms the player with an arrow.
 */
using UnityEngine;

public class ArrowPickerUpper : MonoBehaviour
{
	public PlayerActionController playerAction;
	public GameObject arrowPickupPrefab;

	void OnTriggerEnter(Collider aCollider)
	{
		if (aCollider.GetComponent<ArrowPickup>()) {
			GameManager.instance.arrowIndicators.Deactivate();
			Instantiate(arrowPickupPrefab, aCollider.transform.position, Quaternion.identity);
			Destroy (aCollider.gameObject);
			playerAction.hasArrow = true;
			playerAction.UpdateIndicators();
		}
	}
}
