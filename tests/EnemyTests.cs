/*
 * Checks the two enemy kinds: bull fighters that dodge the bull, fall to a hit and come back
 * later, and shooters whose bullets hit the health bar on a fixed rhythm. Each test places the
 * enemy relative to the bull at level start, runs time and reads animation clips, collider offsets
 * and the bullet objects it finds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	/// <summary>
	/// Looked up by its spawned clone name on every access, so it returns null while no fighter
	/// exists.
	/// </summary>
	static GameObject Fighter { get { return Find("BullFighter(Clone)"); } }

	[Fact]
	public void BullFightersDodgeAreKnockedAwayAndComeBack30SecondsLater()
	{
		Level(3);
		NoWalkers();
		// At level start the fighter stands exactly on one of the BullFighterPositions markers.
		Assert.Contains(Find("BullFighterPositions").transform.GetComponentsInChildren<Transform>(), p => p.position == Fighter.transform.position);
		GameObject fighter = Place("BullFighter(Clone)", new Vector3(4, 0, 20));
		Run(0.1f);
		Assert.True(fighter.animation.IsPlaying("LeftSide"));
		fighter.transform.position = new Vector3(0, 0, 2);
		Run(0.5f);
		Assert.True(fighter.animation.IsPlaying("Death"));
		// Knocked away with speed.
		Assert.True(fighter.rigidbody.velocity.magnitude > 1);
		Run(3);
		Assert.True(fighter == null);
		Assert.Null(Fighter);
		Run(27);
		// Gone within 3.6 s of placement and back 27 s later, about 30 s after the hit.
		Assert.NotNull(Fighter);
	}

	[Fact]
	public void TheFighterDodgesLeftAndRightInTurns()
	{
		Level(3);
		NoWalkers();
		GameObject fighter = Place("BullFighter(Clone)", new Vector3(4, 0, 20));
		BoxCollider box = (BoxCollider)fighter.collider;
		Run(0.1f);
		Assert.True(fighter.animation.IsPlaying("LeftSide"));
		// The dodge side also shifts the box collider: +0.1 on the left, -0.1 on the right and 0
		// at idle.
		Assert.Equal(0.1f, box.center.x);
		Run(4);
		Assert.True(fighter.animation.IsPlaying("LeftToIdle"));
		Run(0.5f);
		Assert.True(fighter.animation.IsPlaying("RightSide"));
		Assert.Equal(-0.1f, box.center.x);
		Run(4.5f);
		Assert.True(fighter.animation.IsPlaying("LeftSide"));
		fighter.transform.position = new Vector3(40, 0, 20);
		Run(0.1f);
		// Moved 40 units from the bull, the fighter drops to Idle01.
		Assert.True(fighter.animation.IsPlaying("Idle01"));
		Assert.Equal(0, box.center.x);
	}

	[Fact]
	public void ShootersFireFromTheNearestGunAtTheBullOnceEvery2Seconds()
	{
		Level(2);
		NoWalkers();
		GameObject shooter = Place("Shooter", new Vector3(14, 0, 20));
		Assert.True(RunUntil(() => Find("Bullet(Clone)") != null, 1.1f));
		GameObject bullet = Find("Bullet(Clone)");
		// The first bullet starts exactly at the Gun child's position.
		Assert.Equal(shooter.transform.Find("Gun").position, bullet.transform.position);
		Assert.True(shooter.GetComponent<Animator>().GetBool("isShoot"));
		float first = Time.time;
		HashSet<GameObject> fired = new HashSet<GameObject>();
		// Bullets last longer than a frame, so they are collected in a HashSet: the same bullet
		// seen in many frames is counted once.
		while (Time.time < first + 10)
		{
			fired.UnionWith(GameObject.FindGameObjectsWithTag("Bullet"));
			EngineHost.Step();
		}
		// Ten seconds from the first shot at one shot every 2 seconds gives 5 bullets, and the bar
		// ends at 3.
		Assert.Equal(5, fired.Count);
		Assert.Equal(3, HealthBar.BarCounter);
		Run(0.1f);
		Assert.True(bullet == null);
	}
}
