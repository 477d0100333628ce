/*
 * Makes a bull fighter face the player and dodge left and right while the player is within 30
 * units, then launches and removes it when the player hits it. Update runs calculateDistance only
 * during gameplay. A dodge clears turnnow; setTurnNow and then setSide restore it, and
 * wentleftbefore flips so the sides alternate. A player collision stores the Collision in col for
 * kill to read, and kill's isCollided guard makes the launch and respawn happen once.
 */
using UnityEngine;

public class BullFighterController : MonoBehaviour {

	bool wentleftbefore;
	
	private Collision col;
	private bool isCollided;
	bool turnnow;
	private bool shouldspin;
	
	// Use this for initialization
	void Start () {
		
		wentleftbefore = false;
		isCollided = false;
		turnnow = true;
		shouldspin = false;
		// Only Idle01 loops, while the side-step, return and death clips play once.
		animation.wrapMode = WrapMode.Once;
		animation["Idle01"].wrapMode=WrapMode.Loop;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY){
			calculateDistance ();	
		}
	}
	
	void calculateDistance(){
		transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
		
		float distance = Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position,this.gameObject.transform.position);
		
		if(distance < 30.0f){
			if(turnnow && !isCollided){
				if(wentleftbefore){
					animation.CrossFade("RightSide");
					BoxCollider boxCollider;
					
					boxCollider=((BoxCollider)this.gameObject.rigidbody.collider);
					
					// The collider shifts 0.1 units along x opposite to the dodge, -0.1 for
					// RightSide and 0.1 for LeftSide, and is centred at 0 again once the player is
					// beyond 30 units.
					boxCollider.center = new Vector3(-.1f,boxCollider.center.y,boxCollider.center.z);
				}
				else{
					animation.CrossFade("LeftSide");
					BoxCollider boxCollider;
					
					boxCollider=((BoxCollider)this.gameObject.rigidbody.collider);
					
					boxCollider.center = new Vector3(.1f,boxCollider.center.y,boxCollider.center.z);
				}
				turnnow = false;
				// setTurnNow runs 4 s later and setSide re-allows a turn 0.5 s after that, so a
				// dodge starts at most every 4.5 s.
				Invoke("setTurnNow",4.0f);
			}
			
			
		}
		else{
			if(!isCollided)
				animation.CrossFade("Idle01");
			BoxCollider boxCollider;
			boxCollider=((BoxCollider)this.gameObject.rigidbody.collider);
			
			boxCollider.center = new Vector3(0,boxCollider.center.y,boxCollider.center.z);
		}
		
	}
	
	void OnCollisionEnter(Collision collision){
		
		
		if(collision.gameObject.tag == "Player"){
			
			col = collision;
			animation.CrossFade("Idle01");
			
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
				Invoke("SetBonesBroken",1.8f);
				
				
			}
			// col must already be set here, because kill reads its transform and its
			// Wheels4Control.
			Invoke("kill",0.3f);
			
		}
		
	}
	
	void SetBonesBroken(){
		
		HudMenuListener script = GameObject.FindGameObjectWithTag("Thumb").GetComponent
			<HudMenuListener>();
		// The integer Random.Range excludes 10, so bone is 0 to 9 and the reported count is 5 to
		// 14.
		int bone = Random.Range(0,10);
		bone = bone + 5;
		script.SetExtraScore(bone+" bones broken");
	}
	

	
	void kill(){
		
		// Every player collision schedules kill, and this flag lets only the first one act; it
		// also stops calculateDistance from starting turns or idling.
		if(!isCollided){
			isCollided=true;
			turnnow = false;
			
			// aim is a throwaway transform one unit ahead, turned like the player, used only to
			// aim ballisticVel and then destroyed.
			GameObject aim = (GameObject)Instantiate(new GameObject(),transform.TransformPoint(Vector3.forward),col.transform.rotation);
			transform.rotation=col.transform.rotation;
			aim.transform.rotation=transform.rotation;
			rigidbody.velocity=col.gameObject.GetComponent<Wheels4Control>().ballisticVel(aim.transform,80);
			
			transform.rotation=col.transform.rotation;
			aim.transform.rotation=transform.rotation;
			rigidbody.AddForce(transform.forward*150,ForceMode.Impulse);
			animation.CrossFade("Death");
			Invoke("setAnimator", 1.2f);
			Destroy(aim);
			
			// The respawn is scheduled on the spawner, which outlives this fighter.
			GameObject.FindGameObjectWithTag ("BullFighterPositions").GetComponent<BullFighterSpawning> ().Invoke ("instantiateBullFighters", 30.0f);
			
			Destroy(gameObject,3.0f);
		}
		
	}
	
	void instantiateBullFighter() {
		GameObject.FindGameObjectWithTag ("BullFighterPositions").gameObject.GetComponent<BullFighterSpawning> ().instantiateBullFighters ();
		
	}
	
	void setTurnNow(){
		
		if(wentleftbefore){
			animation.CrossFade("RightToIdle");
		}
		else{
			animation.CrossFade("LeftToIdle");
		}
		
		Invoke("setSide",.5f);
		
		wentleftbefore =! wentleftbefore;
	}
	
	void setSide(){
		turnnow=true;
	}
	
	void setAnimator(){
		animation.enabled=false;
	}
}
