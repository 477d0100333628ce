/*
 * Controls one footballer that runs a waypoint route toward a gate, opens that gate on approach
 * and is launched when hit by the Player. State is shared through flags. findDestGate turns on the
 * gate check 3 seconds after Start, and changePath limits the player-triggered route change to
 * one. reachDestination stops LateUpdate's movement, and isCollided limits kill's launch to one.
 * Each route comes from the CivilianPathFinder on the object tagged Path and is copied into
 * transformArray.
 */
using System.Collections.Generic;
using UnityEngine;

public class FootballerWhite : MonoBehaviour {

	private bool reachDestination;
	
	private int currentWaypoint;
	/// <summary>
	/// Turned on by the player-proximity route change in Update and not reset afterwards, so that
	/// change happens one time.
	/// </summary>
	private bool changePath;

	private int nearestGate;
	private float distFromNearestGate;
	private bool findDestGate;
	/// <summary>
	/// False until this footballer has opened its nearest gate.
	/// </summary>
	private bool myGateOpen;
	
	private List<Transform> transformArray = new List<Transform>();
	
	private Collision col;
	/// <summary>
	/// Guards kill so the launch runs only once, even though OnCollisionEnter can schedule kill
	/// several times.
	/// </summary>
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

		// FindMyDest runs 3 seconds after Start and enables the gate search in Update.
		Invoke ("FindMyDest", 3f);
	}
	
	void Awake(){
		
		CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
		
		// Loading the route in Awake means waypoints exist before the first LateUpdate calls
		// MoveAlongPath.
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
		
		// Rotation is copied from the stored Player collision, so this branch needs col set by
		// OnCollisionEnter.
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
		 // Runs every frame once enabled, scanning all Gates objects again each time.
		 nearestGate = findNearestGate ();
			
		 int gateNumber = nearestGate + 1;

			string gateName = "Gate0" + gateNumber;

		distFromNearestGate = Vector3.Distance (GameObject.Find (gateName).transform.position, gameObject.transform.position);

			// 25 units is the trigger distance; myGateOpen keeps openMyGates to a single call with
			// the zero-based index.
			if (distFromNearestGate < 25f && !myGateOpen) {
				myGateOpen = true;
				OpenGate openGate = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<OpenGate> ();
				openGate.openMyGates (nearestGate);
			}

		}

		// Needs a level above 3, a player within 50 units and no earlier change; then a random
		// route replaces the current one.
		if (CalculateDistance () < 50f && !changePath && UserPrefs.currentLevel > 3) {
			changePath = true;
			Debug.LogError ("EM changing path");
			reachDestination = true;
			
			CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
			
			int newPath = Random.Range (0, Constants.totalNumOfGates);
			
			
			List<Transform> Path = PathFinder.getPath (newPath);
			// Emptied before refilling so no waypoints from the old route remain, and
			// currentWaypoint restarts at 0.
			transformArray.Clear();
			currentWaypoint = 0;
			for (int i = 0; i < Path.Count; i++) {
				transformArray.Add (Path[i].transform);
			}
			
			reachDestination = false;
			
			// A second random route follows 1.5 seconds later through GetNewPath.
			Invoke ("GetNewPath", 1.5f);
		}

	}

	private float CalculateDistance(){
		return Vector3.Distance (GameObject.FindGameObjectWithTag ("Player").gameObject.transform.position, gameObject.transform.position);
	}

	private int findNearestGate(){

		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag ("Gates");
		// At least one "Gates" object must exist. The result is the nearest gate's number, read
		// from its name.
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

		gameObject.rigidbody.AddRelativeForce (Vector3.forward * Constants.civilianSpeed);
		// Turns toward the waypoint after the forward force is added, so each push follows the
		// facing set on the previous frame.
		transform.LookAt (transformArray[currentWaypoint].transform);
		
		float distFromTarget = Vector3.Distance (transformArray[currentWaypoint].transform.position, gameObject.transform.position);
		
		// Coming within 10 units counts as arrival at a waypoint.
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
				// Adds to the shared escape count kept in Constants.
				Constants.CivilianEscape++;
				reachDestination = true;
			}
			
		}
	}

	void GetNewPath(){
		// A finished or launched footballer keeps its route; the swap only runs while it is still
		// moving.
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
		
		// Any other collision is ignored.
		if (collision.gameObject.tag == "Player")
		{

			col = collision;
			
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () ==  GameManager.GameState.GAMEPLAY ){
				
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("Attack");
				// The HUD text is delayed 1.8 seconds, after kill has already launched the body at
				// 0.3 seconds.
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

			
			Invoke("kill" , 0.3f);
			


		}



	}

	private  void SetBonesBroken(){
		
		HudMenuListener hudmenu = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener> ();
		int bonesBroken = Random.Range (0, 10);
		// Adds 5 to an integer roll of 0 to 9, giving 5 to 14 bones.
		bonesBroken = bonesBroken + 5;
		hudmenu.SetExtraScore (bonesBroken + " bones broken");
		
	}
	
	void kill() {
		if (!isCollided) {
			reachDestination = true;
			// Removing all constraints and disabling the Animator hand the body over to physics.
			rigidbody.constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Animator>().enabled = false;
			// A new object one unit ahead with the player's rotation serves as the aim for
			// ballisticVel, and the rigidbody's velocity is set from its result.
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
		// Each call schedules destruction; the first one, 5 seconds after the first kill, removes
		// the object.
		Destroy (gameObject, 5f);
		
	}

	/// <summary>
	/// Stops lifting and starts lowering; after 1 second setComeDown stops the descent too.
	/// </summary>
	void setShouldFly(){
		shouldFly = false;
		comedown = true;

		Invoke ("setComeDown", 1f);

	}

	void setComeDown(){
		comedown = false ;
	}
	

}
