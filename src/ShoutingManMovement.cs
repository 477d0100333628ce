/*
 * Moves a civilian along a waypoint path with rigidbody forces and opens the gate nearest to him.
 * Awake copies the path for Constants.currentGate, and LateUpdate follows it until the last
 * waypoint, then sets the Idle animation and destroys the object. Three seconds after Start,
 * Update begins tracking the nearest "Gates" object and, once within 25 units, asks the main
 * camera's OpenGate to open it. Touching the player starts the death animation, and kill then
 * launches the body, which FixedUpdate lifts for one second and lowers for one more.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShoutingManMovement : MonoBehaviour {
	//The script is attached to the Shouting man object
	private bool reachDestination;
	private int currentWaypoint, nearestGate;
	private float distFromNearestGate;
	private bool findDestGate;
	private bool myGateOpen;
	private Collision col;
	private bool isCollided;
	private bool shouldFly;
	private bool comedown;
	/// <summary>
	/// Filled once in Awake; currentWaypoint indexes it and starts at 0.
	/// </summary>
	private List <Transform> transformArray = new List <Transform> ();
	// Use this for initialization
	void Start () 
	{
		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		// findDestGate stays false until FindMyDest runs, so the gate search waits three seconds.
		Invoke("FindMyDest",3.0f);
		
	}
	//Initialize the waypoints
	void Awake () {
		CivilianPathFinder pathFinder = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
		List<Transform> path = pathFinder.getPath (Constants.currentGate);

		for (int i=0; i<path.Count; i++) {
			transformArray.Add (path[i].transform);
				}

		reachDestination = false;
	}
	// Update is called once per frame
	void LateUpdate () 
	{

		if (!reachDestination) {
			// The animator flags are written only when IsRun is not already set, so they are not
			// re-set on every frame.
			if(!this.GetComponent<Animator>().GetBool("IsRun"))
			{
				this.GetComponent<Animator>().SetBool("IsRun",true);
				this.GetComponent<Animator>().SetBool("IsIdle",false);
				this.GetComponent<Animator>().SetBool("IsWalk",false);
				this.GetComponent<Animator>().SetBool("IsShout",false);
				this.GetComponent<Animator>().SetBool("IsTired",false);
				this.GetComponent<Animator>().SetBool("IsDeath",false);
			}
			MoveAlongPath();
		}
	}

	void FixedUpdate()
	{
		if(shouldFly)
		{
			this.gameObject.transform.rotation = col.transform.rotation;
			transform.position = new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z);
			this.gameObject.rigidbody.AddRelativeTorque(Vector3.up);
		}
		if(comedown)
		{
			transform.position = new Vector3(transform.position.x,transform.position.y-0.5f,transform.position.z);
		}
	}
	void Update ()
	{
		if (findDestGate) 
		{
			nearestGate = findNearestGate ();
			int nearestGateNumber = nearestGate +1;
			// The name comes from the gate's zero-based number, e.g. index 2 gives Gate03.
			string nearestGateObj = "Gate0" + nearestGateNumber;
			distFromNearestGate = Vector3.Distance (GameObject.Find(nearestGateObj).transform.position, this.gameObject.transform.position);
			// myGateOpen latches, so openMyGates is called at most once per man even though the
			// distance is recomputed every frame.
			if(distFromNearestGate < 25 && myGateOpen == false)
			{
				myGateOpen = true;
				OpenGate openGates = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<OpenGate> ();
				openGates.openMyGates (nearestGate);
			}
		}
	}
	int findNearestGate()
	{
		GameObject[] gates = GameObject.FindGameObjectsWithTag("Gates");
		// gates[0] seeds the minimum and the loop starts at 1; the strict comparison keeps the
		// earlier gate on ties.
		float distanceFromShouterToGate = Vector3.Distance(gates[0].transform.position, this.gameObject.transform.position);
		float _distanceFromShouterToGate;
		int nearestGateNumber=0;
		for(int i=1; i< gates.Length; i++)
		{
			_distanceFromShouterToGate = Vector3.Distance(gates[i].transform.position, this.gameObject.transform.position);
			if(_distanceFromShouterToGate < distanceFromShouterToGate)
			{
				distanceFromShouterToGate = _distanceFromShouterToGate;
				nearestGateNumber = i;
			}
		}
		// The index comes from the gate's name, not its array position: the text after the fourth
		// character is parsed and one is subtracted, so "Gate05" gives 4.
		return int.Parse(gates[nearestGateNumber].name.Substring(4)) - 1;
	}
	void FindMyDest()
	{
		findDestGate = true;
	}
	// moves the man along the waypoints
	void MoveAlongPath() 
	{
		Transform waypoint = transformArray[currentWaypoint];
		// dir is the waypoint in local space at the man's own height; dir.x / dir.magnitude lies
		// between -1 and 1, so the turning torque grows as the waypoint moves off to the side.
		Vector3 dir = transform.InverseTransformPoint(new Vector3(waypoint.position.x,transform.position.y,waypoint.position.z));
		rigidbody.AddRelativeForce(Vector3.forward * 900);
		rigidbody.AddTorque(0, (dir.x / dir.magnitude) * 15, 0, ForceMode.VelocityChange);		
		
		transform.LookAt(transformArray[currentWaypoint].transform);

		float distToNextNode =  Vector3.Distance(transformArray[currentWaypoint].transform.position,this.gameObject.transform.position);
		// Within 10 units the next waypoint is taken; after the last one, reachDestination stops
		// LateUpdate from calling this again and indexing past the list.
		if(distToNextNode < 10.0f)
		{
			currentWaypoint++;
			if (currentWaypoint == transformArray.Count) 
			{
				if(!this.GetComponent<Animator>().GetBool("IsIdle"))
				{
					this.GetComponent<Animator>().SetBool("IsIdle",true);
					this.GetComponent<Animator>().SetBool("IsRun",false);
					this.GetComponent<Animator>().SetBool("IsWalk",false);
					this.GetComponent<Animator>().SetBool("IsShout",false);
					this.GetComponent<Animator>().SetBool("IsTired",false);
					this.GetComponent<Animator>().SetBool("IsDeath",false);
					Destroy(this.gameObject,1.5f);
				}
				reachDestination = true;
			}
		}
	}
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			// Kept so kill and FixedUpdate can copy the player's rotation and forward direction.
			col = collision;
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
			{
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
			}
				if(!this.GetComponent<Animator>().GetBool("IsDeath"))
				{
					this.GetComponent<Animator>().SetBool("IsDeath",true);
					this.GetComponent<Animator>().SetBool("IsRun",false);
					this.GetComponent<Animator>().SetBool("IsWalk",false);
					this.GetComponent<Animator>().SetBool("IsShout",false);
					this.GetComponent<Animator>().SetBool("IsTired",false);
					this.GetComponent<Animator>().SetBool("IsIdle",false);
				}
				// Each player collision schedules another kill, and each one spawns BloodCrush and
				// resets the 10-second Destroy, but only the first launches the body.
				Invoke("kill",0.3f);
		}
	}
	void kill()
	{
		Instantiate(Resources.Load("BloodCrush"),this.gameObject.transform.position,this.gameObject.transform.rotation);
		if(!isCollided)
		{
			shouldFly = true;
			reachDestination = true;
			// Freeing the constraints and disabling the Animator leaves the launch to physics;
			// reachDestination also stops path movement.
			rigidbody.constraints = RigidbodyConstraints.None;
			this.gameObject.GetComponent<Animator>().enabled = false;
			
			this.gameObject.transform.rotation = col.transform.rotation;
			rigidbody.AddForce(col.transform.forward * 200f,ForceMode.Impulse);
			Invoke("setShouldFly",1.0f);
			isCollided = true;
		}
		Destroy(this.gameObject,10);
	}
	void setShouldFly()
	{
		// FixedUpdate raises the body 0.5 units per physics step while shouldFly is set, then
		// lowers it the same way until setComeDown runs a second later.
		shouldFly = false;
		comedown = true;
		Invoke("setComeDown",1.0f);
	}
	void setComeDown()
	{
		comedown = false;
	}
}
