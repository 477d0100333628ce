/*
 * Spawns and places civilians, bikers and animals, then follows them frame by frame: which gate
 * opens as they leave, how they reroute near the bull, and how they die, bleed and disappear.
 * Civilians either come from the level's own spawner, through OnlySpawn and RunSpawning, which
 * pairs each object with its spawn point, or are put on a given route with Meet. The exit gate is
 * worked out from the spawn gate, and LeavesBy reports the gate a civilian actually left by.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CivilianTests : Play
{
	/// <summary>
	/// Far from every spawn point and route, so the bull cannot reach or disturb the civilians in
	/// these tests.
	/// </summary>
	static readonly Vector3 away = new Vector3(0, 0, -400);

	/// <summary>Runs until the civilian is gone; the gate nearest to where it was last seen.</summary>
	static int LeavesBy(GameObject civilian, float seconds)
	{
		// The last position is recorded before each step: once the object is destroyed it compares
		// equal to null and its position can no longer be read.
		Vector3 last = civilian.transform.position;
		// The loop runs at most seconds / FrameStep steps; at a 0.02 s step, 60 s is 3000 steps.
		for (int i = 0; i < seconds / EngineHost.FrameStep && civilian != null; i++)
		{
			last = civilian.transform.position;
			EngineHost.Step();
		}
		Assert.True(civilian == null, "still running");
		int nearest = 0;
		for (int g = 1; g < Constants.totalNumOfGates; g++)
			if (Vector3.Distance(Find("Gate0" + (g + 1)).transform.position, last) < Vector3.Distance(Find("Gate0" + (nearest + 1)).transform.position, last)) nearest = g;
		return nearest;
	}

	[Theory]
	[InlineData("Civilian")] [InlineData("CivilianBlack")] [InlineData("CivilianBlue")] [InlineData("CivilianBrown")]
	[InlineData("CivilianGreen")] [InlineData("CivilianWhite")] [InlineData("FootballerBlue")] [InlineData("FootballerRed")]
	[InlineData("FootballerWhite")] [InlineData("Footballer01")] [InlineData("HalfClothsMan")] [InlineData("Woman")]
	[InlineData("WomanJoan")] [InlineData("ShoutingMan")] [InlineData("MountainBiker")]
	public void CiviliansRunTheirPathOpenTheNearestGateAndEscape(string prefab)
	{
		// MountainBikers need level 4, because none spawn up to level 3.
		Level(prefab == "MountainBiker" ? 4 : 1);
		Place("Bull", away);
		OnlySpawn(prefab);
		var spawned = RunSpawning(3.5f).Single();
		// The expected exit is four gates past the spawn gate. The modulo wraps it around, so a
		// spawn near the end of the list exits through a low index.
		int exit = (GateAt(spawned.Value) + 4) % Constants.totalNumOfGates;
		Transform exitHalf = Find("Gate0" + (exit + 1)).transform.GetChild(0);
		Vector3 shut = exitHalf.position;
		bool opened = false;
		// The loop is capped at 1500 steps. A half that moves more than 1 unit from its shut
		// position at any frame counts as the gate opening.
		for (int i = 0; i < 1500 && spawned.Key != null; i++)
		{
			EngineHost.Step();
			opened |= Vector3.Distance(shut, exitHalf.position) > 1;
		}
		Assert.True(opened);
		Assert.True(spawned.Key == null);
		// The shouting man does not count as an escape.
		Assert.Equal(prefab == "ShoutingMan" ? 0 : 1, Constants.CivilianEscape);
		Run(2);
		// The woman's escape leaves level 1's 4 targets at 3.
		if (prefab == "Woman") Assert.Equal(3, Targets);
	}

	[Fact]
	public void TwoCiviliansMadeInTheSameSecondRunTheirOwnRoutes()
	{
		Level(1);
		Place("Bull", away);
		Transform[] routes = Find("Path").GetComponent<CivilianPathFinder>().numOfPaths;
		// The third argument puts each civilian on that route, so the two spawn on different
		// routes in the same second.
		Meet("Civilian", routes[1].position, 1);
		GameObject second = Meet("Civilian", routes[0].position, 0);
		Vector3 next = routes[0].GetChild(0).position;
		float before = Vector3.Distance(second.transform.position, next);
		Run(2);
		// The second civilian closes more than 10 units on its own route's first child within 2 s;
		// it does not follow the first civilian's route.
		Assert.True(Vector3.Distance(second.transform.position, next) < before - 10);
	}

	/// <summary>The prefabs whose movement scripts reroute near the bull.</summary>
	public static readonly TheoryData<string> Rerouting = new TheoryData<string> { "Civilian", "CivilianBlack", "CivilianBlue",
		"CivilianBrown", "CivilianGreen", "CivilianWhite", "FootballerBlue", "FootballerRed", "FootballerWhite", "HalfClothsMan",
		"Woman", "WomanJoan", "MountainBiker" };

	[Fact]
	public void CiviliansRerouteNearTheBullAboveLevel3()
	{
		Level(3, seed: 2);
		OnlySpawn("Civilian");
		var spawned = RunSpawning(3.5f).Single();
		int exit = (GateAt(spawned.Value) + 4) % Constants.totalNumOfGates;
		// At level 3 the civilian leaves by the gate four past its spawn gate. At level 4, with
		// the same seed, it leaves by another gate.
		Assert.Equal(exit, LeavesBy(spawned.Key, 60));

		Level(4, seed: 2);
		OnlySpawn("Civilian");
		Assert.NotEqual(exit, LeavesBy(RunSpawning(3.5f).Single().Key, 60));
	}

	[Theory]
	[MemberData(nameof(Rerouting))]
	public void ACivilianSentOntoAShorterRouteRunsItFromItsFirstPoint(string prefab)
	{
		// Route 3 has 6 points; past its fifth, the civilian meets the bull when every route is the
		// 4-point route 1.
		Level(4);
		Place("Bull", away);
		CivilianPathFinder routes = Find("Path").GetComponent<CivilianPathFinder>();
		Transform longRoute = routes.numOfPaths[2], shortRoute = routes.numOfPaths[0];
		// GetComponentsInChildren includes the route's own transform, so 6 is the route plus five
		// children. The route's position is its first point, and child 3 is its fifth.
		Assert.Equal(6, longRoute.GetComponentsInChildren<Transform>().Length);
		GameObject civilian = Meet(prefab, longRoute.position, 2);
		Vector3 fifth = longRoute.GetChild(3).position;
		Assert.True(RunUntil(() => Vector3.Distance(civilian.transform.position, fifth) < 10, 30));
		// Every route slot now holds the 4-point route. A civilian that kept its old point index
		// would run past that route's end, not start again from its first point.
		for (int i = 0; i < routes.numOfPaths.Length; i++) routes.numOfPaths[i] = shortRoute;
		// The bull is 40 units to the side, near enough to set off a reroute without hitting the
		// civilian.
		Place("Bull", civilian.transform.position + new Vector3(40, 0, 0));
		Run(4);
		Assert.True(Vector3.Distance(civilian.transform.position, fifth) > 30);
	}

	[Theory]
	[MemberData(nameof(Rerouting))]
	public void ACivilianHitRightAfterItsRerouteStaysDown(string prefab)
	{
		// Rerouted as the bull comes near, then hit: the second route, 1.5 s later, leaves the body be.
		Level(4);
		GameObject civilian = Meet(prefab, new Vector3(0, 0, 40));
		Run(0.5f);
		Place("Bull", civilian.transform.position);
		Run(2.5f);
		Vector3 down = civilian.transform.position;
		Run(1.5f);
		// The body moves less than a unit in the 1.5 s after it goes down, so the later reroute
		// does not drag it along.
		Assert.True(Vector3.Distance(down, civilian.transform.position) < 1);
	}

	[Fact]
	public void ACivilianHitByTheBullDiesIsThrownAndShowsBonesBroken()
	{
		Level(1);
		GameObject civilian = Meet("CivilianBlack", new Vector3(0, 0, 2));
		Run(0.4f);
		Assert.Equal(3, Targets);
		Assert.False(civilian.GetComponent<Animator>().enabled);
		Assert.True(civilian.rigidbody.velocity.y > 4);
		Run(1.6f);
		// The message must read exactly "<number> bones broken"; the number is taken from the
		// first regex group and must be 5 to 14.
		int bones = int.Parse(Regex.Match(Message, @"^(\d+) bones broken$").Groups[1].Value);
		Assert.InRange(bones, 5, 14);
		Run(8.5f);
		// 10.5 s after the hit the civilian has been destroyed.
		Assert.True(civilian == null);
	}

	[Fact]
	public void BystandersAnimalsAndFootballersCallForHelpBleedAreKnockedBackWalkAndSwitchClips()
	{
		Level(1);
		GameObject bystander = Place("Bystander", new Vector3(15, 0, 0));
		Run(0.1f);
		Assert.True(bystander.GetComponent<Animator>().GetBool("inRange"));
		Assert.Equal(GameManager.SoundState.HELPSOUND, Sound);
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
		Run(8);
		// The help sound comes back within 8 s of being cleared, so the bystander keeps calling
		// while the bull is in range.
		Assert.Equal(GameManager.SoundState.HELPSOUND, Sound);

		GameObject deer = Place("Deer", new Vector3(0, 0, 2));
		Run(0.1f);
		Assert.NotNull(Find("BloodCrush(Clone)"));
		Assert.True(deer.GetComponent<Animator>().GetBool("isAttacked"));
		Run(1);
		Assert.True(deer.transform.position.y > 0.5f);
		Run(1.5f);
		Assert.True(deer == null);

		GameObject walker = Find("Walker"), elephant = Find("Elephant"), footballer = Find("Footballer");
		// A model may carry a tilt; the walker turns about its own up all the same.
		walker.transform.rotation = Quaternion.AngleAxis(20, new Vector3(1, 0, 0));
		Vector3 heading = walker.transform.forward;
		Assert.True(footballer.GetComponent<Animator>().GetBool("IsIdle"));
		Assert.True(walker.GetComponent<Animator>().GetBool("isReverse"));
		Run(2);
		Assert.False(walker.GetComponent<Animator>().GetBool("isReverse"));
		Assert.Equal(-heading, walker.transform.forward);
		Assert.Contains(new[] { "Idle", "Eating", "Fight Idle01", "Idle Trumpet" }, elephant.animation.IsPlaying);
		Run(1);
		Assert.False(footballer.GetComponent<Animator>().GetBool("IsIdle"));
	}

	[Fact]
	public void BikersRideSpinTheirWheelsAndBlastOnAHit()
	{
		Level(4);
		Place("Bull", away);
		OnlySpawn("MountainBiker");
		GameObject biker = RunSpawning(3.5f).Single().Key;
		Assert.True(biker.GetComponent<Animator>().GetBool("IsRide"));
		Run(0.1f);
		// A dot below 0.9 means the front tyre's up is more than about 26 degrees off the bike's
		// up, so the wheel has turned.
		Assert.True(Vector3.Dot(biker.transform.up, biker.transform.Find("F_Tyre").up) < 0.9f);

		Place("Bull", biker.transform.position);
		Run(0.5f);
		Assert.True(biker.GetComponent<CarBlast>().alreadyBlast);
		Assert.False(biker.GetComponent<Animator>().enabled);
		Run(5);
		// Once blasted, with its animator off, the biker is gone within 5.5 s.
		Assert.True(biker == null);
	}
}
