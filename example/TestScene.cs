/*
 * Builds the level "test" in code: Load registers Build as its builder and loads it, and Build
 * assembles the manager, the player with its scripts and markers, the arrow attack, pickups,
 * enemies, an end trigger and hoops from small helpers that make named, parented, coloured and
 * boxed objects. Templates for spawned things are built as parentless roots and passed to
 * Engine.Prefab, which takes every object under the root at that moment out of the scene. So a
 * template's child objects must exist before that call, while components may still be added after
 * it.
 */
using UnityEngine;

/// <summary>
/// The scene "test", built in code from the scripts in src/, with plain boxes and colours in place of
/// the missing art.
/// </summary>
public static class TestScene
{
	/// <summary>
	/// Gives the builder to the engine under the name that HUD's Continue loads, and loads it.
	/// </summary>
	public static void Load ()
	{
		// Engine.LoadLevel looks the name up with the dictionary indexer, so the builder has to be
		// stored first or the lookup throws; a later load of the same name calls Build again
		// through this entry.
		Engine.levels["test"] = Build;
		Engine.LoadLevel("test");
	}

	public static void Build ()
	{
		GameObject manager = new GameObject("game manager");
		GameManager gameManager = manager.AddComponent<GameManager>();
		manager.AddComponent<HUD>();

		GameObject player = new GameObject("player");
		// A 1×2×1 box centred at local y 1 has its bottom at y 0 while the player stands at the
		// origin, so the player starts resting on the ground plane.
		Box<CharacterController>(player, false, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
		Camera camera = Make("camera", player.transform, new Vector3(0, 2, -10)).AddComponent<Camera>();
		camera.backgroundColor = new Color(0.5f, 0.7f, 1);

		PlayerMovementController movement = player.AddComponent<PlayerMovementController>();
		// Head, hand, attack points and hoop ends are parented to this body rather than to the
		// player, so they follow any move or turn of the body's own transform.
		Renderer body = Shape("player body", player.transform, Vector3.zero, Color.white);
		movement.playerModel = body.transform;

		PlayerAnimationController animation = player.AddComponent<PlayerAnimationController>();
		animation.anims = player.AddComponent<Animation>();
		animation.headMixTransforms = new Transform[]{Make("player head", body.transform, new Vector3(0, 2.2f, 0)).transform};

		PlayerActionController action = player.AddComponent<PlayerActionController>();
		action.lowActionRenderer = Shape("low marker", player.transform, new Vector3(-1, 0.6f, 0), gameManager.lowAttackColor);
		action.midActionRenderer = Shape("mid marker", player.transform, new Vector3(-1, 2, 0), gameManager.midAttackColor);
		action.highActionRenderer = Shape("high marker", player.transform, new Vector3(-1, 4, 0), gameManager.highAttackColor);
		action.lowArrowRenderer = Shape("low arrow marker", player.transform, new Vector3(-1.5f, 0.6f, 0), Color.black);
		action.midArrowRenderer = Shape("mid arrow marker", player.transform, new Vector3(-1.5f, 2, 0), Color.black);
		action.highArrowRenderer = Shape("high arrow marker", player.transform, new Vector3(-1.5f, 4, 0), Color.black);
		action.arrowInHandRenderer = Shape("arrow in hand", body.transform, new Vector3(0.5f, 1, 0), Color.black);
		action.coloredRenderers = new Renderer[]{body};
		action.lowAttackTransform = Make("low attack point", body.transform, new Vector3(0, 0.6f, 1.5f)).transform;
		action.midAttackTransform = Make("mid attack point", body.transform, new Vector3(0, 2, 1.5f)).transform;
		action.highAttackTransform = Make("high attack point", body.transform, new Vector3(0, 4, 1.5f)).transform;
		action.lowAttackPrefab = Attack("low attack", ActionHeight.Low, gameManager.lowAttackColor);
		action.midAttackPrefab = Attack("mid attack", ActionHeight.Mid, gameManager.midAttackColor);
		action.highAttackPrefab = Attack("high attack", ActionHeight.High, gameManager.highAttackColor);
		action.arrowHitCountLabel = Make("hit count", player.transform, new Vector3(0, 5, 0)).AddComponent<TextMesh>();

		GameObject arrowAttack = new GameObject("arrow attack");
		ArrowAttack arrow = arrowAttack.AddComponent<ArrowAttack>();
		Renderer flyingArrow = Shape("flying arrow", arrowAttack.transform, Vector3.zero, Color.black);
		arrow.flyingArrow = flyingArrow.gameObject.AddComponent<Rigidbody>();
		arrow.flyingArrow.useGravity = false;
		arrow.bgRenderer = Shape("arrow background", arrowAttack.transform, Vector3.zero, Color.white);
		// The pickup is its own root, not a child of the arrow attack, so it needs its own
		// Engine.Prefab call; Prefab(arrowAttack) would leave it in the running scene.
		arrow.arrowPickupPrefab = Pickup(Vector3.zero);
		arrow.arrowPickupPrefab.activateIndicator = false;
		Engine.Prefab(arrow.arrowPickupPrefab.gameObject);
		// Added before Engine.Prefab so that clones carry it; the flying arrow and the background
		// are already children of the root and leave the scene with it.
		arrowAttack.AddComponent<SelfDestructor>();
		Engine.Prefab(arrowAttack);
		action.arrowAttackPrefab = arrow;

		player.AddComponent<PlayerInput>();
		player.AddComponent<PlayerHealth>();
		ArrowPickerUpper pickerUpper = player.AddComponent<ArrowPickerUpper>();
		pickerUpper.playerAction = action;
		pickerUpper.arrowPickupPrefab = Effect("pickup flash", Color.white);

		GameObject indicators = Make("arrow indicators", camera.transform, new Vector3(0, 0, 10));
		ArrowIndicators arrowIndicators = indicators.AddComponent<ArrowIndicators>();
		arrowIndicators.leftRenderer = Shape("left indicator", indicators.transform, new Vector3(-9, 0, 0), Color.black);
		arrowIndicators.rightRenderer = Shape("right indicator", indicators.transform, new Vector3(9, 0, 0), Color.black);

		// Beyond the screen's right edge, so that its indicator shows.
		Pickup(new Vector3(12, 0, 0));

		GameObject deathEffect = Effect("death effect", Color.black);
		GameObject shot = Shape("enemy shot", null, Vector3.zero, Color.red).gameObject;
		// Enemies get this Rigidbody rather than the GameObject; instantiating a component clones
		// its whole object and returns the copy's matching component.
		Rigidbody shotBody = shot.AddComponent<Rigidbody>();
		// A small trigger box, so that overlapping the player's solid controller box counts as a
		// trigger contact, which needs at least one trigger in the pair.
		Box<Collider>(shot, true, new Vector3(0.3f, 0.3f, 0.3f), Vector3.zero);
		shot.AddComponent<PlayerDamager>().hitPrefab = Effect("hit effect", Color.red);
		shot.AddComponent<SelfDestructor>();
		Engine.Prefab(shot);
		for (int i = 1; i <= 3; i++) {
			// x = 17 + 3i places the enemies at 20, 23 and 26, beyond the pickup at 12 and before
			// the game ender at 40.
			Enemy("enemy " + i, 17 + 3 * i, deathEffect, shotBody);
		}

		GameObject ender = Make("game ender", null, new Vector3(40, 0, 0));
		// 1 deep, 20 high and 20 wide about its origin, so at x 40 it spans y -10 to 10 and z -10
		// to 10, a wall across the path.
		Box<Collider>(ender, true, new Vector3(1, 20, 20), Vector3.zero);
		ender.AddComponent<GameEnder>();

		// Hoops from one side of the body to the other: one through a centre kept in front of the
		// player, one bowed up to its length.
		GameObject centre = Make("hoop centre", player.transform, new Vector3(1, 1.2f, 0));
		centre.AddComponent<InFrontOfPlayer>().playerMovement = movement;
		// The two ends sit 1.2 up on opposite sides of the body, at x 0.6 and -0.6, the same
		// height as the hoop centre.
		Transform hoopStart = Make("hoop start", body.transform, new Vector3(0.6f, 1.2f, 0)).transform;
		Transform hoopEnd = Make("hoop end", body.transform, new Vector3(-0.6f, 1.2f, 0)).transform;
		Hoop("hoop", hoopStart, hoopEnd).manualCenterCurveTransform = centre.transform;
		ConnectingCurve bowedHoop = Hoop("bowed hoop", hoopStart, hoopEnd);
		bowedHoop.length = 3;
		bowedHoop.curveOffsetDir = Vector3.up;
	}

	private static GameObject Make(string aName, Transform aParent, Vector3 aLocalPosition)
	{
		GameObject g = new GameObject(aName);
		g.transform.parent = aParent;
		g.transform.localPosition = aLocalPosition;
		return g;
	}

	private static Renderer Shape(string aName, Transform aParent, Vector3 aLocalPosition, Color aColor)
	{
		Renderer r = Make(aName, aParent, aLocalPosition).AddComponent<Renderer>();
		r.material.color = aColor;
		return r;
	}

	/// <summary>
	/// The new() constraint lets AddComponent&lt;T&gt; build the box; center offsets it from the
	/// transform, so its bounds are position + center ± size / 2.
	/// </summary>
	private static void Box<T>(GameObject aObject, bool aIsTrigger, Vector3 aSize, Vector3 aCenter) where T : Collider, new()
	{
		T box = aObject.AddComponent<T>();
		box.isTrigger = aIsTrigger;
		box.size = aSize;
		box.center = aCenter;
	}

	/// <summary>
	/// A prefab that shrinks and vanishes.
	/// </summary>
	private static GameObject Effect(string aName, Color aColor)
	{
		GameObject effect = Shape(aName, null, Vector3.zero, aColor).gameObject;
		effect.AddComponent<SelfDestructor>();
		Engine.Prefab(effect);
		return effect;
	}

	private static StunAttackEffect Attack(string aName, ActionHeight aHeight, Color aColor)
	{
		// Effect has already made this a prefab; the trigger box and StunAttackEffect added next
		// still belong to it, because Engine.Prefab moves whole objects, but a new child object
		// made now would stay in the running scene.
		GameObject effect = Effect(aName, aColor);
		Box<Collider>(effect, true, new Vector3(1.5f, 1.5f, 1.5f), Vector3.zero);
		StunAttackEffect attack = effect.AddComponent<StunAttackEffect>();
		attack.attackHeight = aHeight;
		attack.damage = 1;
		attack.force = new Vector3(5000, 0, 0);
		return attack;
	}

	private static ArrowPickup Pickup(Vector3 aPosition)
	{
		GameObject pickup = Shape("arrow pickup", null, aPosition, Color.black).gameObject;
		pickup.AddComponent<Rigidbody>();
		// A 0.5 cube centred at y 0.25 has its bottom at the object's own height, so a pickup
		// placed at y 0 rests on the ground.
		Box<Collider>(pickup, true, new Vector3(0.5f, 0.5f, 0.5f), new Vector3(0, 0.25f, 0));
		return pickup.AddComponent<ArrowPickup>();
	}

	private static void Enemy(string aName, float aX, GameObject aDeathPrefab, Rigidbody aShotPrefab)
	{
		GameObject enemy = Make(aName, null, new Vector3(aX, 0, 0));
		Rigidbody body = enemy.AddComponent<Rigidbody>();
		// The chase force of 500 walks it at about 2 units a second.
		body.mass = 50;
		// With mass 50, a force of 500 gives 10 units/s², and drag scales velocity by 1 − 5/60
		// each step, so at 60 steps a second speed settles where v = (v + 1/6) × 11/12, that is v
		// = 11/6 ≈ 1.83.
		body.drag = 5;
		Box<Collider>(enemy, false, new Vector3(1, 2, 1), new Vector3(0, 1, 0));

		Attackable attackable = enemy.AddComponent<Attackable>();
		EnemyMovement movement = enemy.AddComponent<EnemyMovement>();
		EnemyAttacks attacks = enemy.AddComponent<EnemyAttacks>();
		Renderer model = Shape(aName + " body", enemy.transform, Vector3.zero, new Color(0.5f, 0.5f, 0.5f));
		attackable.coloredRenderers = new Renderer[]{model};
		attackable.stunnedBehaviours = new MonoBehaviour[]{movement, attacks};
		attackable.healthDisplayText = Make(aName + " health", enemy.transform, new Vector3(0, 2.5f, 0)).AddComponent<TextMesh>();
		attackable.healthDisplayBg = Shape(aName + " health background", enemy.transform, new Vector3(0, 2.5f, 0.1f), Color.black);
		attackable.deathPrefab = aDeathPrefab;
		movement.enemyAnims = enemy.AddComponent<Animation>();
		movement.modelTransform = model.transform;
		attacks.projectilePrefab = aShotPrefab;
		attacks.fireTransform = Make(aName + " fire point", enemy.transform, new Vector3(0, 1.5f, 0)).transform;
		attacks.warningRenderer = Shape(aName + " warning", enemy.transform, new Vector3(0, 3.2f, 0), Color.red);
	}

	private static ConnectingCurve Hoop(string aName, Transform aStart, Transform aEnd)
	{
		GameObject hoop = new GameObject(aName);
		ConnectingCurve curve = hoop.AddComponent<ConnectingCurve>();
		curve.lineRenderer = hoop.AddComponent<LineRenderer>();
		curve.lineRenderer.SetColors(Color.black, Color.black);
		curve.startTransform = aStart;
		curve.endTransform = aEnd;
		hoop.AddComponent<ConnectingCurveColorBgFader>();
		return curve;
	}
}
