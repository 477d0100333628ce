/*
 * Moves a footballer through a list of waypoints with rigidbody forces, switching Animator bools
 * between running, idle and death. Awake, Update and GetNewPath choose the route. Each fills
 * transformArray from the CivilianPathFinder on the object tagged Path and sets currentWaypoint
 * back to 0. LateUpdate moves the footballer only while reachDestination is false, so setting that
 * flag is how the end of the route and kill stop movement. A hit by the Player stores the
 * collision in col, which kill later reads for the player's rotation and ballistic velocity.
 */
using System.Collections.Generic;
using UnityEngine;

public class FootballerRed : MonoBehaviour {

	private bool reachDestination;
	
	/// <summary>
	/// Points at the waypoint being approached; every route reload sets it back to 0.
	/// </summary>
	private int currentWaypoint;
	private bool changePath;

	private int nearestGate;
	private float distFromNearestGate;
	private bool findDestGate;
	/// <summary>
	/// Set on the first openMyGates call so the gate is opened only once.
	/// </summary>
	private bool myGateOpen;
	
	private List<Transform> transformArray = new List<Transform>();
	
	/// <summary>
	/// Stored in OnCollisionEnter and read in kill and FixedUpdate, so those must run only after a
	/// Player hit.
	/// </summary>
	private Collision col;
	private bool isCollided;
	
	private bool shouldFly ;
	
	/// <summary>
	/// While true, FixedUpdate lowers the body 0.5 units each physics step; setShouldFly turns it
	/// on and setComeDown turns it off one second later.
	/// </summary>
	private bool comedown;
	
	void Start(){
		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		changePath = false;

		Invoke ("FindMyDest", 3f);
	}
	
	void Awake(){
		
		CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
		
		// The route index comes from Constants.currentGate, read once when the component wakes.
		List<Transform> Path = PathFinder.getPath (Constants.currentGate);
		
		for (int i = 0; i < Path.Count; i++) {
			transformArray.Add (Path[i].transform);
		}
		
		reachDestination = false;
	}
	
	void LateUpdate (){
		
		if (!reachDestination) {
			if (!gameObject.GetComponent<Animator> ().GetBool ("IsRun")) {
				gameObject.GetComponent<Animator>().SetBool("IsRun" , true);
				gameObject.GetComponent<Animator>().SetBool("IsIdle" , false);
				gameObject.GetComponent<Animator>().SetBool("IsWalk" , false);
				gameObject.GetComponent<Animator>().SetBool("IsShout" , false);
				gameObject.GetComponent<Animator>().SetBool("IsTired" , false);
				gameObject.GetComponent<Animator>().SetBool("IsDeath" , false);
			}
			
			MoveAlongPath ();
			
			
		}
		
	}
	
	void FixedUpdate(){
		
		if (shouldFly) {
			gameObject.transform.rotation = col.transform.rotation; 
			transform.position = new Vector3 (transform.position.x, transform.position.y + 0.5f, transform.position.z);
			gameObject.rigidbody.AddRelativeTorque (new Vector3 (0, 1, 0));
		}
		
		if (comedown) {
			transform.position = new Vector3 (transform.position.x, transform.position.y - 0.5f, transform.position.z);
		}
		
	}
	
	void Update () {
		
		if (findDestGate) {
			nearestGate = findNearestGate ();
			
			int gateNumber = nearestGate + 1;
			
			string gateName = "Gate0" + gateNumber;
			
			distFromNearestGate = Vector3.Distance (GameObject.Find (gateName).transform.position, gameObject.transform.position);
			
			// Within 25 units the OpenGate component on the main camera is told to open this
			// zero-based gate index.
			if (distFromNearestGate < 25f && !myGateOpen) {
				myGateOpen = true;
				OpenGate openGate = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<OpenGate> ();
				openGate.openMyGates (nearestGate);
			}
			
		}
		
		// The route is replaced in the same frame, then GetNewPath picks another random route 1.5
		// seconds later; changePath keeps this from repeating.
		if (CalculateDistance () < 50f && !changePath && UserPrefs.currentLevel > 3) {
			changePath = true;
			Debug.LogError ("EM changing path");
			reachDestination = true;
			
			CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
			
			int newPath = Random.Range (0, Constants.totalNumOfGates);
			
			
			List<Transform> Path = PathFinder.getPath (newPath);
			transformArray.Clear();
			currentWaypoint = 0;
			for (int i = 0; i < Path.Count; i++) {
				transformArray.Add (Path[i].transform);
			}
			
			reachDestination = false;
			
			Invoke ("GetNewPath", 1.5f);
		}
		
		
		
	}

	private float CalculateDistance(){
		return Vector3.Distance (GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position, gameObject.transform.position);
	}
	
	private int findNearestGate(){
		
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag ("Gates");
		float distance = Vector3.Distance (gos [0].transform.position, gameObject.transform.position);
		float curDistance;
		int index = 0;
		for (int i = 1; i < gos.Length; i++) {
			curDistance = Vector3.Distance (gos [i].transform.position, gameObject.transform.position);
			if (curDistance < distance) {
				distance = curDistance;
				index = i;
			}
		}
		
		return int.Parse(gos [index].name.Substring(4)) - 1;
		
	}
	
