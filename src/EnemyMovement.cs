/*
 * Keeps the run animation playing. Within chaseDist of the player, it pushes the body toward the
 * player and turns the model toward one of two diagonal facings, chosen by which side of the enemy
 * the player is on.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
	public Animation enemyAnims;
	public Transform modelTransform;

	public float moveForce = 500;
	public float chaseDist = 10;

	private Transform tr;

	void Start ()
	{
		tr = transform;
	}

	void Update ()
	{
		if (!enemyAnims.IsPlaying("run")) {
			enemyAnims.CrossFade("run", 0.2f);
		}

		Vector3 pos = tr.position;

		if (Vector3.Distance(GameManager.instance.PlayerPos(), pos) > chaseDist) {
			return;
		}

		Vector3 dirToMove = GameManager.instance.PlayerPos() - pos;
		rigidbody.AddForce(dirToMove.normalized * moveForce);
		Vector3 lookDir;
		if (dirToMove.x > 0) {
			lookDir = new Vector3(1, 0, -1);
		} else {
			lookDir = new Vector3(-1, 0, -1);
		}
		modelTransform.rotation = Quaternion.Lerp(modelTransform.rotation, Quaternion.LookRotation(lookDir), Time.deltaTime*10);
	}

	public void Stunned()
	{
		enemyAnims.CrossFade("stunned", 0.2f);
	}
}
