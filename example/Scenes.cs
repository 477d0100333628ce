/*
 * Builds either of two scenes in code. Load resets EngineHost, sets the statics the scripts read
 * (UserPrefs, Constants.isWhip, GameManager's state), calls BuildEpisode or BuildMenu, then steps
 * one frame so the scripts' Start methods run. The builders share small helpers: Make creates a
 * named, tagged object under an optional parent, or a prefab kept out of the scene; Body and Box
 * add a rigidbody and a box collider that stands on the ground; Resource registers prefabs for
 * Resources lookups. The episode rings gates round the origin with a civilian route from each,
 * plus the bull, HUD and props; the menu pages the level buttons between scroll arrows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the engine's part of loading a scene: makes the objects with the names, tags, components
/// and public fields the scripts look up, and the Resources prefabs (blank placeholder art).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Gates sit this far from the origin. Spawn points stand 10 inside it, and each route ends 5
	/// inside and 15 outside its exit gate, that is at 85 and 105.
	/// </summary>
	public const float GateRadius = 90;

	/// <summary>Loads Constants.SCENE_EPISODE1 or Constants.SCENE_MENU into an empty scene, after
	/// setting UserPrefs, the whip mode and the game state as the menu would before loading, and
	/// shows its first frame, where the scripts start.</summary>
	public static void Load(string scene, int level = 1, int control = 2, RuntimePlatform? platform = null, bool whip = false)
	{
		// Reset comes first so objects, resources and input from an earlier load don't carry over,
		// and PlayerPrefs are read afresh.
		EngineHost.Reset();
		// Set before any object is built, so the scripts see the chosen mode from their first
		// call.
		Constants.isWhip = whip;
		if (platform.HasValue) EngineHost.SetPlatform(platform.Value);
		if (scene == Constants.SCENE_EPISODE1)
		{
			UserPrefs.currentEpisode = 1;
			UserPrefs.currentLevel = level;
			UserPrefs.accelerometerFactor = control;
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.GAMEPLAY);
			BuildEpisode();
		}
		else if (scene == Constants.SCENE_MENU)
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BGSOUND, GameManager.GameState.MAINMENU);
			BuildMenu();
		}
		else throw new ArgumentException("Unknown scene " + scene + "; use " + Constants.SCENE_EPISODE1 + " or " + Constants.SCENE_MENU);
		// Until now the scripts have only been added. This first frame runs their Start methods,
		// then one round of the frame's updates.
		EngineHost.Step();
	}

	/// <summary>
	/// With prefab set, the object comes from EngineHost.Prefab and stays out of the scene, so
	/// finds and updates don't reach it. The parent is set before localPosition, so the position is
	/// relative to the parent, or a world position when there is no parent.
	/// </summary>
	static GameObject Make(string name, Vector3 position, string tag = null, GameObject parent = null, bool prefab = false)
	{
		GameObject go = prefab ? EngineHost.Prefab(name) : new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static Rigidbody Body(GameObject go, float mass, float drag, RigidbodyConstraints constraints = RigidbodyConstraints.None)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = mass;
		body.drag = drag;
		body.constraints = constraints;
		return body;
	}

	static BoxCollider Box(GameObject go, float x, float y, float z)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		// The centre is raised by half the height so the box rests on the object's origin: a
		// height of 2 spans y 0 to 2.
		box.center = new Vector3(0, y / 2, 0);
		return box;
	}

	/// <summary>A point on the ring of gates around the square's centre.</summary>
	public static Vector3 Ring(float degrees, float radius)
	{
		// Rotates the point (0, 0, radius) about the vertical axis, so 0 degrees gives (0, 0,
		// radius) and other angles go round the origin at the same distance.
		return Quaternion.AngleAxis(degrees, Vector3.up) * new Vector3(0, 0, radius);
	}

	/// <summary>
	/// Pair i names the two halves of gate i + 1. BuildEpisode indexes this array for every gate,
	/// so it needs at least Constants.totalNumOfGates pairs.
	/// </summary>
	static readonly string[][] gateHalves =
	{
		new[] { "Object002", "Object003" }, new[] { "Object015", "Object016" }, new[] { "Object014", "Object013" },
		new[] { "Object017", "Object018" }, new[] { "gate", "gate_01" }, new[] { "Object021", "Object022" },
		new[] { "Object010", "Object009" }, new[] { "Object008", "Object007" }, new[] { "Object005", "Object006" }
	};

	static void BuildEpisode()
	{
		AddResources();

		// The bull, with the camera rig on it.
		GameObject bull = Make("Bull", Vector3.zero, "Player");
		bull.AddComponent<Renderer>();
		bull.AddComponent<Animator>();
		// Gravity is off but while jumping (Wheels4Control.setGravity).
		Body(bull, 500, 0, RigidbodyConstraints.FreezeRotation).useGravity = false;
		Box(bull, 2, 2, 4);
		bull.AddComponent<ConstantForce>();
		Wheels4Control control = bull.AddComponent<Wheels4Control>();
		control.bloodSplatPos = new Transform[3];
		// Three blood positions spread across the bull's front, at x -1, 0 and 1, each 1.5 up and
		// 1 forward.
		for (int i = 0; i < 3; i++) control.bloodSplatPos[i] = Make("BloodPos" + (i + 1), new Vector3(i - 1, 1.5f, 1), null, bull).transform;
		control.dustposition = Make("DustPosition", new Vector3(0, 0, -2), null, bull);
		control.furiousposition = Make("FuriousPosition", new Vector3(0, 1.5f, 2), null, bull);
		control.dusteffect = Make("Dust", Vector3.zero, null, null, true);
		control.furiouseffect = Make("FuriousEffect", Vector3.zero, null, null, true);
		VehicleSwitch skin = bull.AddComponent<VehicleSwitch>();
		skin.vehicle1Texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
		skin.vehicle2Texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
		skin.vehicle3Texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
		GameObject emptyBody = Make("EmptyBody", Vector3.zero, null, bull);
		// The camera is parented through EmptyBody, so it moves with the bull, 8 up and 20 along z
		// from it.
		GameObject mainCamera = Make("Main Camera", new Vector3(0, 8, 20), "MainCamera", emptyBody);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<OpenGate>();
		mainCamera.AddComponent<ScreenShot>();

		// The gates round the square, each with the two halves OpenGate slides, and the spawn
		// point inside each; a route from each spawn point crosses the square to another gate.
		GameObject pathObject = Make("Path", Vector3.zero, "Path");
		CivilianPathFinder finder = pathObject.AddComponent<CivilianPathFinder>();
		Transform[] spawnPoints = new Transform[Constants.totalNumOfGates];
		for (int i = 0; i < Constants.totalNumOfGates; i++)
		{
			// Gates are spaced evenly round the ring: for N gates, gate i + 1 sits at i × 360 / N
			// degrees.
			float angle = i * 360f / Constants.totalNumOfGates;
			GameObject gate = Make("Gate0" + (i + 1), Ring(angle, GateRadius), "Gates");
			for (int h = 0; h < 2; h++)
			{
				// The sideways offset is turned by the gate's angle, so it runs along the ring's
				// tangent, and the two halves sit across the gateway 6 apart.
				GameObject half = Make(gateHalves[i][h], Quaternion.AngleAxis(angle, Vector3.up) * new Vector3(h == 0 ? -3 : 3, 0, 0), null, gate);
				half.AddComponent<TranslateGates>();
			}
			spawnPoints[i] = Make("SpawnPoint0" + (i + 1), Ring(angle, GateRadius - 10), null).transform;
			// -Ring(angle, 1) points from the gate towards the origin, so each spawn point faces
			// into the square.
			spawnPoints[i].rotation = Quaternion.LookRotation(-Ring(angle, 1));
			// Each route exits four gates further round. For the last four gates the angle passes
			// 360, which the rotation wraps: with i = N - 2, the exit is gate 3.
			float exit = (i + 4) * 360f / Constants.totalNumOfGates;
			// Routes run straight in from their gate, then round the middle (4 to 6 points).
			GameObject route = Make("Route0" + (i + 1), Ring(angle, GateRadius - 10), null, pathObject);
			List<Vector3> points = new List<Vector3> { Ring(angle, GateRadius - 40) };
			// Adds i % 3 points at radius 30, 40 degrees apart from 40 past the gate. Route 1 (i =
			// 0) gets none and has 4 points; route 3 (i = 2) gets two and has 6.
			for (int p = 1; p <= i % 3; p++) points.Add(Ring(angle + 40 * p, 30));
			points.Add(Ring(exit, GateRadius - 5));
			points.Add(Ring(exit, GateRadius + 15));
			for (int p = 0; p < points.Count; p++) Make("Point" + (p + 1), Vector3.zero, null, route).transform.position = points[p];
			finder.numOfPaths[i] = route.transform;
		}

		GameObject spawner = Make("CivilianSpawning", Vector3.zero);
		CivilianSpawning spawning = spawner.AddComponent<CivilianSpawning>();
		spawning.gates = spawnPoints;
		// Every entry is a prefab from Civilian<T>, differing in name and movement script. Biker()
		// adds wheels and CarBlast to one of them.
		spawning.Civilians = new[]
		{
			Civilian<CivilianMovement>("Civilian"), Civilian<CivilianMovementBlack>("CivilianBlack"),
			Civilian<CivilianMovementBlue>("CivilianBlue"), Civilian<CivilianMovementBrown>("CivilianBrown"),
			Civilian<CivilianMovementGreen>("CivilianGreen"), Civilian<CivilianMovementWhite>("CivilianWhite"),
			Civilian<FootballerBlue>("FootballerBlue"), Civilian<FootballerRed>("FootballerRed"),
			Civilian<FootballerWhite>("FootballerWhite"), Civilian<Footballer01Movement>("Footballer01"),
			Civilian<HalfClothsMan>("HalfClothsMan"), Civilian<WomanMovement>("Woman"),
			Civilian<WomanMovementJoan>("WomanJoan"), Civilian<ShoutingManMovement>("ShoutingMan"), Biker()
		};

		// The HUD, the joystick and the level's own scripts.
		Make("Thumb", Vector3.zero, "Thumb").AddComponent<HudMenuListener>();
		Make("HealthBar", Vector3.zero, "HealthBar").AddComponent<HudMenuListener>();
		Make("Joystick", Vector3.zero, "Joystick").AddComponent<EasyMobileJoystick>();
		Make("LevelSpawing", Vector3.zero).AddComponent<LevelSpawing>();

		GameObject fighterPositions = Make("BullFighterPositions", Vector3.zero, "BullFighterPositions");
		// Positions alternate sides and step 8 forward from z 60: i = 0 gives (6, 0, 60), and i =
		// 1 gives (-6, 0, 68).
		for (int i = 0; i < Constants.numoffighterpositions; i++) Make("FighterPosition0" + (i + 1), new Vector3(i % 2 == 0 ? 6 : -6, 0, 60 + 8 * i), null, fighterPositions);
		GameObject fighter = Make("BullFighter", Vector3.zero, null, null, true);
		fighter.AddComponent<Animation>();
		Body(fighter, 70, 1, RigidbodyConstraints.FreezeRotation);
		Box(fighter, 1, 2, 1);
		fighter.AddComponent<BullFighterController>();
		fighterPositions.AddComponent<BullFighterSpawning>().bull_fighter = fighter;

		Make("Gun", new Vector3(-14, 1.5f, 160), "Gun").AddComponent<Renderer>();
		GameObject shooter = Make("Shooter", new Vector3(14, 0, 120));
		shooter.AddComponent<Animator>();
		Box(shooter, 1, 2, 1);
		// The shooter has its own Gun-tagged child besides the standalone gun, so two objects
		// carry the Gun tag.
		Make("Gun", new Vector3(0.5f, 1.5f, 0.5f), "Gun", shooter).AddComponent<Renderer>();
		shooter.AddComponent<ShooterController>();

		// Props along the bull's way and beside it.
		Make("Cone", new Vector3(0, 0, 10)).AddComponent<BoxCollider>();
		Hurdle("Dustbin", new Vector3(0, 0, 16));
		Hurdle("LightPole", new Vector3(0, 0, 22));
		GameObject hydrant = Make("Hydrint", new Vector3(0, 0, 28));
		Box(hydrant, 1, 1, 1);
		hydrant.AddComponent<WaterEffect>();
		Make("SprayPos", new Vector3(0, 1, 0), null, hydrant);
		Box(Make("Tree01", new Vector3(0, 0, 34)), 1, 6, 1);
		Box(Make("Mine", new Vector3(0, 0, 40), "mine"), 1, 0.5f, 1);
		GameObject audi = Make("Audi", new Vector3(0, 0, 150));
		audi.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		Body(audi, 1000, 1, RigidbodyConstraints.FreezeRotation);
		Box(audi, 2, 1.5f, 4);
		audi.AddComponent<TraficController>();
		audi.AddComponent<CarBlast>();
		Box(Make("MonsterTruck", new Vector3(0, 0, 170)), 3, 3, 5);
		Box(Make("OilDrum", new Vector3(30, 0, 10)), 1, 1.5f, 1);
		Box(Make("AxeMan", new Vector3(-30, 0, 10)), 1, 2, 1);
		Box(Make("Brake", new Vector3(-30, 0, -30), "Brake"), 3, 1, 3);

		// Bystanders, animals and footballers.
		GameObject bystander = Make("Bystander", new Vector3(-12, 0, 30));
		bystander.AddComponent<Animator>();
		Body(bystander, 1, 0, RigidbodyConstraints.FreezeRotation);
		Box(bystander, 1, 2, 1);
		bystander.AddComponent<civilian>();
		GameObject deer = Make("Deer", new Vector3(0, 0, 100));
		deer.AddComponent<Animator>();
		Body(deer, 1, 0, RigidbodyConstraints.FreezeRotation);
		Box(deer, 1, 1.5f, 2);
		deer.AddComponent<preyController>();
		GameObject footballer = Make("Footballer", new Vector3(0, 0, 130));
		footballer.AddComponent<Animator>();
		Body(footballer, 1, 0, RigidbodyConstraints.FreezeRotation);
		Box(footballer, 1, 2, 1);
		footballer.AddComponent<FootBallPlayerController>();
		GameObject walker = Make("Walker", new Vector3(-20, 0, 50));
		walker.AddComponent<Animator>();
		walker.AddComponent<WalkController>();
		GameObject elephant = Make("Elephant", new Vector3(40, 0, 40));
		elephant.AddComponent<Animation>();
		elephant.AddComponent<AnimationSwitcher>();

		// Small behaviours.
		Make("Windmill", new Vector3(-40, 0, 80)).AddComponent<RotateBehaviour>().RotationAmount = new Vector3(0, 90, 0);
		Make("Statue", new Vector3(20, 0, 20)).AddComponent<LookAtBehaviour>().Target = bull.transform;
		Make("Billboard", new Vector3(-20, 0, 20)).AddComponent<LookAtCameraBehaviour>();
		GameObject water = Make("Water", new Vector3(50, 0, 0));
		water.AddComponent<Renderer>();
		water.AddComponent<ScrollBehaviour>();
		GameObject levelText = Make("LevelText", new Vector3(0, 5, 0));
		levelText.AddComponent<Renderer>();
		levelText.AddComponent<fadeOutText>();
	}

	static void AddResources()
	{
		Resource("BloodSplat").AddComponent<SplatDestroy>();
		Resource("BloodCrush").AddComponent<SplatDestroy>();
		Resource("SteamSpray");
		Resource("Electric Effect");
		Resource("PreyCallOut");
		Resource("TouchCallOut", "JumpCallOut");
		Resource("TiltCallOut", "WhipCallOut");
		GameObject bullet = Resource("Bullet", "Bullet");
		Box(bullet, 0.3f, 0.3f, 0.3f);
		bullet.AddComponent<BulletControl>();
	}

	static GameObject Resource(string name, string tag = null)
	{
		GameObject prefab = Make(name, Vector3.zero, tag, null, true);
		EngineHost.AddResource(name, prefab);
		return prefab;
	}

	/// <summary>A civilian prefab: a target (tagged eat) that runs its route.</summary>
	static GameObject Civilian<T>(string name) where T : MonoBehaviour
	{
		// Each civilian is a prefab tagged eat, with a CivilianArrow child 3 above it. The
		// movement script T is added last, after the Animator, rigidbody and collider.
		GameObject civilianPrefab = Make(name, Vector3.zero, "eat", null, true);
		civilianPrefab.AddComponent<Animator>();
		Body(civilianPrefab, 50, 1.25f, RigidbodyConstraints.FreezeRotation);
		Box(civilianPrefab, 1, 2, 1);
		Make("CivilianArrow", new Vector3(0, 3, 0), null, civilianPrefab, true);
		civilianPrefab.AddComponent<T>();
		return civilianPrefab;
	}

	static GameObject Biker()
	{
		GameObject biker = Civilian<BikerMovement>("MountainBiker");
		biker.rigidbody.mass = 25;
		biker.AddComponent<CarBlast>();
		RotateWheelsBike wheels = biker.AddComponent<RotateWheelsBike>();
		wheels.F_Tyre = Make("F_Tyre", new Vector3(0, 0.4f, 0.8f), null, biker, true);
		wheels.B_Tyre = Make("B_Tyre", new Vector3(0, 0.4f, -0.8f), null, biker, true);
		return biker;
	}

	static void Hurdle(string name, Vector3 position)
	{
		GameObject hurdle = Make(name, position);
		Body(hurdle, 1, 0);
		// A LightPole gets a box 6 high; every other hurdle gets one 1 high.
		Box(hurdle, 1, name == "LightPole" ? 6 : 1, 1);
		hurdle.AddComponent<HurdlesCollider>();
	}

	static void BuildMenu()
	{
		GameObject uiCamera = Make("UI Root Camera", new Vector3(0, 0, -10), "MainCamera");
		Camera source = uiCamera.AddComponent<Camera>();
		source.orthographicSize = 1;
		GameObject viewport = Make("Viewport Camera", Vector3.zero, null, uiCamera);
		viewport.AddComponent<Camera>();
		UIViewport fit = viewport.AddComponent<UIViewport>();
		fit.sourceCamera = source;
		// TopLeft and BottomRight are the corners of a 1 × 1 square centred on the origin, handed
		// to UIViewport.
		fit.topLeft = Make("TopLeft", new Vector3(-0.5f, 0.5f, 0)).transform;
		fit.bottomRight = Make("BottomRight", new Vector3(0.5f, -0.5f, 0)).transform;

		GameObject panel = Make("dragablepanel", Vector3.zero, "dragablepanel");
		GameObject grid = Make("Grid", Vector3.zero, null, panel);
		// Buttons go six to a page, with pages 2.75 apart, in two rows of three that are 0.6 apart
		// and 0.5 down. Level8 (i = 7) is on the second page at (3.35, 0, 0).
		for (int i = 0; i < Constants.totalLevels; i++) Make("Level" + (i + 1), new Vector3(i / 6 * 2.75f + (i % 3) * 0.6f, (i % 6) / 3 * -0.5f, 0), null, grid);
		// The previous arrow starts first: the next arrow's Start hides it, and a hidden arrow's
		// Start would reset the page when it is shown again.
		GameObject previous = Make("ArrowPrevious", new Vector3(-1.2f, 0, 0));
		GameObject next = Make("ArrowNext", new Vector3(1.2f, 0, 0));
		foreach (GameObject arrow in new[] { next, previous })
		{
			arrow.AddComponent<BoxCollider>();
			LevelScrollButtons buttons = arrow.AddComponent<LevelScrollButtons>();
			buttons.dragablepanel = panel;
			buttons.nextArrow = next;
			buttons.previousArrow = previous;
		}
	}
}
