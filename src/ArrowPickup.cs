using UnityEngine;

public class ArrowPickup : MonoBehaviour
{
	public bool activateIndicator = true; // when it is spawned by attack it is not

	void Start ()
	{
		// The most recently started flagged pickup replaces any earlier indicator target.
		if (activateIndicator) {
			GameManager.instance.arrowIndicators.ActivateForPickup(this);
		}
	}
}
