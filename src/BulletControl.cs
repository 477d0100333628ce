using UnityEngine;

public class BulletControl : MonoBehaviour {

	float startTime;
	float speed = 0.4f;
	float secondUntilDestroy = 10.0f;
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
	}

	// called on every physics step
	
	void FixedUpdate () {
		// Moves 0.4 units per physics step; at a 0.02 s fixed step that is 20 units per second.
		gameObject.transform.position += speed * gameObject.transform.forward;
		
		// Expires 10 seconds after Start; hitting the player does not destroy it here.
		if(Time.time - startTime >= secondUntilDestroy)
		{
			Destroy(gameObject);
		}
	}

	// when it collides with anything but the player it is destroyed

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag != "Player")
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
