using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour 
{
	void Start() 
	{
	}
	
	void Update() 
	{
		// Camera.current can be null outside rendering, so such frames are skipped.
		if(Camera.current == null)
			return;
		// Using our own height keeps the turn about the vertical axis only.
		transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
	}
}
