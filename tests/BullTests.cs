/*
 * Drives the bull through whole levels and checks what comes out: input on each platform turns
 * into distance and animator flags, hits count down the level's targets, and health, brake, car
 * and orbit rules move the game state. Each test loads a level with Level or Start, sets input
 * through EngineHost, advances time with Run or RunUntil and then reads positions, flags and
 * state. Goes and Degrees turn that into numbers: distance along the starting heading, and the
 * angle between two directions.
 */
using System;
using UnityEngine;
using Xunit;

public class BullTests : Play
{
	/// <summary>How far the bull goes along its heading in that time.</summary>
	static float Goes(float seconds)
	{
		// Position and heading are taken before time runs, so a bull that turns on the way is
		// still measured against where it first faced.
		Vector3 from = Bull.transform.position, heading = Bull.transform.forward;
		Run(seconds);
		// Projecting onto the old heading makes backing up negative: a pull that moves the bull 3
		// units back returns about -3.
		return Vector3.Dot(Bull.transform.position - from, heading);
	}

	static float Degrees(Vector3 a, Vector3 b)
	{
		// Rounding can push the dot of two unit vectors just past ±1, and Acos of that is NaN, so
		// it is clamped first. The result lies in 0 to 180: perpendicular vectors give Acos(0) =
		// π/2, or 90.
		return (float)(Math.Acos(Math.Clamp(Vector3.Dot(a.normalized, b.normalized), -1, 1)) * 180 / Math.PI);
	}

	static void Axis(float vertical, float horizontal = 0)
	{
		EngineHost.SetAxis("Vertical", vertical);
		EngineHost.SetAxis("Horizontal", horizontal);
	}

	[Fact]
	public void TheBullMovesByKeyboardJoystickAndTilt()
	{
		Level(2);
		Axis(1);
		// A full forward axis on the desktop covers about 5.5 to 6.1 units in one second.
		Assert.InRange(Goes(1), 5.5f, 6.1f);
		Assert.True(BullAnimator.GetBool("IsRun"));

		// On Android half the axis covers a similar distance in only 0.4 s, so device joystick
		// input moves the bull far faster than the desktop keys.
		Level(2, 2, RuntimePlatform.Android);
		Axis(0.5f);
		Assert.InRange(Goes(0.4f), 5.5f, 6.3f);

		Level(2, 1, RuntimePlatform.IPhonePlayer);
		EngineHost.SetAcceleration(new Vector3(0, 0.1f, 0));
		// The reference is captured while the reading is 0.1, before it changes to 0.4; calling
		// setAccelerometerReference after the change would capture the wrong baseline.
		Bull.SendMessage("setAccelerometerReference");
		EngineHost.SetAcceleration(new Vector3(0, 0.4f, 0));
		Assert.InRange(Goes(0.5f), 9f, 9.4f);
	}

	[Fact]
	public void WhipModeFromTheStartRunsOnByItselfAndSteersByTheKeys()
	{
		// The script runs one command per "\n"-separated line. With whip=1 the bull passes z = 10
		// within 0.5 s and no axis is set.
		Start("send Bull setAccelerometerReference\nrun 0.5\n", "Episode01", "level=2", "whip=1", "control=1");
		Assert.True(Bull.transform.position.z > 10);
		Assert.Equal(Vector3.forward, Bull.transform.forward);
		Start("send Bull setAccelerometerReference\naxis Vertical 1\naxis Horizontal 1\nrun 1\n", "Episode01", "level=2", "whip=1", "control=1");
		Assert.True(Bull.transform.position.z > 10);
		// The same start plus both axes at 1 turns the heading more than 10 degrees away from
		// straight ahead.
		Assert.True(Degrees(Bull.transform.forward, Vector3.forward) > 10);
		// Without the option, the next load leaves whip mode off: the bull stands.
		Start("send Bull setAccelerometerReference\nrun 0.5\n", "Episode01", "level=2", "control=1");
		Assert.Equal(Vector3.zero, Bull.transform.position);
	}

