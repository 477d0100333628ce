/*
 * Moves one civilian along a waypoint path, can switch it to a random path when the player is
 * near, opens the gate it approaches, and throws the body when the player hits it. Awake loads the
 * first path. LateUpdate then drives MoveAlongPath until reachDestination turns true. Update
 * handles the gate check and the one-time path switch. A player collision sets the death animation
 * and schedules kill, which launches the body using the player's Wheels4Control. Several steps run
 * later by name through Invoke, so their timing depends on the delays given.
 */
using UnityEngine;
using System.Collections.Generic;

//This script is for moving civilians.
public class CivilianMovementBrown : MonoBehaviour
{
	
	/// <summary>
	/// While false, LateUpdate drives the civilian along transformArray. It becomes true at the
	/// last waypoint or in kill, which stops path movement and makes a pending GetNewPath return
	/// early.
	/// </summary>
	private bool reachDestination;
	/// <summary>
	/// Index into transformArray of the waypoint being approached; it is reset to 0 whenever the
	/// path is replaced.
	/// </summary>
	private int currentWaypoint;
	private List<Transform> transformArray = new List<Transform>();
	/// <summary>
	/// Limits the player-proximity path switch in Update to a single run.
	/// </summary>
	private bool changePath = false;
	
	private int nearestGate;
	private float distFromNearestGate;
	/// <summary>
	/// Set by FindMyDest three seconds after Start; until then Update skips the gate search.
	/// </summary>
	private bool findDestGate = false;
	/// <summary>
	/// Keeps openMyGates to a single call even though the nearest-gate check repeats every frame.
	/// </summary>
	private bool myGateOpen = false;
	/// <summary>
	/// The collision with the player, kept so kill and FixedUpdate can copy the player's rotation
	/// and reach its Wheels4Control.
	/// </summary>
	private Collision col;
	/// <summary>
	/// Keeps the launch in kill to one run even when several player collisions each schedule kill.
	/// </summary>
	private bool isCollided = false;
	private bool shouldFly = false;
	private bool comedown = false;
	
	// Use this for initialization
	void Start ()
	{
		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		changePath = false;
		Invoke ("FindMyDest", 3f);
	}
	/// <summary>
	/// Awake runs before Start, so the first path is in place before LateUpdate reads
	/// transformArray. The path is chosen by Constants.currentGate as it stands at spawn.
	/// </summary>
	void Awake(){
		CivilianPathFinder pathScript=GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();	
		List<Transform> list=pathScript.getPath(Constants.currentGate);
		
		for(int i=0; i<list.Count; i++)
		{
			transformArray.Add(list[i].transform);							
		}
		
		reachDestination=false;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if(reachDestination==false)
		{
			// Setting the run flags only when IsRun is off avoids rewriting all six Animator
			// parameters every frame.
			if(!GetComponent<Animator>().GetBool("IsRun"))
			{
				GetComponent<Animator>().SetBool("IsRun", true);
				GetComponent<Animator>().SetBool("IsIdle", false );
				GetComponent<Animator>().SetBool("IsWalk", false );
				GetComponent<Animator>().SetBool("IsShout", false);
				GetComponent<Animator>().SetBool("IsTired", false);
				GetComponent<Animator>().SetBool("IsDeath", false);
			}
			MoveAlongPath();
		}
	}
	
	void FixedUpdate(){
		if (shouldFly){
			// Each physics step while flying lifts the civilian 0.5 units, matches the player's
			// rotation and adds spin, so col must already be set.
			gameObject.transform.rotation=col.transform.rotation;
			transform.position = new Vector3(transform.position.x, transform.position.y +0.5f, transform.position.z);
			gameObject.rigidbody.AddRelativeTorque(Vector3.up);
		}
		// Lowers the civilian 0.5 units per physics step for the one second that setShouldFly
		// leaves comedown on.
		if(comedown){
			transform.position = new Vector3(transform.position.x, transform.position.y -0.5f, transform.position.z);
		}
	}
	
