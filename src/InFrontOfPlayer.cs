using UnityEngine;

// for hoops so I dont have to do a static offset
public class InFrontOfPlayer : MonoBehaviour
{
	public PlayerMovementController playerMovement;

	private Vector3 forwardDir = Vector3.zero;

	void Update ()
	{
		Vector3 curForwardDir = playerMovement.ForwardDir();
		// does this frame have a different forward dir than the last?
		if (forwardDir != curForwardDir) {
			Vector3 pos = transform.position;
			pos.x = playerMovement.transform.position.x + curForwardDir.x;
			transform.position = pos;
			forwardDir = curForwardDir;
		}
	}
}
