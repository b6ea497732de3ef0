/*
 * Shows a left or right edge marker while a tracked arrow pickup sits at the screen's side.
 * Pickups turn it on when they spawn, and the player's pick-up trigger turns it off. It registers
 * with GameManager in Start so those callers can reach it.
 */
using UnityEngine;

public class ArrowIndicators : MonoBehaviour
{
	public Renderer leftRenderer;
	public Renderer rightRenderer;
	
	private bool isActivated = false;

	private ArrowPickup pointedPickup;

	void Start ()
	{
		GameManager.instance.arrowIndicators = this;
	}

	void Update ()
	{
		if (isActivated && pointedPickup) {
			Vector3 pickupScreenPos = Camera.main.WorldToScreenPoint(pointedPickup.transform.position);
			bool showLeft = false;
			bool showRight = false;
			// A pickup within 10 pixels of an edge counts as off screen on that side. Anywhere
			// else, both markers hide.
			if (pickupScreenPos.x <= 10) {
				showLeft = true;
			} else if (pickupScreenPos.x >= Screen.width - 10) {
				showRight = true;
			}
			leftRenderer.enabled = showLeft;
			rightRenderer.enabled = showRight;
		}
	}

	public void ActivateForPickup(ArrowPickup aPickup)
	{
		pointedPickup = aPickup;
		isActivated = true;
	}

	public void Deactivate()
	{
		pointedPickup = null;
		isActivated = false;
		leftRenderer.enabled = false;
		rightRenderer.enabled = false;
	}
}