	private void Update()
	{
		if(findDestGate)
		{
			nearestGate = findNearestGate();
			// The search returns the gate's zero-based number, but gate names are
			// one-based. For example, index 2 looks up "Gate03".
			int gateNumber = nearestGate + 1;
			string gateName = "Gate0" + gateNumber;
			distFromNearestGate = Vector3.Distance(GameObject.Find(gateName).transform.position, gameObject.transform.position);
			// The gate opens only within 25 units, and myGateOpen limits it to one call.
			if(distFromNearestGate < 25f)
			{
				if(!myGateOpen)
				{
					myGateOpen = true;
					OpenGate myGate = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
					myGate.openMyGates(nearestGate);
				}
			}
		}
		
		// Above level 3, the first time the player comes within 50 units, the civilian drops its
		// current path for a random gate path.
		if(CalculateDistance() < 50f)
		{
			if(changePath == false && UserPrefs.currentLevel > 3){
				changePath = true;
				Debug.LogError("EM changing path");
				reachDestination = true;	
				CivilianPathFinder pathScript=GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();				
				// Integer Random.Range excludes the upper bound, so with 4 gates pathNum is 0 to
				// 3.
				int pathNum=UnityEngine.Random.Range(0,Constants.totalNumOfGates);
				List<Transform> list=pathScript.getPath(pathNum);
				transformArray.Clear();
				currentWaypoint = 0;
				for(int i=0; i<list.Count; i++)
				{
					transformArray.Add(list[i].transform);							
				}
				
				reachDestination=false;
				// A second random path follows 1.5 s later unless the civilian has reached its end
				// or been killed by then.
				Invoke("GetNewPath", 1.5f);
			}
		}
	}
	
	void GetNewPath(){
		if(reachDestination) return;
		Debug.LogError("New Path is Assigned ");
		reachDestination = true;
		
		CivilianPathFinder pathScript=GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();				
		int pathNum=UnityEngine.Random.Range(0,Constants.totalNumOfGates);
		List<Transform> list=pathScript.getPath(pathNum);
		transformArray.Clear();
		currentWaypoint = 0;
		for(int i=0; i<list.Count; i++)
		{
			transformArray.Add(list[i].transform);							
		}
		
		reachDestination=false;
		
		
	}
	
	private float CalculateDistance()
	{
		return Vector3.Distance(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position, gameObject.transform.position);
	}
	
	/// <summary>
	/// Scans for the closest object tagged Gates and parses the part of its name after the fourth
	/// character. For example, "Gate03" gives 3 - 1 = 2. It needs at least one such object and a
	/// name whose tail parses as an integer, or it throws.
	/// </summary>
	private int findNearestGate()
	{
		GameObject[] objectGates = GameObject.FindGameObjectsWithTag("Gates");
		float currentDist = Vector3.Distance(objectGates[0].transform.position, gameObject.transform.position);
		float tempDist;
		int index = 0;
		for(int i = 1; i < objectGates.Length; i++)
		{
			tempDist = Vector3.Distance(objectGates[i].transform.position, gameObject.transform.position);
			// Strict less-than keeps the earlier gate on a tie.
			if(tempDist < currentDist)
			{
				currentDist = tempDist;
				index = i;
			}
		}
		return int.Parse(objectGates[index].name.Substring(4)) - 1;
	}
	
	private void FindMyDest()
	{
		findDestGate = true;
	}
	
