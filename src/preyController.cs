/*
 * Handles contact with a Player-tagged object: during GAMEPLAY it tells the player to attack, sets
 * isAttacked, spawns BloodCrush and, 0.8 s later, blasts itself with an explosion force before it
 * is destroyed.
 */
using UnityEngine;

public class preyController : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Objects named WhiteHorse skip the isAttacked flag here, and objects named PoliceMan skip
		// it on collision.
		if (!name.Equals ("WhiteHorse")) {
			GetComponent<Animator>().SetBool ("isAttacked", false);
		}
		
	}

	private void OnCollisionEnter (Collision collision)
	{
		
		if (collision.gameObject.tag == "Player") {
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("Attack");
	        }
			if(!name.Equals ("PoliceMan")){
				GetComponent<Animator>().SetBool ("isAttacked", true);
			}
			
			Instantiate(Resources.Load("BloodCrush"),gameObject.transform.position,gameObject.transform.rotation);
			Invoke ("kill",0.8f);
		}
		
	}
	
	void kill ()
	{

		Vector3 explosionPos = transform.position;
		rigidbody.AddExplosionForce (400, explosionPos, 200, 0.5F);
		Destroy (gameObject, 1.5F);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
