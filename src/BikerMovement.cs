using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A movement script for bikers
/// </summary>
public class BikerMovement : MonoBehaviour {

	public float force; // force with which to push the biker
	List<Transform> transformArray= new List<Transform> (); // list of waypoints
	bool reachDestination; // shows that it has reached the last waypoint
	int currentWaypoint; // index of the waypoint currently headed for
	bool changePath; // whether to change the patn or not
	int nearestGate; // keeps track of nearest gate
	float distFromNearestGate; // calculates the distance from the nearest gate
	bool findDestGate; // find my destination where my current gate is activ 
	bool myGateOpen; // whether my current gate is open or not


	Collision col; // collision if player collides with the biker
	bool isCollided;
	bool shouldFly; //flying mode
	bool comedown; // to come down to the ground after flying
	// Use this for initialization
	void Start () {
		// Overrides any value set on the component in the Inspector.
		force = Constants.bikerSpeed; // to ensure that level will be completed
		nearestGate = 0;
		myGateOpen=false;
		isCollided=false;
		shouldFly=false;
		comedown = false;
		changePath =  false;

		// Gate checks in Update begin only after this 3-second delay sets findDestGate.
		Invoke("FindMyDest",3.0f); // find the nearest destination
	}
	/// <summary>
	/// Awake runs before Start, so the waypoint list is filled before LateUpdate first reads it in
	/// MoveAlongPath.
	/// </summary>
	void Awake(){
	
		CivilianPathFinder pathFinderScript= GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();

		List<Transform> arrayList=pathFinderScript.getPath (Constants.currentGate); // get the path from the gate in which you are
		for (int i = 0; i < arrayList.Count; i++) {

			transformArray.Add (arrayList[i].transform);
		}
		reachDestination = false; // hasn't reached the last destination 

	}
	// Update is called once per frame
	void LateUpdate () {
		if (!reachDestination) {
			// Flags are written only when IsRide is off, so the animator is not re-set every
			// frame.
			if(!GetComponent<Animator>().GetBool("IsRide")){
				GetComponent<Animator>().SetBool("IsRide",true);
				GetComponent<Animator>().SetBool("IsIdle",false);
				GetComponent<Animator>().SetBool("IsComplete",false);
				GetComponent<Animator>().SetBool("IsDeath",false);
			}
			MoveAlongPath();
		}
	}

	// flying and coming down
	void FixedUpdate(){
		if (shouldFly) {
			this.gameObject.transform.rotation=col.transform.rotation;
			transform.position = new Vector3(transform.position.x, transform.position.y+0.5f,transform.position.z);
			gameObject.rigidbody.AddRelativeTorque (Vector3.up);

		}
		if (comedown) {
			transform.position = new Vector3(transform.position.x, transform.position.y-0.5f,transform.position.z);
		}
	}

	void Update(){

		if (findDestGate) { // when we have received which gate is to be open
			nearestGate = findNearestGate (); // gives the index
			// Gate names are 1-based, so index 2 looks up "Gate03".
			int gateNo = nearestGate + 1;
			string gateName = "Gate0" + gateNo; // gets the name
			distFromNearestGate = Vector3.Distance (GameObject.Find (gateName).transform.position, this.gameObject.transform.position); // get the distance
			// myGateOpen is never cleared here, so each biker opens a gate at most once.
			if (distFromNearestGate < 25 && !myGateOpen) { // open the gate then and there
				myGateOpen = true;
				OpenGate gateScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
				gateScript.openMyGates(nearestGate);
			}
		}

		// changePath also stays true, so a biker switches route at most once, and only when the
		// level is above 3.
		if (CalculateDistance () < 50 && !changePath && UserPrefs.currentLevel>3) { // change the path only when it is close to the player
			changePath=true;
			Debug.LogError("EM changing path");
			reachDestination = true;
			CivilianPathFinder pathFinderScript= GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
			// Integer Random.Range excludes the upper bound, so gateNo is 0 to 8.
			int gateNo=Random.Range(0,Constants.totalNumOfGates);
			
			List<Transform> arrayList=pathFinderScript.getPath(gateNo); // get the Transform
			transformArray.Clear();  // clear the earlier waypoints to get the new ones
			currentWaypoint = 0;
			for(int i=0;i<arrayList.Count;i++){
				
				transformArray.Add(arrayList[i].transform); // add it into the biker's array
			}
			reachDestination = false; // start
			// A second random route replaces this one 1.5 seconds later.
			Invoke("GetNewPath",1.5f); // get the new path for the biker
		}
	}

