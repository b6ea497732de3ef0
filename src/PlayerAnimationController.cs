/*
 * Drives the player's Animation component. Body loops for idle, run and jump follow isRunning and
 * isJumping. A head layer plays idle or run on the mixed head transforms. Attack clips take over
 * the body until overrideEndTime passes; other components set the flags and call the PlayAttack
 * methods with a duration.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
	public Animation anims;
	public Transform[] headMixTransforms;

	[System.NonSerialized]
	public bool isRunning;
	[System.NonSerialized]
	public bool isJumping;
	
	private float overrideEndTime; // time that overriding animations end. base movement wont be used till this time

	private string idleAnimName = "idle";
	private string runAnimName = "run";
	private string jumpAnimName = "jump";
	
	private string headIdleAnimName = "head-idle";
	private string headRunAnimName = "head-run";

	private string attackLowAnimName = "attack-low";
	private string attackMidAnimName = "attack-mid";
	private string attackHighAnimName = "attack-high";

	void Start ()
	{
		overrideEndTime = -5000;

		anims.wrapMode = WrapMode.Loop;

		string[] nonOverrideBodyAnims = new string[]{idleAnimName, runAnimName, jumpAnimName};
		foreach (string animName in nonOverrideBodyAnims) {
			// Attack clips share layer 0 with the movement loops so a cross-fade swaps one for the
			// other. ClampForever holds an attack clip's last frame until movement resumes.
			anims[animName].layer = 0;
		}
		string[] overrideBodyAnims = new string[]{attackLowAnimName, attackMidAnimName, attackHighAnimName};
		foreach (string animName in overrideBodyAnims) {
			anims[animName].layer = 0;
			anims[animName].wrapMode = WrapMode.ClampForever;
		}
		string[] headAnims = new string[]{headIdleAnimName, headRunAnimName};
		foreach (string animName in headAnims) {
			foreach (Transform t in headMixTransforms) {
				anims[animName].AddMixingTransform(t);
			}
			// Layer 2 sits above the body, so the head clips, limited to headMixTransforms, blend
			// over whichever body clip is playing.
			anims[animName].layer = 2;
		}

		anims.Play(idleAnimName);
		anims.Play(headIdleAnimName);
	}

	void Update ()
	{
		// During an override, Update leaves the attack clip alone. When it ends, the movement
		// checks find their clip not playing and cross-fade back.
		if (Time.time < overrideEndTime) {
			return;
		}

		if (isJumping) {
			if (!anims.IsPlaying(jumpAnimName)) {
				anims.CrossFade(jumpAnimName, 0.2f);
			}
		} else {
			if (isRunning) {
				if (!anims.IsPlaying(runAnimName)) {
					anims.CrossFade(runAnimName, 0.2f);
					anims.CrossFade(headRunAnimName, 0.2f);
				}
			} else {
				if (!anims.IsPlaying(idleAnimName)) {
					anims.CrossFade(idleAnimName, 0.2f);
					anims.CrossFade(headIdleAnimName, 0.2f);
				}
			}
		}
	}

	public void PlayAttackLowAnim(float aLength)
	{
		PlayOverrideAnim(attackLowAnimName, aLength);
	}

	public void PlayAttackMidAnim(float aLength)
	{
		PlayOverrideAnim(attackMidAnimName, aLength);
	}

	public void PlayAttackHighAnim(float aLength)
	{
		PlayOverrideAnim(attackHighAnimName, aLength);
	}

	private void PlayOverrideAnim(string aAnimName, float aLength)
	{
		anims.CrossFade(aAnimName, 0.1f);
		overrideEndTime = Time.time + aLength;
	}
}
