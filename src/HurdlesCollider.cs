/*
 * Knocks a hurdle away when the player hits it. During gameplay it sends Attack to the player, and
 * 0.3 seconds after every contact kill pushes it up and along world z with a spin. A hurdle named
 * LightPole also plays the spark sound on its first hit and shows an electric effect 7 units above
 * it for one second.
 */
using UnityEngine;

public class HurdlesCollider : MonoBehaviour {

	private GameObject electric_effect;
	private bool isRan;
	private Collision collided_object;
	// Use this for initialization
	void Start () 
	{
		electric_effect = null;
		isRan = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			//attack player and slow down
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY){
				
				Resources.UnloadUnusedAssets();
				
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
			}
			// isRan limits the spark to the first hit.
			if(this.gameObject.name == "LightPole" && !isRan)
			{
				isRan = true;
				collided_object = collision;
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.SPARKSOUND);
				Invoke("destroyEffect",0.25f);
			}

			Invoke ("kill", 0.3f);
		}
	}

	void kill()
	{
		Debug.LogError("Force Applied to the object");

		Vector3 directionForce = new Vector3 (0f, 500f, 300f);
			rigidbody.AddForce (directionForce);

		rigidbody.AddTorque (Vector3.up);
	}

	void destroyEffect()
	{
		electric_effect = Resources.Load("Electric Effect") as GameObject;
		Vector3 effectPos = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 7, this.gameObject.transform.position.z);
		GameObject effect = Instantiate(electric_effect, effectPos, collided_object.gameObject.transform.rotation)as GameObject;
		Destroy (effect, 1);
	}

}
