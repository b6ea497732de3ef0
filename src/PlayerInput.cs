/*
 * Reads keyboard and axis input each frame and forwards it to the movement and action controllers
 * on the same object, which RequireComponent makes sure exist. Escape quits in any state; once the
 * HUD reports game over, all other input is ignored.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerActionController))]
[RequireComponent(typeof(PlayerMovementController))]
public class PlayerInput : MonoBehaviour {

	private PlayerMovementController playerMovement;

	private PlayerActionController playerAction;

	// Use this for initialization
	void Start () {
		playerMovement = GetComponent<PlayerMovementController>();
		playerAction = GetComponent<PlayerActionController>();
	}
	
	//Game input
	void Update () {


		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
		
		if (GameManager.instance.hud.gameOver) {
			return;
		}
		
		float xInput = Input.GetAxisRaw("Horizontal");
		
		// Horizontal input of 0.1 or less in magnitude is treated as none, so MoveInDir is not
		// called that frame.
		if (Mathf.Abs(xInput) > 0.1f) {
			playerMovement.MoveInDir(xInput);
		}
		
		playerAction.YInput(Input.GetAxisRaw("Vertical"));
		
		if (Input.GetButtonDown("Jump")) {
			playerMovement.JumpButtonDown();
		}

		if (Input.GetButtonDown("Melee")) {
			playerAction.MeleeButtonDown();
		}

		if (Input.GetButtonDown("Shoot")) {
			playerAction.ShootArrowButtonDown();
		}

	}
	
}
