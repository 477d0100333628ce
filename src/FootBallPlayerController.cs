/*
 * Toggles the Animator's IsIdle flag on a timer. On contact with a Player-tagged object it reports
 * the hit to the player during GAMEPLAY, spawns a BloodCrush effect, and then blasts itself away
 * before it is destroyed.
 */
using UnityEngine;

public class FootBallPlayerController : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

		// The first toggle comes after 2 seconds, then one every 3 seconds.
		InvokeRepeating ("SwitchAnimations", 2, 3);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void SwitchAnimations ()
	{
		if (GetComponent<Animator>().GetBool ("IsIdle")) {
			GetComponent<Animator>().SetBool ("IsIdle", false);
		} else { 
			GetComponent<Animator>().SetBool ("IsIdle", true);
		}
		
	}
	
	private void OnCollisionEnter (Collision collision)
	{
		
		if (collision.gameObject.tag == "Player") {
		   
			// Turning off collision detection keeps later contacts from repeating the hit.
			rigidbody.detectCollisions = false;
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("Attack");
	        }
			Instantiate(Resources.Load("BloodCrush"),gameObject.transform.position,gameObject.transform.rotation);
			Invoke ("kill",0.08f);
		}
		
	}
	

	
	void kill ()
	{

		Vector3 explosionPos = transform.position;
		// The force of 400 is centred on the object's own position, with radius 200 and upward
		// modifier 0.5; the object is removed 2.5 s later.
		rigidbody.AddExplosionForce (400, explosionPos, 200, 0.5F);
		Destroy (gameObject, 2.5f);
		
	}
}
