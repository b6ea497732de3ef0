/*
 * Gives an enemy two health pools. Stun hits drain stunHealth until the enemy freezes at the hit's
 * height. Kill hits drain killHealth until it dies; GameManager's arrow attack deals them to
 * enemies stunned at its height. A stun is a height plus an end time that Update checks, and
 * Unstun restores what StunAtHeight changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Attackable : MonoBehaviour
{

	public int maxStunHealth = 5;
	public int maxKillHealth = 5;
	public float stunTime = 5;

	public GameObject deathPrefab;

	public Renderer[] coloredRenderers;
	public MonoBehaviour[] stunnedBehaviours;

	public TextMesh healthDisplayText;
	public Renderer healthDisplayBg;
	private List<Color> originalColors;
	private Color originalDisplayBgCol;

	private int stunHealth;
	private int killHealth;

	private float stunFinishTime;
	private float stunForceEndTime; // time which to stop the force holding us form moving away so that collisions are possible
	private ActionHeight stunHeight;
	private float stunGoalY;

	private bool isDying;

	void Start ()
	{
		stunHealth = maxStunHealth;
		killHealth = maxKillHealth;
		// A time far in the past makes Update start in the not-stunned branch.
		stunFinishTime = -5000;
		stunHeight = ActionHeight.None;
		stunGoalY = 0;
		isDying = false;

		originalColors = new List<Color>();
		foreach (Renderer r in coloredRenderers) {
			originalColors.Add(r.material.color);
		}
		originalDisplayBgCol = healthDisplayBg.material.color;

		GameManager.instance.AddAttackable(this);
	}

	void Update ()
	{
		if (stunHeight == ActionHeight.None) {
			int healthToDisplay = Mathf.Max(0, stunHealth);
			healthDisplayText.text = string.Empty+healthToDisplay;
		} else {
			int healthToDisplay = Mathf.Max(0, killHealth);
			healthDisplayText.text = string.Empty+healthToDisplay;
		}

		if (Time.time >= stunFinishTime && !isDying) {
			if (stunHeight != ActionHeight.None) {
				// went from stunned to not stunned
				Unstun();
			}
		} else {
			// For the first 0.3 s after a stun the hit's force can move the body. After that,
			// velocity is zeroed each frame and the body eases 10 times deltaTime of the way
			// toward stunGoalY.
			if (Time.time > stunForceEndTime) {
				rigidbody.velocity = Vector3.zero; // break movement so it is guaranteed to move towards correct attack height

				Vector3 goal = transform.position;
				goal.y = stunGoalY;
				transform.position = Vector3.Lerp(transform.position, goal, Time.deltaTime*10); // lerp towards appropriate attack height
			}
		}
	}

	public void HandleStunAttack(ActionHeight aAttackHeight, int aDamage, Vector3 aForce)
	{
		// stunHealth is never refilled, so after the first stun every later hit stuns again. The
		// force is applied whether or not a stun starts.
		stunHealth -= aDamage;

		if (stunHealth <= 0 && !isDying) {
			StunAtHeight(aAttackHeight);
		}
		rigidbody.AddForce(aForce);
	}

	public void HandleKillAttack(int aDamage)
	{
		GameManager.instance.hud.AddToScore(aDamage);

		killHealth -= aDamage;
		if (killHealth <= 0 && !isDying) {
			// isDying keeps a second kill hit in the same frame from running WillDie again before
			// Destroy takes effect.
			isDying = true;
			WillDie();
			Destroy(gameObject);
		}
	}

	public void WillDie()
	{
		GameManager.instance.RemoveAttackable( this );
		if (deathPrefab) {
			Instantiate(deathPrefab, transform.position, transform.rotation);
		}
	}

	public ActionHeight StunHeight()
	{
		return stunHeight;
	}

	private void StunAtHeight(ActionHeight aAttackHeight)
	{
		// A hit at the current stun height changes nothing, so it doesn't extend the timer. A
		// different height restarts the stun there.
		if (stunHeight != aAttackHeight) {
			// before transitioning
			gameObject.layer = 11; // stunned layer
			// The random offset of up to ±0.25 spreads enemies stunned at one height instead of
			// giving them one shared y.
			float randomOffset = Random.value * 0.5f - 0.25f;
			stunGoalY = GameManager.instance.YPosForAttackHeight(aAttackHeight) + randomOffset;
			stunHeight = aAttackHeight;
			stunFinishTime = Time.time + stunTime;
			stunForceEndTime = Time.time + 0.3f;

			rigidbody.useGravity = false;
			foreach (MonoBehaviour m in stunnedBehaviours) {
				m.enabled = false;
			}
			Color stunColor = GameManager.instance.ColorForActionHeight(aAttackHeight);
			foreach (Renderer r in coloredRenderers) {
				r.material.color = stunColor;
			}
			healthDisplayBg.material.color = Color.white;
			healthDisplayText.color = Color.black;
			SendMessage("Stunned", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Unstun()
	{
		stunHeight = ActionHeight.None;
		gameObject.layer = 0; // unstunned layer
		rigidbody.useGravity = true;
		foreach (MonoBehaviour m in stunnedBehaviours) {
			m.enabled = true;
		}
		// Colors are matched by index, so coloredRenderers must keep its order after Start.
		for (int i = 0; i < originalColors.Count; i++) {
			coloredRenderers[i].material.color = originalColors[i];
		}
		healthDisplayBg.material.color = originalDisplayBgCol;
		healthDisplayText.color = Color.white;
	}
}