	[Fact]
	public void KeyboardJoystickAndTiltBands()
	{
		Level(2);
		Axis(0.05f);
		Assert.InRange(Goes(1), 0.28f, 0.31f);
		Assert.True(BullAnimator.GetBool("IsWalk"));
		Axis(-0.5f);
		Assert.InRange(Goes(1), -3.1f, -2.9f);
		Assert.True(BullAnimator.GetBool("IsWalkBack"));
		Axis(0);
		// The third argument is the precision in decimal places, so a drift of up to about 0.0005
		// still passes.
		Assert.Equal(0, Goes(0.5f), 3);
		Assert.True(BullAnimator.GetBool("IsIdle"));
		Quaternion facing = Bull.transform.rotation;
		Axis(0, 1);
		Run(0.1f);
		// One tenth of a second of full sideways input turns the bull about 100 degrees (95 to
		// 105).
		Assert.InRange(Degrees(facing * Vector3.forward, Bull.transform.forward), 95, 105);

		// Joystick on a device: a sideways push at rest creeps and turns, a small push walks, a
		// pull backs up.
		Level(2, 2, RuntimePlatform.Android);
		Axis(0.05f, 0.5f);
		Vector3 heading = Bull.transform.forward;
		Assert.InRange(Goes(1), 7, 8);
		Assert.True(BullAnimator.GetBool("IsWalkRight"));
		// Over the same second the heading swings 23 to 26 degrees while the bull creeps 7 to 8
		// units forward.
		Assert.InRange(Degrees(heading, Bull.transform.forward), 23, 26);
		Axis(0.12f);
		Assert.InRange(Goes(1), 3.6f, 3.9f);
		Assert.True(BullAnimator.GetBool("IsWalk"));
		Axis(-0.5f);
		// A half pull backs the bull up about 6 units a second here, twice the desktop's 3 at the
		// same axis.
		Assert.InRange(Goes(1), -6.1f, -5.8f);
		Assert.True(BullAnimator.GetBool("IsWalkBack"));

		// Tilt on a device, from the captured reference: level idles, a little walks, back backs.
		Level(2, 1, RuntimePlatform.Android);
		// The reference is whatever the accelerometer reads before the readings below are set.
		Bull.SendMessage("setAccelerometerReference");
		EngineHost.SetAcceleration(new Vector3(0, 0.05f, 0));
		// At 0.05 the bull stays put and idles: a tilt this small does not move it.
		Assert.Equal(0, Goes(0.5f), 3);
		Assert.True(BullAnimator.GetBool("IsIdle"));
		EngineHost.SetAcceleration(new Vector3(0, 0.15f, 0));
		Assert.InRange(Goes(1), 9.1f, 9.4f);
		Assert.True(BullAnimator.GetBool("IsWalk"));
		EngineHost.SetAcceleration(new Vector3(0, -0.1f, 0));
		// Tilting back moves only about 0.7 units in a second, far less than the 9 or more that a
		// 0.15 forward tilt gives.
		Assert.InRange(Goes(1), -0.71f, -0.69f);
		Assert.True(BullAnimator.GetBool("IsWalkBack"));
	}

	[Fact]
	public void EatingTheLastTargetCompletesTheLevel()
	{
		Level(1);
		NoWalkers();
		// Level 1 starts with 4 targets. Each hit is followed by 2.6 s, longer than the 2.5 s
		// guard, so all four hits count and the last one ends the level.
		for (int i = 0; i < 4; i++)
		{
			Meet("Civilian", new Vector3(0, 0, 2));
			Run(2.6f);
		}
		Assert.Equal(0, Targets);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.Equal(50, UserPrefs.totalCoins);
		// On completion EmptyBody sits 10 units above its parent.
		Assert.Equal(new Vector3(0, 10, 0), Find("EmptyBody").transform.localPosition);
		// The level only reaches LEVELCOMPLETE, with its success sound, after the tap that ends
		// the camera rotation.
		EngineHost.Tap();
		Run(0.1f);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
		Assert.Equal(GameManager.SoundState.LEVELSUCCESSSOUND, Sound);
	}

	[Fact]
	public void TargetsCountOnceAGuardAndReachZeroOnce()
	{
		Level(1);
		NoWalkers();
		// Two at once count as one, and so does one more inside the 2.5 s guard.
		Meet("Civilian", new Vector3(0, 0, 1));
		Meet("Woman", new Vector3(0, 0, -1));
		Run(1);
		Meet("Civilian", new Vector3(0, 0, 2));
		Run(1.6f);
		// Three meetings in the first 2.6 s took one target, 4 to 3. The guard starts with the
		// first pair, so the civilian at 1 s still falls inside it.
		Assert.Equal(3, Targets);
		Meet("Civilian", new Vector3(0, 0, 2));
		Run(0.1f);
		Assert.Equal(2, Targets);

		// Zero completes the level once, whatever else asks for it; after that hits do not count.
		Constants.totalFoodPerLevel[0, 0] = 1;
		Run(2.5f);
		Meet("Civilian", new Vector3(0, 0, 2));
		Bull.SendMessage("GameLevelComplete");
		Run(2.6f);
		Meet("Civilian", new Vector3(0, 0, 2));
		Run(2.6f);
		Assert.Equal(0, Targets);
		// Still 50, the same reward as a single completion in the previous test: neither the
		// GameLevelComplete message nor the later hits pay it twice.
		Assert.Equal(50, UserPrefs.totalCoins);
	}

