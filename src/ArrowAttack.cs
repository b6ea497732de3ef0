/*
 * Fires one arrow at the given height and spawns a fresh pickup near this object. GameManager does
 * the kill work and returns the hit count, which this passes back to the caller.
 */
using UnityEngine;

public class ArrowAttack : MonoBehaviour
{
	public Rigidbody flyingArrow;

	public Renderer bgRenderer;

	public ArrowPickup arrowPickupPrefab;

	public int FireForHeight(ActionHeight aHeight)
	{
		bgRenderer.material.color = GameManager.instance.ColorForActionHeight(aHeight);

		Vector3 screenLeftMostPoint = Camera.main.ScreenToWorldPoint (new Vector3(0, 0, 1));
		// Starts five units left of the screen's left edge, taken at depth 1, so the arrow flies
		// in from off screen.
		float xPos = screenLeftMostPoint.x - 5;
		float yPos = GameManager.instance.YPosForAttackHeight(aHeight);
		Vector3 arrowPos = new Vector3(xPos, yPos, 0);
		flyingArrow.transform.position = arrowPos;
		flyingArrow.velocity = Vector3.right * 300;

		float randXPos = transform.position.x + Random.value * 20 - 10;
		Vector3 pickupPos = new Vector3(randXPos, 50, 0);
		Instantiate (arrowPickupPrefab, pickupPos, Quaternion.identity);
		return GameManager.instance.ArrowAttackAtHeight(aHeight);
	}
}
