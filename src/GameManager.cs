/*
 * Holds the scene-wide singleton that other components register with. It maps action heights to
 * colors and y positions, tracks live attackables, and runs arrow attacks and slow motion.
 * instance is set in Awake so callers' Start methods can use it. The NonSerialized references are
 * filled in by other components.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	public Color highAttackColor = Color.blue;
	public Color midAttackColor = Color.red;
	public Color lowAttackColor = Color.yellow;
	
	private List<Attackable> attackables;

	[System.NonSerialized]
	public PlayerMovementController playerMovement;
	[System.NonSerialized]
	public PlayerHealth playerHealth;
	[System.NonSerialized]
	public ArrowIndicators arrowIndicators;
	[System.NonSerialized]
	public HUD hud;

	private Transform playerTransform;

	private float lowAttackY = 0.6f;
	private float midAttackY = 2;
	private float highAttackY = 4;

	private float slowMoEnd = -5000;

	void Awake ()
	{
		attackables = new List<Attackable>();
		instance = this;
	}

	void Update ()
	{
		// restore normal play speed once slow motion is over
		if (Time.timeScale != 1) {
			// Dividing by 0.1 undoes the multiply in SlowMoForSecs. slowMoEnd is in scaled time,
			// so a 0.1 s slow motion lasts about 1 s of real time.
			if (Time.time > slowMoEnd) {
				Time.timeScale = 1;
				Time.fixedDeltaTime /= 0.1f;
			}
		}
	}

	public Vector3 PlayerPos()
	{
		// Filled on first call, so playerMovement must be set by then.
		if (playerTransform == null) {
			playerTransform = playerMovement.transform;
		}
		return playerTransform.position;
	}

	public void AddAttackable(Attackable aAttackable)
	{
		attackables.Add(aAttackable);
	}
	public void RemoveAttackable(Attackable aAttackable)
	{
		attackables.Remove(aAttackable);
	}

	public void SlowMoForSecs(float aSecs)
	{
		slowMoEnd = Time.time + aSecs;
		// Shrinks the physics step along with the time scale so physics stays smooth in slow
		// motion; only once, when slow motion is not already on.
		if (Time.timeScale == 1) {
			Time.fixedDeltaTime *= 0.1f;
		}
		Time.timeScale = 0.1f; // moves 10x slower
	}

	public int ArrowAttackAtHeight(ActionHeight aHeight)
	{
		SlowMoForSecs(0.1f);

		// Matches are copied first because a kill calls RemoveAttackable, and attackables can't
		// change while it is being looped over.
		List<Attackable> attackablesAtHeight = new List<Attackable>();
		foreach (Attackable a in attackables) {
			if (a.StunHeight() == aHeight) {
				attackablesAtHeight.Add(a);
			}
		}
		// Each matched enemy takes damage equal to the number matched, and the player heals that
		// count. For example, three stunned at Mid take 3 damage each and heal 3.
		int healAmount = attackablesAtHeight.Count;
		foreach (Attackable a in attackablesAtHeight) {
			a.HandleKillAttack(healAmount);
		}

		playerHealth.Heal(healAmount);
		return healAmount;
	}

	public Color ColorForActionHeight(ActionHeight aHeight)
	{
		Color attackerCol = Color.black;
		switch (aHeight) {
		// None, or any unlisted value, gives black.
		case ActionHeight.Low:		attackerCol = instance.lowAttackColor;	break;
		case ActionHeight.Mid:		attackerCol = instance.midAttackColor;	break;
		case ActionHeight.High:		attackerCol = instance.highAttackColor;	break;
		}
		return attackerCol;
	}

	public float YPosForAttackHeight(ActionHeight aHeight)
	{
		float retVal = 0;
		switch (aHeight) {
		case ActionHeight.Low:		retVal = lowAttackY;	break;
		case ActionHeight.Mid:		retVal = midAttackY;	break;
		case ActionHeight.High:		retVal = highAttackY;	break;
		default:		Debug.Log("unhandled attack height in YPosForAttackHeight: " + aHeight);	break;
		}
		return retVal;
	}

	public void GameOver()
	{
		hud.GameOver();
	}
}
