/*
 * Turns input into player actions. Vertical input picks a Low, Mid or High height, the melee
 * button starts a stun attack there, and the arrow button fires a held arrow. Layer 9 marks an
 * attack and layer 8 idle. UpdateIndicators redraws height and arrow markers and recolors the
 * player. ArrowPickerUpper sets hasArrow and calls it too.
 */
using UnityEngine;

public class PlayerActionController : MonoBehaviour
{
	public Renderer lowActionRenderer;
	public Renderer midActionRenderer;
	public Renderer highActionRenderer;
	public Renderer lowArrowRenderer;
	public Renderer midArrowRenderer;
	public Renderer highArrowRenderer;
	public Renderer arrowInHandRenderer;
	public Renderer[] coloredRenderers;

	public StunAttackEffect lowAttackPrefab;
	public StunAttackEffect midAttackPrefab;
	public StunAttackEffect highAttackPrefab;

	public ArrowAttack arrowAttackPrefab;
	public TextMesh arrowHitCountLabel;

	public Transform lowAttackTransform;
	public Transform midAttackTransform;
	public Transform highAttackTransform;

	private PlayerAnimationController playerAnims;
	private PlayerMovementController playerMovement;
	private ActionHeight actionHeight;
	private float attackEndTime; // until attack ends
	private float arrowHitCountClearTime; // until arrow hit count is cleared

	public float secsBetweenAttacks = 0.5f;

	[System.NonSerialized]
	public bool hasArrow;

	void Start ()
	{
		playerAnims = GetComponent<PlayerAnimationController>();
		playerMovement = GetComponent<PlayerMovementController>();
		actionHeight = ActionHeight.None;
		attackEndTime = -5000;
		arrowHitCountClearTime = -5000;

		hasArrow = false;
	}

	public void YInput(float aYInput)
	{
		ActionHeight oldActionHeight = actionHeight;
		// A dead zone of 0.1 around zero means Mid; for example, 0.05 gives Mid, 0.5 gives High
		// and -0.5 gives Low.
		if (Mathf.Abs(aYInput) < 0.1) {
			actionHeight = ActionHeight.Mid;
		} else if (aYInput > 0) {
			actionHeight = ActionHeight.High;
		} else {
			actionHeight = ActionHeight.Low;
		}

		// Indicators redraw only when the height changes, not every frame the input is held.
		if (oldActionHeight != actionHeight) {
			UpdateIndicators();
		}
	}

	public void Update()
	{
		// Once attackEndTime passes, the player returns to layer 8. The layer check avoids
		// reassigning it every frame.
		if (Time.time >= attackEndTime && gameObject.layer != 8) {
			// player can attack again
			gameObject.layer = 8; // not attacking layer
		}

		if (Time.time >= arrowHitCountClearTime && arrowHitCountLabel.text != string.Empty) {
			arrowHitCountLabel.text = string.Empty;
		}
	}

	public void MeleeButtonDown()
	{
		// Only one attack runs at a time; attackEndTime blocks new ones until the previous lockout
		// ends.
		if (Time.time < attackEndTime) {
			return;
		}

		// Each height sets its own rush, animation length and lockout, with the lockout a bit
		// longer than the animation. It also spawns an effect that follows a height-specific
		// transform. With height None nothing is spawned, but the layer still becomes 9.
		switch (actionHeight) {
		case ActionHeight.Low:
			playerMovement.RushForwardForSecs(0.3f);
			playerAnims.PlayAttackLowAnim(0.3f);
			attackEndTime = Time.time + 0.4f; // add late time for animation to finish
			StunAttackEffect lowAttack = Instantiate(lowAttackPrefab, transform.position, Quaternion.identity) as StunAttackEffect;
			lowAttack.followedTransform = lowAttackTransform;
			break;
		case ActionHeight.Mid:
			playerMovement.RushForwardForSecs(0.1f);
			playerAnims.PlayAttackMidAnim(0.2f);
			attackEndTime = Time.time + 0.3f; // add late time for animation to finish
			StunAttackEffect midAttack = Instantiate(midAttackPrefab, transform.position, Quaternion.identity) as StunAttackEffect;
			midAttack.followedTransform = midAttackTransform;
			break;
		case ActionHeight.High:
			playerMovement.RushInDirForSecs(Vector3.up, 0.1f);
			playerAnims.PlayAttackHighAnim(0.5f);
			attackEndTime = Time.time + 0.5f; // add late time for animation to finish
			StunAttackEffect highAttack = Instantiate(highAttackPrefab, transform.position, Quaternion.identity) as StunAttackEffect;
			highAttack.followedTransform = highAttackTransform;
			break;
		}

		gameObject.layer = 9; // attack layer
	}

	public void ShootArrowButtonDown()
	{
		// Without an arrow the button does nothing. The hit count shows for 1.5 s, then Update
		// clears the label.
		if (hasArrow) {
			ArrowAttack a = Instantiate(arrowAttackPrefab, transform.position, Quaternion.identity) as ArrowAttack;
			int hitCount = a.FireForHeight(actionHeight);
			arrowHitCountLabel.text = string.Empty+hitCount;
			arrowHitCountClearTime = Time.time + 1.5f;
			hasArrow = false;
			UpdateIndicators();
		}
	}

	public void UpdateIndicators()
	{
		bool lowOn = false;
		bool midOn = false;
		bool highOn = false;

		Color actionCol = Color.black;
		switch (actionHeight) {
		case ActionHeight.Low:
			lowOn = true;
			actionCol = GameManager.instance.lowAttackColor;
			break;
		case ActionHeight.Mid:
			midOn = true;
			actionCol = GameManager.instance.midAttackColor;
			break;
		case ActionHeight.High:
			highOn = true;
			actionCol = GameManager.instance.highAttackColor;
			break;
		}

		lowActionRenderer.enabled = lowOn;
		midActionRenderer.enabled = midOn;
		highActionRenderer.enabled = highOn;

		// Only the current height's arrow marker shows, and only while an arrow is held.
		lowArrowRenderer.enabled = lowOn && hasArrow;
		midArrowRenderer.enabled = midOn && hasArrow;
		highArrowRenderer.enabled = highOn && hasArrow;
		arrowInHandRenderer.enabled = hasArrow;

		// Every material on every colored renderer takes the height color. Height None gives
		// black.
		foreach (Renderer r in coloredRenderers) {
			foreach (Material m in r.materials) {
				m.color = actionCol;
			}
		}
	}
}
