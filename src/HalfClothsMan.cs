/*
 * Drives a fleeing civilian along waypoints from CivilianPathFinder, starting with the route for
 * Constants.currentGate. Awake loads that route, and LateUpdate pushes the body toward the current
 * waypoint until reachDestination is set. From 3 seconds on, Update asks OpenGate to open the
 * nearest gate once the civilian is within 25 units of it. On levels above 3, the player coming
 * within 50 units swaps the route for one to a random gate. A hit from a Player-tagged object
 * stores the collision, which kill then uses to launch the body with Wheels4Control.ballisticVel.
 */
using UnityEngine;
using System.Collections.Generic;

public class HalfClothsMan : MonoBehaviour
{
	/// <summary>
	/// While true, LateUpdate neither moves the body nor touches its animation flags.
	/// </summary>
	private bool reachDestination;
	/// <summary>
	/// Index into transformArray of the waypoint being steered toward.
	/// </summary>
	private int currentWaypoint;
	/// <summary>
	/// Set on the first route swap, so the swap in Update happens at most once.
	/// </summary>
	private bool changePath;
	private int nearestGate;
	private float distFromNearestGate;
	/// <summary>
	/// Set by FindMyDest 3 seconds after Start; until then Update skips the gate check.
	/// </summary>
	private bool findDestGate;
	/// <summary>
	/// Makes openMyGates be requested only the first time the civilian comes within 25 units of its
	/// nearest gate.
	/// </summary>
	private bool myGateOpen;
	/// <summary>
	/// The contact with the player, read by kill and FixedUpdate for the player's rotation,
	/// transform and components.
	/// </summary>
	private Collision col;
	/// <summary>
	/// Makes the launch in kill run once, even when several hits have each scheduled kill.
	/// </summary>
	private bool isCollided;
	private bool shouldFly;
	private bool comedown;
	private List<Transform> transformArray = new List<Transform>();
	
	// Use this for initialization
	void Start ()
	{
		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		changePath = false;
		Invoke ("FindMyDest",3);
		
	}
	
	void Awake ()
	{
		
		CivilianPathFinder pathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
		List<Transform> tempPath = pathFinder.getPath (Constants.currentGate);  
		
		for (int i = 0; i < tempPath.Count; i++) {
			transformArray.Add (tempPath [i].transform);
		}
		
		reachDestination = false;
		
	}
	
	void LateUpdate ()
	{
		if (!reachDestination) {
			// The flags are written only while IsRun is off, so they are not rewritten every
			// frame.
			if (!GetComponent<Animator>().GetBool ("IsRun")) {
				GetComponent<Animator>().SetBool ("IsRun", true);
				GetComponent<Animator>().SetBool ("IsIdle", false);
				GetComponent<Animator>().SetBool ("IsWalk", false);
				GetComponent<Animator>().SetBool ("IsShout", false);
				GetComponent<Animator>().SetBool ("IsTired", false);
				GetComponent<Animator>().SetBool ("IsDeath", false);
			}
			MoveAlongPath ();
		}
		
	}
	
