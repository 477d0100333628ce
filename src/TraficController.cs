using UnityEngine;

/// <summary>
/// Drives a traffic car forward with its engine torque in the current gear each physics step.
/// </summary>
public class TraficController : MonoBehaviour
{
	public int CurrentGear = 1;
	public float EngineTorque = 600;
	public float MaxEngineRPM = 3000;
	public float MinEngineRPM = 1000;

	void FixedUpdate ()
	{
		rigidbody.AddRelativeForce(Vector3.forward * EngineTorque * CurrentGear);
	}
}
