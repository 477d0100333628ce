// Stand-in for the on-screen joystick plug-in. Its touch stick is fed by the device stand-in from
// Input.GetAxis("Horizontal") and Input.GetAxis("Vertical").
using UnityEngine;

public class EasyMobileJoystick : MonoBehaviour
{
	public Vector2 position;
	public bool isJoyStickAlive;
	public bool enableJoyStick = true;

	void Update ()
	{
		position = enableJoyStick ? new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) : Vector2.zero;
		// Alive while the stick is deflected.
		isJoyStickAlive = position.x != 0 || position.y != 0;
	}
}