	void FixedUpdate ()
	{
		// While shouldFly is set, the body copies the player's rotation, rises 0.5 units per
		// physics step and spins; while comedown is set, it sinks 0.5 units per step.
		if (shouldFly) {
			gameObject.transform.rotation = col.transform.rotation;
			transform.position = new Vector3 (transform.position.x, transform.position.y + 0.5f, transform.position.z);
			gameObject.rigidbody.AddRelativeTorque (Vector3.up);
		}
		if (comedown) {
			transform.position = new Vector3 (transform.position.x, transform.position.y - 0.5f, transform.position.z);
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (findDestGate) {
			// findNearestGate returns the gate's zero-based number, so the gate name is built
			// from index+1: index 0 gives "Gate01", index 8 gives "Gate09".
			nearestGate = findNearestGate ();
			int gateNum = nearestGate + 1;
			string gateName = "Gate0" + gateNum; 
			distFromNearestGate = Vector3.Distance (GameObject.Find (gateName).transform.position, gameObject.transform.position);
			if (distFromNearestGate < 25 && !myGateOpen) {
				myGateOpen = true;
				OpenGate openGate = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<OpenGate> ();
				openGate.openMyGates (nearestGate);
			}
			
		}

		// CalculateDistance measures to the first Player-tagged object. reachDestination is held
		// true while the list is rebuilt, so movement pauses during the swap.
		if(CalculateDistance()<50 && !changePath && UserPrefs.currentLevel>3)
		{
			changePath = true;
			Debug.LogError("EM changing path");
			reachDestination = true;
			CivilianPathFinder pathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
			// Random.Range with integers excludes the upper bound, so the gate is 0 to
			// totalNumOfGates-1.
			int gateNumForPath = Random.Range(0,Constants.totalNumOfGates);
			List<Transform> tempPath = pathFinder.getPath(gateNumForPath);  
			transformArray.Clear();  
			currentWaypoint = 0;
			for (int i = 0; i < tempPath.Count; i++) {
				transformArray.Add (tempPath [i].transform);
			}
			
			reachDestination = false;
			// GetNewPath picks another random route 1.5 s later unless reachDestination is true by
			// then, as it is after arrival or kill.
			Invoke("GetNewPath",1.5f);

		}

	}

	/// <summary>
	/// Replaces the route with one to a random gate. reachDestination is held true while the list
	/// is empty so MoveAlongPath cannot index into it.
	/// </summary>
	void GetNewPath()
	{
		if (reachDestination) return;
		Debug.LogError("New Path is Assigned ");
		reachDestination = true;
		CivilianPathFinder pathFinder = GameObject.FindGameObjectWithTag ("Path").GetComponent<CivilianPathFinder> ();
		int gateNumForPath = Random.Range(0,Constants.totalNumOfGates);
		List<Transform> tempPath = pathFinder.getPath(gateNumForPath);  
		transformArray.Clear();   
		currentWaypoint = 0;
		for (int i = 0; i < tempPath.Count; i++) {
			transformArray.Add (tempPath [i].transform);
		}
		
		reachDestination = false;
	}

	float CalculateDistance()
	{
		return Vector3.Distance(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position,gameObject.transform.position);
	}

	int findNearestGate ()
	{
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag ("Gates");
		
		// Needs at least one Gates-tagged object. It keeps the closest one, and on equal distances
		// the first one found wins.
		float minDist = Vector3.Distance (gos [0].transform.position, gameObject.transform.position);
		float curDist;
		int finalGateNum = 0;
		for (int i = 1; i < gos.Length; i++) {
			curDist = Vector3.Distance (gos [i].transform.position, gameObject.transform.position);
			if (curDist < minDist) {
				minDist = curDist;
				finalGateNum = i;
			}
		}
		
		// The characters after the fourth give the gate's number, so "Gate03" parses to 3 and the
		// method returns 2.
		return int.Parse(gos [finalGateNum].name.Substring(4)) - 1;
	}
	
	void FindMyDest ()
	{
		findDestGate = true;
	}
	
	private void MoveAlongPath ()
	{
		// Force is added every LateUpdate along the local forward, and LookAt keeps that forward
		// turned toward the current waypoint.
		rigidbody.AddRelativeForce (Vector3.forward * Constants.civilianSpeed); 
		transform.LookAt (transformArray [currentWaypoint].transform);
		
		//check if waypoint has been reached
		
		float distFromWaypoint = Vector3.Distance (transformArray [currentWaypoint].transform.position, gameObject.transform.position);
		// Within 10 units the next waypoint becomes the target. Passing the last one idles the
		// civilian, schedules its removal in 1.5 s, marks it arrived and adds one to
		// Constants.CivilianEscape.
		if (distFromWaypoint < 10) {
			currentWaypoint++;
			if (currentWaypoint == transformArray.Count) {
				
				// The IsIdle check keeps the flags and the delayed Destroy from being repeated
				// while IsIdle stays set.
				if (!GetComponent<Animator>().GetBool ("IsIdle")) {
					GetComponent<Animator>().SetBool ("IsIdle", true);
					GetComponent<Animator>().SetBool ("IsRun", false);
					GetComponent<Animator>().SetBool ("IsWalk", false);
					GetComponent<Animator>().SetBool ("IsShout", false);
					GetComponent<Animator>().SetBool ("IsTired", false);
					GetComponent<Animator>().SetBool ("IsDeath", false);
					Destroy (gameObject, 1.5f);
				}		
				reachDestination = true;
				Constants.CivilianEscape++;
			}
		}
	}
	
	
	private void OnCollisionEnter (Collision collision)
	{
		
		if (collision.gameObject.tag == "Player") {  
			
			col = collision;
			// Attack, the bones message and removing the CivilianArrow child happen only during
			// GAMEPLAY. The death animation and kill happen in any state.
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) {
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("Attack");
				Invoke("SetBonesBroken",1.8f);
				Transform arrowTransform = gameObject.transform.FindChild("CivilianArrow");
				if(arrowTransform!=null)
					Destroy(arrowTransform.gameObject);
				Debug.LogError("Arrow delete Now");
					
			}
			
			if (!GetComponent<Animator>().GetBool ("IsDeath")) {  
				GetComponent<Animator>().SetBool ("IsDeath", true);
				GetComponent<Animator>().SetBool ("IsRun", false);
				GetComponent<Animator>().SetBool ("IsWalk", false);  
				GetComponent<Animator>().SetBool ("IsShout", false);
				GetComponent<Animator>().SetBool ("IsTired", false);
				GetComponent<Animator>().SetBool ("IsIdle", false);
			}
			
			Invoke ("kill",0.3f);
		}
		
	}
	
	void SetBonesBroken()
	{
		HudMenuListener hudMenuListener = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
		// A roll of 0 to 9 plus 5 gives 5 to 14; for example, a roll of 3 shows "8 bones broken".
		int extraBonesBroken = Random.Range(0,10);
		extraBonesBroken+=5;
		hudMenuListener.SetExtraScore(extraBonesBroken+" bones broken");
	}
	
	void kill ()
	{
		if (!isCollided) {
			reachDestination = true;
			// Freeing the constraints and disabling the Animator hand the body fully over to
			// physics.
			rigidbody.constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Animator>().enabled = false;
			// A temporary object one unit ahead, turned like the player, serves as the aim for
			// ballisticVel at 80. The velocity it returns is then topped up by an impulse of 200
			// along the player's forward.
			GameObject aim = (GameObject)Instantiate (new GameObject (), transform.TransformPoint (Vector3.forward), col.transform.rotation);
			transform.rotation = col.transform.rotation;
			aim.transform.rotation = transform.rotation;
			rigidbody.velocity = col.gameObject.GetComponent<Wheels4Control> ().ballisticVel (aim.transform, 80);
			Destroy (aim);
			transform.rotation = col.transform.rotation;
			rigidbody.AddForce (col.transform.forward * 200, ForceMode.Impulse);
			
			isCollided = true;
		}
		// Each call schedules removal 10 s later, whether or not the launch ran in this call.
		Destroy (gameObject, 10f);
		
		
	}
	
	/// <summary>
	/// Ends the rise and lowers the body for 1 s, until setComeDown clears comedown.
	/// </summary>
	void setShouldFly ()
	{
		shouldFly = false;
		comedown = true;
		Invoke ("setComeDown", 1f);
	}
	
	void setComeDown ()
	{
		comedown = false;
	}
	
}
