/*
 * Draws health, score and saved high score on each GUI pass. After GameOver it draws a centered
 * game-over panel whose Continue button reloads the scene named test. The high score is read from
 * PlayerPrefs in Start and written at game over only if beaten.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
	public bool gameOver;
	private int score;
	private int highScore;

	public GUISkin hudSkin;

	public void GameOver()
	{
		gameOver = true;
		// highScore itself is left as it was, so the panel can still compare the score against the
		// old best.
		if (score > highScore) {
			PlayerPrefs.SetInt("highScore", score);
		}
	}

	void Start ()
	{
		highScore = PlayerPrefs.GetInt("highScore");
		GameManager.instance.hud = this;
	}

	void OnGUI()
	{
		GUIStyle s = new GUIStyle();
		s.fontSize = 50;
		s.normal.textColor = Color.white;

		// Flexible spaces on both axes center the panel's contents.
		if (gameOver) {
			GUILayout.BeginArea(new Rect(0,0,Screen.width,Screen.height));
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
			GUILayout.Label("game over", s);
			GUILayout.FlexibleSpace();
			if (score > highScore) {
				GUILayout.Label("new high score: " + score, s);
				GUILayout.FlexibleSpace();
			}
			if (GUILayout.Button("Continue")) {
				Application.LoadLevel("test");
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		} else {
			GUILayout.BeginArea(new Rect(0,0,Screen.width,Screen.height));
			GUILayout.BeginHorizontal();
			GUILayout.Label("health: " + GameManager.instance.playerHealth.health, s);
			GUILayout.FlexibleSpace();
			GUILayout.Label("   score: " + score, s);
			GUILayout.FlexibleSpace();
			GUILayout.Label("   high: " + highScore, s);
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}

	public void AddToScore(int aPoints)
	{
		score += aPoints;
	}
}