	[Fact]
	public void PropsGiveCoinsHurdlesAreKnockedThePoleSparksTheHydrantSprays()
	{
		Level(2);
		NoWalkers();
		Axis(1);
		// Each RunUntil gives up after its second argument in seconds, so the props must come in
		// this order along the straight run.
		Assert.True(RunUntil(() => Message == "+5 Coins", 2));
		Assert.True(RunUntil(() => Find("Dustbin").transform.position.y > 1, 3));
		Assert.True(RunUntil(() => Find("Electric Effect(Clone)") != null, 3));
		Assert.True(RunUntil(() => Find("Electric Effect(Clone)") == null, 1.1f));
		Assert.True(RunUntil(() => Find("SteamSpray(Clone)") != null, 3));
		Assert.Null(Find("SprayPos"));
		Assert.True(RunUntil(() => Message == "+10 Coins", 3));
		// The dustbin, knocked ahead, lands and is hit again.
		Assert.Equal(35, UserPrefs.totalCoins);
		Assert.True(RunUntil(() => Find("SteamSpray(Clone)") == null, 5));
	}

	[Fact]
	public void BlowsCutTheHealthBarAndEndTheRunAtTheBottom()
	{
		Level(2);
		NoWalkers();
		Axis(1);
		Run(0.5f);
		Place("AxeMan", Bull.transform.position + Vector3.forward);
		Run(0.6f);
		// One axe blow takes the bar to 3 and stops the bull in idle.
		Assert.Equal(3, HealthBar.BarCounter);
		Assert.NotNull(Find("BloodSplat(Clone)"));
		Assert.True(BullAnimator.GetBool("IsIdle"));
		Place("Mine", Bull.transform.position);
		Run(0.1f);
		// At 3 the mine leaves the bar where it is but ends the run: the state goes to
		// CAMERAROTATION and the body turns kinematic.
		Assert.Equal(3, HealthBar.BarCounter);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Assert.True(Bull.rigidbody.isKinematic);
	}

	[Fact]
	public void HealthBarRules()
	{
		// A blast above 4 leaves 4 and the run goes on; an oil drum at 4 ends it.
		Level(2);
		Place("Mine", Bull.transform.position);
		Run(0.1f);
		// Starting above 4, the mine leaves the bar at exactly 4.
		Assert.Equal(4, HealthBar.BarCounter);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Place("OilDrum", Bull.transform.position);
		Run(0.1f);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);

