using UnityEngine;

/// <summary>
/// Blast state of a car or biker: it blasts once.
/// </summary>
public class CarBlast : MonoBehaviour
{
	public bool alreadyBlast;

	public void blastCar()
	{
		alreadyBlast = true;
		Debug.Log(gameObject.name + " blasted");
	}
}
