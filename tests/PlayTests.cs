/*
 * Plays the scene "test" through the Game helpers: each test reloads it, holds typed words for a
 * number of frames, then reads the frame's text view or inspects objects found by name. Engine
 * objects, PlayerPrefs and Time are static and shared, so every test starts with Game.Load, and
 * Game.cs turns off parallel runs for the assembly.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, played through the scene "test" with typed words.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// Turns the model's local z axis into world space, so an x above 0.6 means it faces mostly
	/// right and one below -0.6 mostly left.
	/// </summary>
	private static Vector3 Facing (string aName)
	{
		return Game.Find(aName).transform.rotation * new Vector3(0, 0, 1);
	}

	[Fact]
	public void StartShowsHealthScoreAndSavedHighScore ()
	{
		Game.Load();
		// Set after Load, because Load deletes the prefs file and would wipe a score set earlier.
		PlayerPrefs.SetInt("highScore", 7);
		// An empty string splits into no words, so this is one frame with nothing held.
		Game.Run("");
		Assert.True(Game.Shows("gui: health: 20 | score: 0 | high: 7"));
	}

	[Fact]
	public void RunMovesAtMoveSpeedAndTurnsTheModel ()
	{
		Game.Load();
		Game.Run("", 2);
		Assert.True(Game.Find<Animation>("player").IsPlaying("idle"));
		Game.Run("right", 60);
		Transform player = Game.Find("player").transform;
		// Sixty frames right lands between 2.9 and 3, and sixty left brings it back to about 0, so
		// both directions move at the same speed.
		Assert.InRange(player.position.x, 2.9f, 3);
		Assert.True(Facing("player body").x > 0.6f);
		Assert.True(Game.Find<Animation>("player").IsPlaying("run"));
		Game.Run("left", 60);
		Assert.InRange(player.position.x, -0.1f, 0.1f);
		Assert.True(Facing("player body").x < -0.6f);
		Game.Run("", 2);
		Assert.True(Game.Find<Animation>("player").IsPlaying("idle"));
	}

	[Fact]
	public void JumpLiftsOnceAndLands ()
	{
		Game.Load();
		Game.Run("", 5);
		Game.Run("jump");
		Game.Run("", 59);
		Transform player = Game.Find("player").transform;
		// A second at jumpSpeed 10, slowed by fallSpeed 5 a second, rises 7.5.
		Assert.InRange(player.position.y, 7, 8);
		Game.Run("", 91);
		float y = player.position.y;
		// Still above ground 150 frames after the jump; y is kept so the air jump below can be
		// checked against it.
		Assert.True(y > 0.2f);
		Assert.True(Game.Find<Animation>("player").IsPlaying("jump"));
		// Falling by now; a jump in the air does not lift it again.
		Game.Run("jump");
		Game.Run("", 10);
		Assert.True(player.position.y < y);
		Game.Run("", 400);
		// The precision of 3 means y rounds to 0 at three decimals, so the player is back on the
		// ground.
		Assert.Equal(0, player.position.y, 3);
		Assert.True(Game.Find<Animation>("player").IsPlaying("idle"));
	}

	[Fact]
	public void AimLightsTheMarkerAndColoursTheBody ()
	{
		Game.Load();
		Game.Run("up");
		Assert.True(Game.Shows("high marker"));
		Assert.False(Game.Shows("mid marker"));
		Assert.Equal(Color.blue, Game.Find<Renderer>("player body").material.color);
		Game.Run("");
		Assert.True(Game.Shows("mid marker"));
		Assert.Equal(Color.red, Game.Find<Renderer>("player body").material.color);
		Game.Run("down");
		Assert.True(Game.Shows("low marker"));
		Assert.False(Game.Shows("mid marker"));
		Assert.Equal(Color.yellow, Game.Find<Renderer>("player body").material.color);
		Assert.False(Game.Shows("arrow marker"));
	}

	[Fact]
	public void MeleeCountsStunHealthDownThenStunsAtThatHeight ()
	{
		Game.Load();
		Game.Run("");
		Game.Find("player").transform.position = new Vector3(18, 0, 0);
		Game.Run("", 30);
		Attackable enemy = Game.Find<Attackable>("enemy 1");
		// i is the stun health expected after each hit: the first hit shows "4", so it starts at
		// 5, and the fifth hit stuns at the aimed mid height.
		for (int i = 4; i >= 0; i--) {
			float x = Game.Find("player").transform.position.x;
			Game.Run("melee");
			Game.Run("", 2);
			Assert.True(Game.Find<Animation>("player").IsPlaying("attack-mid"));
			Game.Run("", 28);
			Assert.True(Game.Find("player").transform.position.x > x);
			Assert.Equal(i == 0 ? ActionHeight.Mid : ActionHeight.None, enemy.StunHeight());
			// Once stunned, the kill health shows, black on white.
			Assert.Equal(i == 0 ? "5" : i.ToString(), Game.Find<TextMesh>("enemy 1 health").text);
		}
		Assert.Equal(Color.black, Game.Find<TextMesh>("enemy 1 health").color);
		Game.Run("", 60);
		Assert.Equal(Color.red, Game.Find<Renderer>("enemy 1 body").material.color);
		// The precision of 0 only asks that y rounds to 2, so the stunned enemy has been lifted.
		Assert.Equal(2, enemy.transform.position.y, 0);
		Assert.False(enemy.GetComponent<EnemyMovement>().enabled);
		Assert.False(enemy.GetComponent<EnemyAttacks>().enabled);
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("stunned"));
		// After 300 more frames the stun has worn off: movement is back, the body is grey again
		// and the run clip plays.
		Game.Run("", 300);
		Assert.Equal(ActionHeight.None, enemy.StunHeight());
		Assert.True(enemy.GetComponent<EnemyMovement>().enabled);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Game.Find<Renderer>("enemy 1 body").material.color);
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("run"));
	}

	[Fact]
	public void WalkingOntoThePickupGivesAnArrow ()
	{
		Game.Load();
		Game.Run("");
		Assert.True(Game.Shows("right indicator"));
		Game.Run("right", 240);
		// Find returns null here, so the pickup that was walked onto no longer exists.
		Assert.Null(Game.Find("arrow pickup"));
		Assert.True(Game.Shows("pickup flash"));
		Assert.True(Game.Shows("mid arrow marker"));
		Assert.True(Game.Shows("arrow in hand"));
		// The indicator has stopped: a new pickup off the edge does not light it.
		Game.Run("", 60);
		Assert.False(Game.Shows("right indicator"));
	}

	[Fact]
	public void ArrowDamagesEveryEnemyStunnedAtTheAimedHeightByTheirNumber ()
	{
		Game.Load();
		Game.Run("", 2);
		PlayerActionController action = Game.Find<PlayerActionController>("player");
		// Without an arrow, shooting makes no arrow attack.
		Game.Run("shoot");
		Game.Run("");
		Assert.Null(Game.Find("arrow attack"));

		for (int i = 1; i <= 3; i++) {
			Game.Find<Attackable>("enemy " + i).HandleStunAttack(ActionHeight.Mid, 5, Vector3.zero);
		}
		action.hasArrow = true;
		// All three enemies are stunned at mid, the default aim, so one arrow hits all three:
		// health rises by 3 and the score by 9.
		Game.Run("shoot");
		Assert.Equal("3", Game.Find<TextMesh>("hit count").text);
		Assert.True(Game.Shows("time scale 0.1"));
		Assert.True(Game.Shows("gui: health: 23 | score: 9"));
		Assert.Equal(50, Game.Find("arrow pickup").transform.position.y);
		Assert.False(Game.Find<ArrowPickup>("arrow pickup").activateIndicator);
		Assert.Equal("2", Game.Find<TextMesh>("enemy 3 health").text);
		Assert.False(action.hasArrow);

		// Seventy frames are enough for the slow motion to end and for both the time scale and the
		// fixed step to go back to normal.
		Game.Run("", 70);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
		Game.Run("", 90);
		Assert.False(Game.Shows("hit count"));

		action.hasArrow = true;
		Game.Run("shoot");
		Game.Run("");
		Assert.Null(Game.Find("enemy 1"));
		Assert.Equal(3, Engine.objects.FindAll(g => g.name == "death effect").Count);
		Assert.True(Game.Shows("gui: health: 26 | score: 18"));
		action.hasArrow = true;
		// Waits out the slow motion from the second shot before shooting again; with no enemy
		// stunned, the hit count reads 0, in the stub's "text \"...\"" form.
		Game.Run("", 70);
		Game.Run("shoot");
		Assert.True(Game.Shows("text \"0\""));
	}

	[Fact]
	public void IndicatorShowsOnTheSideOfTheOffscreenPickup ()
	{
		Game.Load();
		Game.Run("");
		Assert.True(Game.Shows("right indicator"));
		Assert.False(Game.Shows("left indicator"));
		// At 40 pixels a unit, the 800-pixel screen spans 20 units around the camera, so x = -15
		// lies off the left edge and x = 3 does not.
		Game.Find("arrow pickup").transform.position = new Vector3(-15, 0, 0);
		Game.Run("");
		Assert.True(Game.Shows("left indicator"));
		Assert.False(Game.Shows("right indicator"));
		Game.Find("arrow pickup").transform.position = new Vector3(3, 0, 0);
		Game.Run("");
		// "indicator at" matches either side, so no indicator shows while the pickup is on screen.
		Assert.False(Game.Shows("indicator at"));
	}

	[Fact]
	public void EnemiesWithinChaseDistChaseAndFaceThePlayer ()
	{
		Game.Load();
		Game.Run("");
		Game.Find("player").transform.position = new Vector3(15, 0, 0);
		Game.Run("", 60);
		Assert.True(Game.Find("enemy 1").transform.position.x < 19);
		Assert.True(Facing("enemy 1 body").x < -0.6f);
		// Enemy 3, 11 units from the player, stays at 26 and does not chase.
		Assert.Equal(26, Game.Find("enemy 3").transform.position.x, 3);
	}

	[Fact]
	public void EnemiesWarnAndShootThePlayer ()
	{
		Game.Load();
		Game.Run("");
		Game.Find("player").transform.position = new Vector3(15, 0, 0);
		int frames = 0;
		// Waits up to 400 frames for the first warning; the shot lands between 55 and 70 frames
		// after it and takes 1 health.
		while (!Game.Shows("warning")) {
			Game.Run("");
			frames++;
			Assert.True(frames < 400);
		}
		Assert.True(Game.Shows("health: 20"));
		Game.Run("", 55);
		Assert.True(Game.Shows("health: 20"));
		Game.Run("", 15);
		Assert.True(Game.Shows("health: 19"));
		Assert.True(Game.Shows("hit effect"));
	}

	[Fact]
	public void GameOverIgnoresInputSavesABeatenHighScoreAndContinues ()
	{
		Game.Load();
		Game.Run("");
		// A kill worth 2 gives a score of 2, which beats the high score, because Load deleted the
		// saved one.
		Game.Find<Attackable>("enemy 1").HandleKillAttack(2);
		Game.Find<PlayerHealth>("player").TakeDamage(20);
		Game.Run("right", 30);
		Assert.Equal(0, Game.Find("player").transform.position.x, 3);
		Assert.True(Game.Shows("gui: game over | new high score: 2 | [Continue]"));
		Assert.Equal(2, PlayerPrefs.GetInt("highScore"));
		// The stub button clicks when a held word matches its lowercased text, so "continue"
		// presses "[Continue]".
		Game.Run("continue");
		Game.Run("");
		Assert.True(Game.Shows("gui: health: 20 | score: 0 | high: 2"));

		Game.Find("player").transform.position = new Vector3(38, 0, 0);
		Game.Run("right", 30);
		// Running right from x 38 also ends the game, and a score of 0 does not beat the saved 2,
		// so there is no high score line.
		Assert.True(Game.Shows("gui: game over | [Continue]"));
	}

	[Fact]
	public void EscapeQuitsAfterGameOverToo ()
	{
		Game.Load();
		Game.Run("escape");
		Assert.True(Engine.quit);
		// Load resets Engine.quit, so the second quit is a fresh result.
		Game.Load();
		Game.Run("");
		Game.Find<PlayerHealth>("player").TakeDamage(20);
		Game.Run("");
		Game.Run("escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HoopsRunAlongTheirCurvesAndFadeBehind ()
	{
		Game.Load();
		Game.Run("", 60);
		LineRenderer hoop = Game.Find<LineRenderer>("hoop");
		Vector3 start = Game.Find("hoop start").transform.position;
		Vector3 end = Game.Find("hoop end").transform.position;
		// With the default vertex count the line has 20 points, from the start transform at 0 to
		// the end transform at 19.
		Assert.Equal(start, hoop.GetPosition(0));
		Assert.Equal(end, hoop.GetPosition(19));
		Assert.True(hoop.GetPosition(10).x > 0.3f);
		Assert.True(Game.Find<LineRenderer>("bowed hoop").GetPosition(10).y > start.y + 0.8f);
		// This is the stub LineRenderer's "start to end" colour text: black while the hoop is
		// ahead of the player, and a blue-grey once the player has run past it to the left.
		Assert.True(Game.Shows("rgb(0, 0, 0) to rgb(0, 0, 0)"));
		Game.Run("left", 60);
		Assert.True(Game.Shows("hoop at (0.00, 0.00, 0.00): line"));
		Assert.True(Game.Shows("rgb(0.25, 0.35, 0.5) to rgb(0.25, 0.35, 0.5)"));
		Assert.True(hoop.GetPosition(10).x < Game.Find("player").transform.position.x - 0.3f);
	}

	[Fact]
	public void EffectsShrinkThenVanish ()
	{
		Game.Load();
		Game.Run("");
		Game.Run("melee");
		Game.Run("", 31);
		Transform effect = Game.Find("mid attack").transform;
		// Thirty-one frames after the melee the effect is still at full size, shrinks over the
		// next six, and is gone eight frames later.
		Assert.Equal(1, effect.localScale.x);
		Game.Run("", 6);
		Assert.True(effect.localScale.x < 1 && effect.localScale.x > 0);
		Game.Run("", 8);
		Assert.Null(Game.Find("mid attack"));
	}
}
