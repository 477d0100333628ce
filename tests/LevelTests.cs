/*
 * Checks what happens at level start and along the level clock. Loading a level resets targets and
 * the escape count, scales civilian speed and saves the call-out flag. Civilians, bikers and bull
 * fighters spawn by level and gate, and the clock times the run out once, only during GAMEPLAY.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void LevelStartSavesTheFlagScalesSpeedResetsTargetsAndShowsTheJoystickCallOut()
	{
		UserPrefs.isAttackInstructions = true;
		UserPrefs.Save();
		Constants.totalFoodPerLevel[0, 0] = 0;
		Constants.CivilianEscape = 7;
		Level(1);
		// Both asserted speeds fit 950 × (1 + 0.005 × level): 954.75 at level 1 and 969 at level
		// 4.
		Assert.Equal(950f * 1.005f, Constants.civilianSpeed, 2);
		Assert.Equal(812, Constants.timescale);
		// Still 4, although totalFoodPerLevel[0, 0] was set to 0 just before: the load does not
		// take the target count from that entry.
		Assert.Equal(4, Targets);
		Assert.Equal(0, Constants.CivilianEscape);
		Run(2);
		Assert.NotNull(GameObject.FindGameObjectWithTag("JumpCallOut"));
		EngineHost.SetAxis("Horizontal", 0.5f);
		Run(0.1f);
		Assert.Null(GameObject.FindGameObjectWithTag("JumpCallOut"));
		// Reloading prefs from the folder shows the flag was saved as false.
		EngineHost.SetDataFolder(folder);
		Assert.False(UserPrefs.isAttackInstructions);
	}

	[Fact]
	public void CivilianSpeedIsScaledFromItsBaseOnEveryLoad()
	{
		Level(4);
		Level(4);
		// Scaled from 950 each time, not from the last value: scaling twice would give 950 × 1.02
		// × 1.02, about 988.
		Assert.Equal(950f * 1.02f, Constants.civilianSpeed, 2);
	}

	[Fact]
	public void CiviliansSpawnAtARandomGateEveryEightSecondsAndTheGateOpens()
	{
		Level(2);
		OnlySpawn("Civilian");
		var spawned = RunSpawning(3.5f);
		int gate = GateAt(spawned.Single().Value);
		Assert.NotEqual(-1, gate);
		// The spawn gate's first half is more than 4 units from the gate, so it has opened.
		Assert.True(Vector3.Distance(Find("Gate0" + (gate + 1)).transform.GetChild(0).position, Find("Gate0" + (gate + 1)).transform.position) > 4);
		Assert.Single(RunSpawning(7.5f));
		// One civilian in each of the next 7.5 s and 8 s windows, one every eight seconds.
		Assert.Single(RunSpawning(8));
	}

	[Fact]
	public void SpawningRules()
	{
		// Episode 1 level 1: the first civilian comes through gate 0, with the call-out for 5 s.
		Level(1, seed: 3);
		OnlySpawn("Woman");
		var first = RunSpawning(3.5f);
		Assert.Equal(0, GateAt(first.Single().Value));
		Assert.NotNull(Find("PreyCallOut(Clone)"));
		Run(5);
		Assert.Null(Find("PreyCallOut(Clone)"));

		// Bikers: none up to level 3, and never at gates 5 and 8.
		Level(3);
		OnlySpawn("MountainBiker");
		Assert.Empty(RunSpawning(30));
		Level(6);
		OnlySpawn("MountainBiker");
		var bikers = RunSpawning(100).Select(b => GateAt(b.Value)).ToList();
		Assert.NotEmpty(bikers);
		// At one spawn at most every eight seconds, 100 s leaves room for 12 (100 / 8 = 12.5), so
		// 13 or more would break the rhythm.
		Assert.True(bikers.Count < 13);
		Assert.DoesNotContain(5, bikers);
		Assert.DoesNotContain(8, bikers);

		// Bull fighters only from level 3.
		Level(2);
		Assert.Null(Find("BullFighter(Clone)"));
		Level(3);
		Assert.NotNull(Find("BullFighter(Clone)"));
	}

	[Fact]
	public void TheLevelTimesOut()
	{
		Level(2);
		Run(359);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		// The time runs out between 359 and 361 s; 17 s of orbit later the run is TIMEOVER.
		Run(2);
		Assert.True(Constants.timedOut);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Run(17);
		Assert.Equal(GameManager.GameState.TIMEOVER, State);
	}

	[Fact]
	public void TheLevelClockEndsOnlyARunInGameplayAndOnlyOnce()
	{
		// A run already ending when the time is up is left to its own outcome.
		Level(2);
		Run(300);
		Place("Brake", Bull.transform.position);
		Run(61);
		// The brake ended the run before time ran out, so the clock does not mark it timed out and
		// it ends in CRASHED.
		Assert.False(Constants.timedOut);
		Run(17);
		Assert.Equal(GameManager.GameState.CRASHED, State);

		// Once timed out, the clock does not end the run again.
		Level(2);
		Run(300);
		Constants.timedOut = true;
		Run(61);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
	}
}
