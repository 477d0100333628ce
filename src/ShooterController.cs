/*
 * Runs an enemy that keeps facing the player and shoots while the player is within 30 units during
 * GAMEPLAY. Start caches the Animator and a "Gun" object and hides that object's renderer.
 * FixedUpdate re-chooses which Gun object to use. A shot cycle goes fire, then initializeBullet
 * one second later, then HideFireEffect one second after that, and isFire blocks overlapping
 * cycles. When the player touches it, it asks the player to "Attack" (only during GAMEPLAY),
 * spawns BloodCrush and removes itself after one second.
 */
using UnityEngine;

public class ShooterController : MonoBehaviour {
	private Animator shooterAnimator;
	private GameObject Gun;
	private bool isFire;
	public GameObject[] objects;
	// Use this for initialization
	void Start () 
	{
		shooterAnimator = this.gameObject.GetComponent<Animator>();
		Gun = GameObject.FindGameObjectWithTag("Gun").gameObject;
		Gun.renderer.enabled = false;
		isFire = false;
	}
	void FixedUpdate()
	{
		objects = GameObject.FindGameObjectsWithTag("Gun");
		// Every Gun-tagged object within 30 units of the player overwrites Gun, so the last one in
		// the array that qualifies wins; if none qualify, Gun keeps its previous object.
		foreach (GameObject objInstance in objects) {
			if(GameObject.FindGameObjectWithTag("Player")!=null)
			{
				float distFromPlayer = Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, objInstance.transform.position);
				if(distFromPlayer < 30.0f)
				{
					Gun = objInstance;
				}
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
		this.transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() ==  GameManager.GameState.GAMEPLAY){		
			calculateDistance ();
				}
		else{
			stopFire();
		}
	}
	void calculateDistance()
	{
		if(GameObject.FindGameObjectWithTag("Player")!=null)
		{
			float distFromPlayer = Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, this.transform.position);
			if(distFromPlayer < 30.0f){
				fire();
			}
			else{
				stopFire();
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
			{
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
			}
			Instantiate(Resources.Load("BloodCrush"),this.gameObject.transform.position,this.gameObject.transform.rotation);
			Destroy(this.gameObject,1.0f);
		}
	}
	
	void fire()
	{
		// isFire stays true until HideFireEffect runs about two seconds later, so calling this
		// every frame still starts only one shot cycle.
		if(!isFire)
		{
			shooterAnimator.SetBool("isShoot", true);
			isFire = true;
			Invoke("initializeBullet",1.0f);
		}
	}
	public void stopFire()
	{
		shooterAnimator.SetBool("isShoot", false);
	}
	
	void initializeBullet()
	{
		Instantiate(Resources.Load("Bullet"), Gun.transform.position, Quaternion.identity);
		Gun.renderer.enabled = true;
		Invoke("HideFireEffect",1.0f);
	}
	
	void HideFireEffect()
	{
		Gun.renderer.enabled = false;
		isFire = false;
		stopFire();
		// CancelInvoke clears every pending Invoke on this component; isFire is already false, so
		// the next fire call can start a new cycle.
		CancelInvoke();
	}
	
}
