using UnityEngine;

public class WaterEffect : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Finding SprayPos is checked first because it is destroyed on the first hit, so the spray
		// plays only once per object.
		if(collision.collider.gameObject.tag == "Player" && transform.Find("SprayPos")!=null)
		{
			GameObject cloneObject = (GameObject)Instantiate(Resources.Load("SteamSpray"), transform.Find("SprayPos").position, Quaternion.identity);
			Destroy(transform.Find("SprayPos").gameObject);	
			// The spawned spray is removed after 5 seconds.
			Destroy(cloneObject, 5f);
		}
	}
}
