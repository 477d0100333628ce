/*
 * Spins the object each frame by RotationAmount degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateBehaviour : MonoBehaviour 
{
	public Vector3 RotationAmount;
	
	void Start() 
	{
	}
	
	void Update() 
	{
		transform.Rotate( RotationAmount * Time.deltaTime);
	}
}
