using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour 
{
	void Start() 
	{
	}
	
	void Update() 
	{
		// Camera.main is null while no camera is tagged MainCamera, so such frames are skipped.
		if(Camera.main == null)
			return;
		// Using our own height keeps the turn about the vertical axis only.
		transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
	}
}