	// getting the new path

	void GetNewPath(){
		if (reachDestination) return;
		Debug.LogError("New Path is Assigned ");
		reachDestination = true;
		CivilianPathFinder pathFinderScript= GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
		int gateNo=Random.Range(0,Constants.totalNumOfGates);
		
		List<Transform> arrayList=pathFinderScript.getPath(gateNo);
		transformArray.Clear();
		currentWaypoint = 0;
		for(int i=0;i<arrayList.Count;i++){
			
			transformArray.Add(arrayList[i].transform);
		}
		reachDestination = false;
	}

	// calculates the distance between player and the biker

	float CalculateDistance(){

		// Needs an object tagged Player; searched on every Update.
		return Vector3.Distance(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position, this.gameObject.transform.position);

	}
	//find nearest distance

	int findNearestGate(){
		
		GameObject[] gates = GameObject.FindGameObjectsWithTag("Gates"); // get all gates
		int index=0;

		// Expects at least one object tagged Gates; on equal distances the lower index wins.
		float nearestDistance=Vector3.Distance (gates [0].transform.position, this.gameObject.transform.position);
		float myDistance;
		for (int i = 1; i < gates.Length; i++) {
			myDistance=Vector3.Distance (gates [i].transform.position, this.gameObject.transform.position);
			if(myDistance<nearestDistance){
				nearestDistance=myDistance;
				index=i;
			}
		}
		return int.Parse(gates[index].name.Substring(4)) - 1; // get the index
	}

	void FindMyDest(){
		findDestGate = true;
	}

	// move the biker along its waypoints
	void MoveAlongPath(){
		rigidbody.AddRelativeForce (Vector3.forward * force);
		transform.LookAt (transformArray [currentWaypoint].transform);

		float distance = Vector3.Distance(transformArray[currentWaypoint].transform.position,this.gameObject.transform.position);
		// Within 10 units the waypoint counts as reached.
		if(distance<10.0f){
			currentWaypoint++; // change the waypoint

			// Setting reachDestination stops LateUpdate from calling MoveAlongPath, so the index is
			// not read past the end and CivilianEscape rises once per route.
			if(currentWaypoint == transformArray.Count){ // reached the last destination
				if(!GetComponent<Animator>().GetBool("IsComplete")){
					GetComponent<Animator>().SetBool("IsComplete",true);
					GetComponent<Animator>().SetBool("IsRide",false);
					GetComponent<Animator>().SetBool("IsIdle",false);
					GetComponent<Animator>().SetBool("IsDeath",false);
					// Leaves 1.5 seconds for the completion animation before the object is
					// removed.
					Destroy(this.gameObject,1.5f);
				}
				Constants.CivilianEscape++;
				reachDestination=true;
			}
			
		}
	}

	//is collided with player

	void OnCollisionEnter(Collision collision){
		
		if(collision.gameObject.tag == "Player"){
			
			col = collision;
			reachDestination = true;
			// Attack, cleanup and the bones score run only in GAMEPLAY; the death flags, blast and
			// kill below run in any state.
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
				Invoke("SetBonesBroken",1.8f);
				Transform arrowObject = this.gameObject.transform.FindChild("CivilianArrow");
				if(arrowObject != null)
					Destroy(arrowObject.gameObject);

			}
			if(!GetComponent<Animator>().GetBool("IsDeath")){
				GetComponent<Animator>().SetBool("IsDeath",true);
				GetComponent<Animator>().SetBool("IsIdle",false);
				GetComponent<Animator>().SetBool("IsRide",false);
				GetComponent<Animator>().SetBool("IsComplete",false);	
			}
			CarBlast script = this.gameObject.GetComponent<CarBlast>();
			Debug.LogError("collision = "+collision.gameObject.name);
			Debug.LogError("collider = "+collision.collider.gameObject.name);
			// Expects a CarBlast component on this object.
			script.blastCar();
			Invoke("kill",0.3f);
			
		}
		
	}
	
	void SetBonesBroken(){
		
		HudMenuListener script = GameObject.FindGameObjectWithTag("Thumb").GetComponent
			<HudMenuListener>();
		// Range(0,10) gives 0 to 9, so the message shows 5 to 14 bones.
		int bone = Random.Range(0,10);
		bone = bone + 5;
		script.SetExtraScore(bone+" bones broken");
	}

	void kill(){
		// Stopping the animator freezes the pose; the object is removed 5 seconds later.
		gameObject.GetComponent<Animator>().enabled=false;
		Destroy(gameObject,5.0f);
	}

}
