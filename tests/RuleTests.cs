/*
 * Checks the rules under play by calling game methods directly, such as stun, kill, damage, score
 * and game over, as well as typing words. As in the play tests, static state is shared, so each
 * test starts with Game.Load.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that play rests on, in the scene "test".
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Compares positions to within a distance of 1e-4 and reports both vectors on failure.
	/// </summary>
	private static void AssertNear (Vector3 aExpected, Vector3 aActual)
	{
		Assert.True(Vector3.Distance(aExpected, aActual) < 1e-4f, aExpected + " != " + aActual);
	}

	[Fact]
	public void RepeatStunKeepsTheTimerAndUnstunLeavesStunHealthSpent ()
	{
		Game.Load();
		Game.Run("");
		Attackable enemy = Game.Find<Attackable>("enemy 3");
		Animation anims = enemy.GetComponent<Animation>();
		enemy.HandleStunAttack(ActionHeight.Mid, 5, Vector3.zero);
		Game.Run("", 120);
		anims.Play("run");
		// A second stun while already stunned does not restart the stunned clip; the unstun below
		// comes 305 frames after the first stun but only 185 after this one, so the timer was not
		// reset.
		enemy.HandleStunAttack(ActionHeight.Mid, 1, Vector3.zero);
		Assert.True(anims.IsPlaying("run"));
		Game.Run("", 185);
		Assert.Equal(ActionHeight.None, enemy.StunHeight());
		Assert.True(anims.IsPlaying("run"));
		// A stun of 1 now stuns at once, because the stun health used up earlier is not refilled
		// by the unstun.
		enemy.HandleStunAttack(ActionHeight.High, 1, Vector3.zero);
		Assert.Equal(ActionHeight.High, enemy.StunHeight());
		Assert.True(anims.IsPlaying("stunned"));
	}

	[Fact]
	public void MeleeIsIgnoredUntilTheAttackWindowEnds ()
	{
		Game.Load();
		Game.Run("");
		Game.Run("melee");
		Game.Run("");
		Game.Run("melee");
		Game.Run("");
		// The second melee, two frames later, is still inside the first attack's window, so only
		// one attack appears; twenty frames later a melee works again.
		Assert.Single(Engine.objects.FindAll(g => g.name == "mid attack"));
		Game.Run("", 20);
		Game.Run("melee");
		Game.Run("");
		Assert.Equal(2, Engine.objects.FindAll(g => g.name == "mid attack").Count);
	}

	[Fact]
	public void ArrowSparesOtherHeightsAndADeadEnemyDiesOnce ()
	{
		Game.Load();
		Game.Run("");
		Attackable enemy = Game.Find<Attackable>("enemy 1");
		enemy.HandleStunAttack(ActionHeight.Low, 5, Vector3.zero);
		Game.Find<PlayerActionController>("player").hasArrow = true;
		// The aim is mid and the enemy is stunned low, so the arrow hits nobody, yet the time
		// scale still drops to 0.1.
		Game.Run("shoot");
		Assert.Equal("0", Game.Find<TextMesh>("hit count").text);
		Assert.Equal("5", Game.Find<TextMesh>("enemy 1 health").text);
		Assert.True(Game.Shows("time scale 0.1"));

		enemy.HandleKillAttack(5);
		// Killing an enemy twice in one frame makes only one death effect.
		enemy.HandleKillAttack(5);
		Game.Run("");
		Assert.Single(Engine.objects.FindAll(g => g.name == "death effect"));
		Assert.Null(Game.Find("enemy 1"));
	}

	[Fact]
	public void HealingIsIgnoredAtZeroHealth ()
	{
		Game.Load();
		Game.Run("");
		PlayerHealth health = Game.Find<PlayerHealth>("player");
		health.TakeDamage(20);
		Assert.True(Game.Find<HUD>("game manager").gameOver);
		// Twenty damage takes health from 20 to 0 and ends the game; after that, healing leaves it
		// at 0.
		health.Heal(3);
		Assert.Equal(0, health.health);
	}

	[Fact]
	public void HighScoreIsSavedOnlyWhenBeaten ()
	{
		Game.Load();
		PlayerPrefs.SetInt("highScore", 5);
		Game.Run("");
		Game.Find<HUD>("game manager").AddToScore(3);
		GameManager.instance.GameOver();
		Game.Run("");
		Assert.Equal(5, PlayerPrefs.GetInt("highScore"));
		Assert.True(Game.Shows("gui: game over | [Continue]"));
	}

	[Fact]
	public void HoopPointsAtTheEndsAndHalfway ()
	{
		Game.Load();
		ConnectingCurve hoop = Game.Find<ConnectingCurve>("hoop");
		ConnectingCurve bowedHoop = Game.Find<ConnectingCurve>("bowed hoop");
		// Set before the frames run, so the line is built with 3 points: the two ends and the
		// halfway point of a quadratic Bézier, whose weights at t = 0.5 are 0.25, 0.5 and 0.25.
		hoop.vertCount = 3;
		bowedHoop.vertCount = 3;
		Game.Run("", 60);
		Vector3 start = hoop.startTransform.position;
		Vector3 end = hoop.endTransform.position;
		AssertNear(start, hoop.lineRenderer.GetPosition(0));
		AssertNear(0.25f * start + 0.25f * end + 0.5f * hoop.manualCenterCurveTransform.position, hoop.lineRenderer.GetPosition(1));
		AssertNear(end, hoop.lineRenderer.GetPosition(2));
		// Ends 1.2 apart and a length of 3 put the control point 1.8 up, so halfway is 0.9 up.
		AssertNear(0.5f * (start + end) + new Vector3(0, 0.9f, 0), bowedHoop.lineRenderer.GetPosition(1));
	}
}
