/*
 * Lists the heights an action can target; stun attacks pass one to each target.
 */
using UnityEngine;

public enum ActionHeight
{
	None,
	Low,
	Mid,
	High
}
