/*
 * Moves the player through a CharacterController, either in a timed straight rush or by walking
 * with gravity, and eases the model toward its facing. The public methods only set state that
 * Update consumes; walking input is cleared after each normal frame, so it must be sent every
 * frame. Start registers the instance with GameManager.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerMovementController : MonoBehaviour
{
	public Transform playerModel;
	public float moveSpeed = 3;
	public float rushSpeed = 10;
	public float fallSpeed = 5;
	public float jumpSpeed = 10;

	private Vector3 lookDir;
	private Vector3 moveInputDir;
	private Vector3 rushDir;
	private float airYSpeed;
	private float rushFinishTime;
	private CharacterController charController;
	private PlayerAnimationController animController;

	void Start ()
	{
		lookDir = new Vector3(1, 0, -1);
		moveInputDir = Vector3.zero;
		airYSpeed = 0;
		// Far in the past, so no rush is active at start.
		rushFinishTime = -5000;
		charController = GetComponent<CharacterController>();	
		animController = GetComponent<PlayerAnimationController>();

		GameManager.instance.playerMovement = this;
	}
	
	void Update ()
	{
		playerModel.rotation = Quaternion.Lerp(playerModel.rotation, Quaternion.LookRotation(lookDir), Time.deltaTime*10);

		// rush moving
		if (Time.time < rushFinishTime) {
			charController.Move(rushDir.normalized * rushSpeed * Time.deltaTime);
			return;
		}

		// normal moving
		Vector3 moveDelta = moveInputDir * moveSpeed;
		// Vertical speed falls by fallSpeed per second and is floored at -fallSpeed; a jump at 10
		// with fallSpeed 5 rises for 2 seconds.
		airYSpeed = Mathf.Max(-fallSpeed, airYSpeed - fallSpeed * Time.deltaTime);
		moveDelta.y = airYSpeed;
		charController.Move(moveDelta * Time.deltaTime);

		// animating
		animController.isRunning = (moveInputDir != Vector3.zero);
		animController.isJumping = !charController.isGrounded;

		moveInputDir = Vector3.zero;
	}

	public void MoveInDir(float aDir)
	{
		// Zero or negative input faces and moves left.
		if (aDir > 0) {
			lookDir = new Vector3(1, 0, -1);
			moveInputDir = new Vector3(1, 0, 0);
		}
		else {
			lookDir = new Vector3(-1, 0, -1);
			moveInputDir = new Vector3(-1, 0, 0);
		}
	}

	public void RushInDirForSecs(Vector3 aDir, float aSecs)
	{
		rushFinishTime = Time.time + aSecs;
		rushDir = aDir;
		// Any leftover jump or fall speed is dropped when a rush starts.
		airYSpeed = 0;
	}

	public void RushForwardForSecs(float aSecs)
	{
		RushInDirForSecs(ForwardDir(), aSecs);
	}

	public void JumpButtonDown()
	{
		if (charController.isGrounded) {
			airYSpeed = jumpSpeed;
		}
	}

	public Vector3 ForwardDir()
	{
		return lookDir.x > 0 ?  Vector3.right : Vector3.left;
	}
}