		// A bullet above 1 sets 3, even from 2; at 1 it ends the run.
		Level(2);
		HealthBar.SetHealthBar(2);
		UnityEngine.Object.Instantiate(Resources.Load("Bullet"), Bull.transform.position + Vector3.forward, Quaternion.identity);
		Run(0.1f);
		// The bullet sets the bar to 3 even though it was 2 before.
		Assert.Equal(3, HealthBar.BarCounter);
		HealthBar.SetHealthBar(1);
		// This bullet is placed behind the bull, at -forward, not in front of it.
		UnityEngine.Object.Instantiate(Resources.Load("Bullet"), Bull.transform.position + -Vector3.forward, Quaternion.identity);
		Run(0.1f);
		Assert.Equal(1, HealthBar.BarCounter);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
	}

	[Fact]
	public void TheBrakeEndsTheLevelAsAFail()
	{
		Level(2);
		Place("Brake", Bull.transform.position);
		Run(0.1f);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		Axis(1);
		// Once the brake has ended the level, full forward input no longer moves the bull.
		Assert.Equal(0, Goes(1), 3);
		EngineHost.Tap();
		Run(0.1f);
		Assert.Equal(GameManager.GameState.CRASHED, State);
	}

	[Fact]
	public void ACarHitCountsOnceStopsItsTrafficAndBlastsTheMonsterTruckAttacks()
	{
		Level(1);
		NoWalkers();
		GameObject audi = Place("Audi", new Vector3(0, 0, 3));
		Run(0.1f);
		// Level 1's 4 targets drop to 3 from the car hit.
		Assert.Equal(3, Targets);
		Assert.True(audi.GetComponent<CarBlast>().alreadyBlast);
		// The hit car's TraficController has zero engine torque, and 2 s later the component is
		// removed altogether.
		Assert.Equal(0, audi.GetComponent<TraficController>().EngineTorque);
		Assert.Equal(GameManager.SoundState.VEHICLECOLLISION, Sound);
		Run(2);
		Assert.Null(audi.GetComponent<TraficController>());
		Place("Audi", new Vector3(50, 0, 50));
		Run(0.1f);
		Place("Audi", new Vector3(0, 0, 3));
		Run(0.1f);
		// A second Audi at the same spot, hit about 2.2 s after the first, still leaves 3 targets.
		Assert.Equal(3, Targets);

		Place("Audi", new Vector3(50, 0, 50));
		// The sound is cleared first, so VEHICLECOLLISION below can only come from the monster
		// truck.
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE);
		Place("MonsterTruck", new Vector3(0, 0, 3));
		Run(0.1f);
		Assert.Equal(GameManager.SoundState.VEHICLECOLLISION, Sound);
		Assert.True(BullAnimator.GetBool("IsAttack"));
	}

	[Fact]
	public void TheOrbitEndsInCrashedAfter500Degrees()
	{
		Level(2);
		Bull.SendMessage("GameLevelFail");
		Vector3 start = Find("EmptyBody").transform.forward;
		Run(10);
		Assert.Equal(GameManager.GameState.CAMERAROTATION, State);
		// Degrees returns only the smallest angle, 0 to 180, between the two headings, so a 60
		// degree reading cannot tell how many full turns the orbit has made.
		Assert.InRange(Degrees(start, Find("EmptyBody").transform.forward), 59, 61);
		Run(7);
		// After 17 s of orbit the failed run ends in CRASHED without a tap.
		Assert.Equal(GameManager.GameState.CRASHED, State);
	}

	[Fact]
	public void OrbitOutcomes()
	{
		// Timed out: a tap ends it in TIMEOVER.
		Level(2);
		// With the timed-out flag set, the same fail orbit ends in TIMEOVER on a tap instead of
		// CRASHED.
		Constants.timedOut = true;
		Bull.SendMessage("GameLevelFail");
		Run(1);
		EngineHost.Tap();
		Run(0.1f);
		Assert.Equal(GameManager.GameState.TIMEOVER, State);

		// Completed: at 500 degrees it ends in LEVELCOMPLETE.
		Level(2);
		Bull.SendMessage("GameLevelComplete");
		Run(19);
		Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
	}

	[Fact]
	public void TheAttackButtonAndTheAnimationEvents()
	{
		Level(2);
		NoWalkers();
		Axis(1);
		Bull.SendMessage("AttackOnPress");
		Assert.True(BullAnimator.GetBool("IsAttack"));
		// While the attack plays the bull stays put even with full forward input; within the
		// following 0.5 s it is moving again.
		Assert.Equal(0, Goes(0.2f), 3);
		Assert.True(Goes(0.5f) > 1);

		Bull.SendMessage("instantiateDustEffect");
		// The animation-event handlers set the sound state right away, before any frame runs.
		Assert.Equal(GameManager.SoundState.RUNSOUND, Sound);
		Bull.SendMessage("instantiateFuriousEffect");
		Assert.Equal(GameManager.SoundState.HOOFSOUND, Sound);
		Run(0.1f);
		Assert.NotNull(Find("Dust(Clone)"));
		Assert.NotNull(Find("FuriousEffect(Clone)"));
		Run(1);
		// The dust effect is gone within 1.1 s.
		Assert.Null(Find("Dust(Clone)"));

		Axis(0);
		Bull.SendMessage("Jump");
		Bull.SendMessage("ApplyForce");
		Assert.True(Bull.rigidbody.useGravity);
		Assert.Equal(GameManager.SoundState.NONE, Sound);
		Run(0.02f);
		// Just 0.02 s after ApplyForce the bull is rising faster than 5 units a second.
		Assert.True(Bull.rigidbody.velocity.y > 5);
		// The ground's friction brings it to rest where it lands.
		Assert.True(RunUntil(() => Bull.transform.position.y == 0, 1));
		Vector3 landed = Bull.transform.position;
		Run(2);
		Assert.False(Bull.rigidbody.useGravity);
		// Gravity is switched off again after landing, and the bull drifts less than half a unit
		// in the next 2 s.
		Assert.InRange(Vector3.Distance(landed, Bull.transform.position), 0, 0.5f);
	}
}
