/*
 * Runs one footballer along a waypoint route with Unity physics and Animator bools until it
 * reaches the end or is hit by the Player. Awake loads the route for Constants.currentGate, and
 * each LateUpdate pushes the body toward the current waypoint while reachDestination is false.
 * Once FindMyDest has run, Update opens the nearest gate when the footballer gets within 25 units.
 * Past level 3 it also switches to a random route when the player comes near. A Player collision
 * plays the death animation, then kill launches the body and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FootballerBlue : MonoBehaviour {

	/// <summary>
	/// While false, LateUpdate keeps running and moving the footballer; it is set at the route's
	/// end and in kill.
	/// </summary>
	private bool reachDestination;

	private int currentWaypoint;
	private bool changePath;

	private int nearestGate;
	private float distFromNearestGate;
	private bool findDestGate;
	private bool myGateOpen;

	/// <summary>
	/// Waypoints of the current route; cleared and refilled whenever a random route replaces the
	/// starting one.
	/// </summary>
	private List<Transform> transformArray = new List<Transform>();

	private Collision col;
	private bool isCollided;

	private bool shouldFly ;

	private bool comedown;

	void Start(){
		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		changePath = false;

		// The gate search in Update stays off for the first 3 seconds, until FindMyDest sets
		// findDestGate.
		Invoke ("FindMyDest", 3f);
	}

	void Awake(){

		CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();

		List<Transform> Path = PathFinder.getPath (Constants.currentGate);

		for (int i = 0; i < Path.Count; i++) {
			transformArray.Add (Path[i].transform);
		}

		reachDestination = false;
	}

	void LateUpdate (){

		if (!reachDestination) {
			// All six animation flags are rewritten only when IsRun is off, so this happens once
			// per change instead of every frame.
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
			// Example: the nearest gate object named Gate03 yields index 2, so gateNumber is 3 and
			// the rebuilt name is Gate03 again.
			nearestGate = findNearestGate ();

			int gateNumber = nearestGate + 1;

			string gateName = "Gate0" + gateNumber;

			distFromNearestGate = Vector3.Distance (GameObject.Find (gateName).transform.position, gameObject.transform.position);

			if (distFromNearestGate < 25f && !myGateOpen) {
				myGateOpen = true;
				OpenGate openGate = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<OpenGate> ();
				openGate.openMyGates (nearestGate);
			}

		}

		// Only past level 3 and only once per footballer: a player within 50 units sends it onto a
		// random route, starting from that route's first waypoint.
		if (CalculateDistance () < 50f && !changePath && UserPrefs.currentLevel > 3) {
			changePath = true;
			Debug.LogError ("EM changing path");
			reachDestination = true;

			CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();

			// Integer Random.Range excludes the upper bound, so the route index runs from 0 to
			// totalNumOfGates - 1.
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
		// Assumes at least one object tagged "Gates" exists. The returned index is the gate's
		// number, read from its name.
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

		// Drops the first four characters and makes the number zero-based: Gate03 gives 03, then
		// 3, then 2.
		return int.Parse(gos [index].name.Substring(4)) - 1;
	
	}

	void FindMyDest(){

		findDestGate = true;

	
	}

	void MoveAlongPath(){

		gameObject.rigidbody.AddRelativeForce (Vector3.forward * Constants.civilianSpeed);
		transform.LookAt (transformArray[currentWaypoint].transform);

		float distFromTarget = Vector3.Distance (transformArray[currentWaypoint].transform.position, gameObject.transform.position);

		if (distFromTarget < 10f) {

			currentWaypoint++;
			
			// reachDestination must be set here, because another MoveAlongPath call would read
			// transformArray one past its end.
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
				// Counted once per footballer, since reachDestination stops further MoveAlongPath
				// calls.
				Constants.CivilianEscape++;
				reachDestination = true;
			}

		}
	}

	void GetNewPath(){
		// Leaves the route alone if the footballer already finished it or was launched by kill
		// during the 1.5 second wait.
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

	void OnCollisionEnter (Collision collision){

		if (collision.gameObject.tag == "Player"   )
		{

			col = collision;

			// The player's Attack message, the delayed HUD text and arrow removal need the
			// GAMEPLAY state; the death animation and launch below run regardless.
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () ==  GameManager.GameState.GAMEPLAY){

				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("Attack");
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

			
			// Each Player contact schedules kill again, but isCollided lets only the first call
			// apply the launch.
			Invoke("kill" , 0.3f);
			


		}



	}

	private  void SetBonesBroken(){
		
		HudMenuListener hudmenu = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener> ();
		// Integer range 0 to 9 plus 5 gives 5 to 14; a roll of 3 shows 8 bones broken.
		int bonesBroken = Random.Range (0, 10);
		bonesBroken = bonesBroken + 5;
		hudmenu.SetExtraScore (bonesBroken + " bones broken");
		
	}

	void kill() {
		if (!isCollided) {
			reachDestination = true;
			rigidbody.constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Animator>().enabled = false;
			// A new object one unit ahead, turned to the player's rotation, is the aim passed with
			// 80f to the player's Wheels4Control.ballisticVel.
			GameObject aim = (GameObject) Instantiate (new GameObject(), transform.TransformPoint(Vector3.forward), col.transform.rotation);
			transform.rotation = col.transform.rotation;
			aim.transform.rotation = transform.rotation;
			rigidbody.velocity = col.gameObject.GetComponent<Wheels4Control> ().ballisticVel (aim.transform, 80f); 

			transform.rotation = col.transform.rotation;
			aim.transform.rotation = transform.rotation;
			rigidbody.AddTorque (transform.up);
			rigidbody.AddForce (transform.forward*100, ForceMode.Impulse);




			isCollided = true;
			
		}
		// Runs on every call, so the footballer is removed 5 seconds after the first kill call.
		Destroy (gameObject, 5f);
		
	}

	void setShouldFly(){
		shouldFly = false;
		comedown = true;

		Invoke ("setComeDown", 1f);

	}

	void setComeDown(){
		comedown = false ;
	}


}
