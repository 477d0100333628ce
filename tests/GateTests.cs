/*
 * Checks that gates open and close on a timer. The OpenGate component on the main camera opens a
 * gate by its index, and the tests read where its two halves are afterwards. They cover the open
 * height, closing 4 seconds later, overlapping gates, repeat calls and the GAMEPLAY-only rule.
 */
using UnityEngine;
using Xunit;

public class GateTests : Play
{
	/// <summary>
	/// The component is found again on each access, so it always belongs to the scene currently
	/// loaded.
	/// </summary>
	static OpenGate Gates { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>(); } }

	[Fact]
	public void GatesSlideOpenAndClose4SecondsLater()
	{
		Level(1);
		NoWalkers();
		Vector3 closed = Find("Object017").transform.position;
		Gates.openMyGates(3);
		Run(1);
		// Within 1 s both halves of gate 3 are 9 units higher.
		Assert.Equal(closed.y + 9, Find("Object017").transform.position.y, 3);
		Assert.Equal(closed.y + 9, Find("Object018").transform.position.y, 3);
		Run(4.1f);
		// By 5.1 s they are back exactly where they started.
		Assert.Equal(closed, Find("Object017").transform.position);
	}

	[Fact]
	public void TwoGatesOpenedWithin4SecondsBothClose()
	{
		Level(1);
		NoWalkers();
		Vector3 first = Find("Object002").transform.position, second = Find("gate").transform.position;
		Gates.openMyGates(0);
		Run(1);
		Gates.openMyGates(4);
		// Gate 4 opens 1 s after gate 0, so their open times overlap. 5.5 s later both are shut,
		// and closing the second did not stop the first from closing.
		Run(5.5f);
		Assert.Equal(first, Find("Object002").transform.position);
		Assert.Equal(second, Find("gate").transform.position);
	}

	[Fact]
	public void AGateIsNotOpenedAgainDuringItsCloseSlide()
	{
		Level(1);
		NoWalkers();
		Vector3 rest = Find("Object017").transform.position;
		Gates.openMyGates(3);
		Run(4.5f);
		// At 4.5 s gate 3 is sliding shut. The repeat call must not send it back up, so by 10.5 s
		// it rests at its start.
		Gates.openMyGates(3);
		Run(6);
		Assert.Equal(rest, Find("Object017").transform.position);
	}

	[Fact]
	public void GateRules()
	{
		// A gate is not opened again while open, and every gate's halves come back in place.
		Level(1);
		NoWalkers();
		for (int gate = 0; gate < Constants.totalNumOfGates; gate++)
		{
			Transform halves = Find("Gate0" + (gate + 1)).transform;
			Vector3 left = halves.GetChild(0).position, right = halves.GetChild(1).position;
			Gates.openMyGates(gate);
			Run(0.5f);
			Gates.openMyGates(gate);
			Run(1);
			// 1.5 s after the first open the left half is 4.9 to 10.1 units from rest. The repeat
			// call at 0.5 s did not restart its climb.
			Assert.InRange(Vector3.Distance(left, halves.GetChild(0).position), 4.9f, 10.1f);
			Run(4);
			Assert.Equal(left, halves.GetChild(0).position);
			Assert.Equal(right, halves.GetChild(1).position);
		}

		// Outside gameplay the gates stay shut.
		Vector3 shut = Find("Object002").transform.position;
		// Any state other than GAMEPLAY: here CRASHED.
		GameManager.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.CRASHED);
		Gates.openMyGates(0);
		Run(1);
		Assert.Equal(shut, Find("Object002").transform.position);
	}
}