	void FindMyDest(){
		
		findDestGate = true;
		
		
	}
	
	void MoveAlongPath(){

		// Force along the current facing is added every frame while moving; LookAt then turns
		// toward the waypoint, so the next push aims at it.
		gameObject.rigidbody.AddRelativeForce (Vector3.forward * Constants.civilianSpeed);
		transform.LookAt (transformArray[currentWaypoint].transform);

		float distFromTarget = Vector3.Distance (transformArray[currentWaypoint].transform.position, gameObject.transform.position);

		// Within 10 units the waypoint counts as reached; for example, with 4 waypoints, reaching
		// index 3 makes currentWaypoint 4 and ends the route.
		if (distFromTarget < 10f) {

			currentWaypoint++;
			
			if (currentWaypoint == transformArray.Count) {
				
				if (!gameObject.GetComponent<Animator> ().GetBool ("IsIdle")) {
					
					gameObject.GetComponent<Animator>().SetBool("IsIdle" , true);
					gameObject.GetComponent<Animator>().SetBool("IsRun" , false);
					gameObject.GetComponent<Animator>().SetBool("IsWalk" , false);
					gameObject.GetComponent<Animator>().SetBool("IsShout" , false);
					gameObject.GetComponent<Animator>().SetBool("IsTired" , false);
					gameObject.GetComponent<Animator>().SetBool("IsDeath" , false);
					Destroy(gameObject , 1.5f);
					
				}
				// Incremented once, because reachDestination stops LateUpdate from calling
				// MoveAlongPath again.
				Constants.CivilianEscape++;
				reachDestination = true;
			}

		}
	}

	void GetNewPath(){
		// Returns early once the route is finished or kill has run, so a dead or escaped
		// footballer is not sent on a new route.
		if (reachDestination) return;

		Debug.LogError ("New Path is Assigned ");
		
		reachDestination = true;
		
		CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
		

		int newPath = Random.Range (0, Constants.totalNumOfGates);
		List<Transform> Path = PathFinder.getPath (newPath);
		transformArray.Clear();
		currentWaypoint = 0;

		for (int i = 0; i < Path.Count; i++) {
			transformArray.Add (Path[i].transform);
		}
		
		reachDestination = false;
		
	}

	private void OnCollisionEnter (Collision collision){
		
		// Only contact with the object tagged Player starts the hit sequence.
		if (collision.gameObject.tag == "Player"   )
		{
			
			col = collision;
			
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () ==  GameManager.GameState.GAMEPLAY){
				
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("Attack");
				// The bones count appears on the HUD 1.8 seconds after the hit.
				Invoke("SetBonesBroken",1.8f);
				Transform Arrow = gameObject.transform.FindChild("CivilianArrow");
				if (Arrow != null){
					Destroy (Arrow.gameObject);
					
				}
			}
			
			if (!gameObject.GetComponent<Animator> ().GetBool ("IsDeath")) {
				
				gameObject.GetComponent<Animator>().SetBool("IsDeath" , true);
				gameObject.GetComponent<Animator>().SetBool("IsRun" , false);
				gameObject.GetComponent<Animator>().SetBool("IsWalk" , false);
				gameObject.GetComponent<Animator>().SetBool("IsShout" , false);
				gameObject.GetComponent<Animator>().SetBool("IsTired" , false);
				gameObject.GetComponent<Animator>().SetBool("IsIdle" , false);
			}
			
			
			// The launch follows 0.3 seconds after the death animation begins.
			Invoke("kill" , 0.3f);
			
			
			
		}
		
		
		
	}
	
	private  void SetBonesBroken(){
		
		HudMenuListener hudmenu = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener> ();
		int bonesBroken = Random.Range (0, 10);
		// Range(0, 10) for integers returns 0 to 9, so the count shown is 5 to 14.
		bonesBroken = bonesBroken + 5;
		hudmenu.SetExtraScore (bonesBroken + " bones broken");
		
	}
	
	void kill() {
		if (!isCollided) {
			reachDestination = true;
			// Frees all rigidbody axes and stops the Animator so physics alone moves the body from
			// here.
			rigidbody.constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Animator>().enabled = false;
			GameObject aim = (GameObject) Instantiate (new GameObject(), transform.TransformPoint(Vector3.forward), col.transform.rotation);
			transform.rotation = col.transform.rotation;
			aim.transform.rotation = transform.rotation;
			rigidbody.velocity = col.gameObject.GetComponent<Wheels4Control> ().ballisticVel (aim.transform, 80f); 
			
			transform.rotation = col.transform.rotation;
			aim.transform.rotation = transform.rotation;
			// Spin and a forward impulse of 100 along the player's heading are added on top of the
			// ballistic velocity.
			rigidbody.AddTorque (transform.up);
			rigidbody.AddForce (transform.forward*100, ForceMode.Impulse);
			
			
			
			
			
			isCollided = true;
			
		}
		Destroy (gameObject, 5f);
		
	}
	
	void setShouldFly(){
		// Ends the rise and starts the descent, which setComeDown stops one second later.
		shouldFly = false;
		comedown = true;
		
		Invoke ("setComeDown", 1f);
		
	}
	
	void setComeDown(){
		comedown = false ;
	}
	
	
}