	//moves the civilian from waypoint to waypoint along its path.
	private void MoveAlongPath()
	{  
		
		// The force uses the facing set by the previous frame's LookAt, because this line runs
		// before the turn below.
		rigidbody.AddRelativeForce(Vector3.forward * Constants.civilianSpeed); // move the civilian forward
		this.transform.LookAt(transformArray[currentWaypoint].transform); // turn towards where it is going
		
		float distToWayPoint = Vector3.Distance(transformArray[currentWaypoint].transform.position, gameObject.transform.position);
		
		// A waypoint counts as reached within 10 units. The index then moves on, and reaching
		// Count means the path is done.
		if(distToWayPoint < 10f){
			
			currentWaypoint++;
			if(currentWaypoint==transformArray.Count)
			{
				if(!GetComponent<Animator>().GetBool("IsIdle"))
				{
					GetComponent<Animator>().SetBool("IsIdle",true);
					GetComponent<Animator>().SetBool("IsRun", false );
					GetComponent<Animator>().SetBool("IsWalk", false );
					GetComponent<Animator>().SetBool("IsShout", false);
					GetComponent<Animator>().SetBool("IsTired", false);			
					GetComponent<Animator>().SetBool("IsDeath", false);
					Destroy(gameObject, 1.5f);
				}
				Constants.CivilianEscape++;
				// Setting this in the same step stops LateUpdate from calling back in, so
				// transformArray is never read at index Count.
				reachDestination=true;
				
			}
		}	
	}
	
	//kills the civilian once the player collides with it.
	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.tag == "Player") 
		{
			col = collision;
			// Only during GAMEPLAY do the Attack message, the bone score and the arrow removal
			// happen. The death pose and the launch happen in any state.
			if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
			{
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
				Invoke ("SetBonesBroken", 1.8f);
				Transform childTransform = gameObject.transform.FindChild ("CivilianArrow");
				if (childTransform != null) {
					Destroy (childTransform.gameObject);
				}
			}

			if (!GetComponent<Animator> ().GetBool ("IsDeath")) {
				GetComponent<Animator> ().SetBool ("IsDeath", true);
				GetComponent<Animator> ().SetBool ("IsRun", false);
				GetComponent<Animator> ().SetBool ("IsWalk", false);
				GetComponent<Animator> ().SetBool ("IsShout", false);
				GetComponent<Animator> ().SetBool ("IsTired", false);
				GetComponent<Animator> ().SetBool ("IsIdle", false);
				
			}
			// Every player collision schedules kill; isCollided inside kill keeps the launch to
			// the first call.
			Invoke("kill", 0.3f);
		}
	}

	private void SetBonesBroken() {
		HudMenuListener hudMenus = GameObject.FindGameObjectWithTag ("Thumb").GetComponent <HudMenuListener>();
		// Integer range 0 to 9 plus 5 shows between 5 and 14 bones.
		int boneCount = UnityEngine.Random.Range (0, 10);
		boneCount += 5;
		hudMenus.SetExtraScore (boneCount + " bones broken");
	}
	
	void kill()
	{ 
		// Runs on the first call only: it frees the rigidbody, turns off animation and throws the
		// civilian along the player's heading.
		if (!isCollided) {
			reachDestination = true;
			rigidbody.constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Animator> ().enabled = false;
			// A temporary object one unit ahead, turned like the player, serves as the aim for the
			// ballistic velocity and is destroyed right after.
			GameObject aim = (GameObject)Instantiate (new GameObject (), transform.TransformPoint (Vector3.forward), col.transform.rotation);
			transform.rotation = col.transform.rotation;
			aim.transform.rotation = transform.rotation;
			// The velocity comes from the player's Wheels4Control for the aim and the value 80;
			// torque and a 60-unit impulse are then added on top.
			rigidbody.velocity = col.gameObject.GetComponent<Wheels4Control> ().ballisticVel (aim.transform, 80);
			Destroy (aim);

			transform.rotation = col.transform.rotation;
			rigidbody.AddTorque (transform.up);
			rigidbody.AddForce (transform.forward * 60, ForceMode.Impulse);
			isCollided = true;
		}
		Destroy (gameObject, 10f);// Delete the civilian gameobject after 10 seconds
	}
	
	/// <summary>
	/// Ends the rise in FixedUpdate and starts a one-second descent, which setComeDown turns off.
	/// </summary>
	void setShouldFly(){
		shouldFly = false;
		comedown = true;
		Invoke ("setComeDown", 1.0f);
	}
	
	void setComeDown(){
		comedown = false;
	}
	
}
