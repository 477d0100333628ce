using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the scenes as the example does, in a data folder of the test's own, and drives them with
/// input, messages and time. Every test also checks that no script threw.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "bull-tests", Guid.NewGuid().ToString("N"));

	protected Play()
	{
		EngineHost.SetDataFolder(folder);
	}

	public virtual void Dispose()
	{
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	protected static void Level(int level, int control = 2, RuntimePlatform? platform = null, int seed = 1)
	{
		UnityEngine.Random.InitState(seed);
		Scenes.Load(Constants.SCENE_EPISODE1, level, control, platform);
		civilians = Spawner.Civilians;
	}

	static GameObject[] civilians;

	/// <summary>Runs the example's start with those options and that standard input.</summary>
	protected static void Start(string input, params string[] options)
	{
		TextReader keyboard = Console.In;
		TextWriter screen = Console.Out;
		Console.SetIn(new StringReader(input));
		Console.SetOut(TextWriter.Null);
		try { Assert.Equal(0, Program.Main(options)); }
		finally { Console.SetIn(keyboard); Console.SetOut(screen); }
	}

	protected static void Run(float seconds) { EngineHost.Run(seconds); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static GameObject Bull { get { return GameObject.FindGameObjectWithTag("Player"); } }
	protected static Animator BullAnimator { get { return Bull.GetComponent<Animator>(); } }
	protected static GameManager.GameState State { get { return GameManager.Instance.GetCurrentGameState(); } }
	protected static GameManager.SoundState Sound { get { return GameManager.Instance.GetSoundState(); } }
	protected static int Targets { get { return Constants.totalFoodPerLevel[0, UserPrefs.currentLevel - 1]; } }
	protected static HudMenuListener HealthBar { get { return GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HudMenuListener>(); } }
	protected static string Message { get { return GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>().extraScore; } }
	protected static CivilianSpawning Spawner { get { return Find("CivilianSpawning").GetComponent<CivilianSpawning>(); } }

	/// <summary>Spawns from the spawner's prefabs only the one of that name.</summary>
	protected static GameObject OnlySpawn(string prefabName)
	{
		Spawner.Civilians = Array.FindAll(Spawner.Civilians, c => c.name == prefabName);
		return Spawner.Civilians[0];
	}

	/// <summary>Leaves the level 1 to 3 spawner only bikers, who come from level 4 on, so no
	/// civilian opens a gate.</summary>
	protected static void NoWalkers() { OnlySpawn("MountainBiker"); }

	/// <summary>A civilian of that prefab made as the spawner makes one, on that gate's route,
	/// standing where it meets the bull.</summary>
	protected static GameObject Meet(string prefabName, Vector3 at, int gate = 0)
	{
		GameObject prefab = Array.Find(civilians, c => c.name == prefabName);
		Constants.currentGate = gate;
		return (GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
	}

	/// <summary>Moves a scene object to a point on the bull's way, as if it had been placed there.</summary>
	protected static GameObject Place(string name, Vector3 at)
	{
		GameObject go = Find(name);
		go.transform.position = at;
		return go;
	}

	/// <summary>Runs frame by frame until the condition holds; false if it never did.</summary>
	protected static bool RunUntil(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / EngineHost.FrameStep; i++)
		{
			if (condition()) return true;
			EngineHost.Step();
		}
		return condition();
	}

	/// <summary>Runs frame by frame; returns each new object tagged eat with where it appeared.</summary>
	protected static List<KeyValuePair<GameObject, Vector3>> RunSpawning(float seconds)
	{
		List<KeyValuePair<GameObject, Vector3>> seen = new List<KeyValuePair<GameObject, Vector3>>();
		HashSet<GameObject> known = new HashSet<GameObject>(GameObject.FindGameObjectsWithTag("eat"));
		for (int i = 0; i < Math.Round(seconds / EngineHost.FrameStep); i++)
		{
			EngineHost.Step();
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("eat"))
				if (known.Add(go)) seen.Add(new KeyValuePair<GameObject, Vector3>(go, go.transform.position));
		}
		return seen;
	}

	protected static int GateAt(Vector3 position)
	{
		for (int i = 0; i < Constants.totalNumOfGates; i++)
			if (Vector3.Distance(Find("SpawnPoint0" + (i + 1)).transform.position, position) < 1) return i;
		return -1;
	}
}
