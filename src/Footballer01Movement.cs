/*
 * Moves one spawned footballer along the waypoint path of the gate in Constants.currentGate. It
 * works like the civilian movement but steers with torque as well as LookAt and pushes with a
 * fixed force. Three seconds after Start, Update tracks the nearest gate and opens it once within
 * 25 units. Reaching the last waypoint counts an escape and destroys the object after 1.5 seconds.
 * Player contact plays the death animation, and 0.3 seconds later kill knocks the body away,
 * raises it for one second, lowers it for one second and destroys it after ten.
 */
using UnityEngine;
using System.Collections.Generic;

public class Footballer01Movement : MonoBehaviour {

	/// <summary>
	/// Once true, LateUpdate stops moving the footballer along the path.
	/// </summary>
	private bool reachDestination;
	private int currentWaypoint;
	
	private int nearestGate;
	private float distFromNearestGate;
	private bool findDestGate;
	private bool myGateOpen;

	/// <summary>
	/// Player collision kept for kill, which turns and pushes the body along it.
	/// </summary>
	private Collision col;
	/// <summary>
	/// Guards kill so repeated player contacts launch the body only once.
	/// </summary>
	private bool isCollided;
	/// <summary>
	/// shouldFly and comedown drive the scripted rise and fall in FixedUpdate after kill.
	/// </summary>
	private bool shouldFly;
	private bool comedown;

	/// <summary>
	/// Own copy of the waypoints, since getPath's list is cleared a second after the call.
	/// </summary>
	private List<Transform> transformArray = new List<Transform>();

	// Use this for initialization
	void Start () {

		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;

		Invoke("FindMyDest",3f);
	}
	
	void Awake()
	{
		// Awake runs inside Instantiate, so Constants.currentGate is still the gate the spawner
		// just chose.
		CivilianPathFinder civilianPathFinder = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
		
		List<Transform> tempArray = civilianPathFinder.getPath(Constants.currentGate);
		
		for (int i = 0; i < tempArray.Count; i++)
		{
			transformArray.Add (tempArray[i].transform);
		}
		reachDestination = false;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		if (!reachDestination)
		{

			if(!GetComponent<Animator>().GetBool("IsRun"))
			{
				GetComponent<Animator>().SetBool("IsRun",true);
				GetComponent<Animator>().SetBool("IsIdle",false);
				GetComponent<Animator>().SetBool("IsWalk",false);
				GetComponent<Animator>().SetBool("IsShout",false);
				GetComponent<Animator>().SetBool("IsTired",false);
				GetComponent<Animator>().SetBool("IsDeath",false);
			}
			MoveAlongPath();
		}
	}
	
	void FixedUpdate()
	{
		// While flying, each physics step adds 0.5 to the height and copies the player's rotation;
		// while coming down, each step subtracts 0.5.
		if (shouldFly)
		{
			gameObject.transform.rotation = col.transform.rotation;
			transform.position = new Vector3 (transform.position.x, transform.position.y + 0.5f, transform.position.z);
			gameObject.rigidbody.AddRelativeTorque(Vector3.up);
		}
		
		if (comedown)
		{
			transform.position = new Vector3 (transform.position.x, transform.position.y - 0.5f, transform.position.z);
		}
	}

	void Update()
	{

			if (findDestGate)
			{
				nearestGate = findNearestGate();
				int gateNumber = nearestGate + 1;
				string gateName = "Gate0" + gateNumber.ToString();
				
				distFromNearestGate = Vector3.Distance (GameObject.Find(gateName).transform.position,
				                                        gameObject.transform.position);
				
				// Opens the nearest gate once, on first coming within 25 units.
				if (distFromNearestGate < 25 && !myGateOpen)
				{ 
					myGateOpen = true;
					OpenGate openGate = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
					openGate.openMyGates(nearestGate);
				}
			}
	}

	#region Gate Movement
	
	int findNearestGate()
	{
		GameObject[] gates = GameObject.FindGameObjectsWithTag("Gates");
		float shortestDist = Vector3.Distance(gates[0].transform.position, gameObject.transform.position);
		float curDist;
		int nearestGate = 0;
		
		for( int i = 1; i < gates.Length ; i++ )
		{
			curDist = Vector3.Distance(gates[i].transform.position, gameObject.transform.position);
			if(curDist < shortestDist)
			{
				shortestDist = curDist;
				nearestGate = i;
			}
		}
		// The number is parsed from the gate name after its first four characters, minus one:
		// Gate04 gives 3.
		return int.Parse(gates[nearestGate].name.Substring(4)) - 1;
	}
	
	void FindMyDest (){
		findDestGate = true;
	}
	#endregion
	
	void MoveAlongPath()
	{
		Transform targetPoint = transformArray[currentWaypoint];
		
		// Vector from the agent to the destination
		Vector3 relativePos = this.gameObject.transform.InverseTransformPoint(
			new Vector3(targetPoint.position.x,
		            	this.gameObject.transform.position.y, 
		            	targetPoint.position.z)); 
		
		rigidbody.AddRelativeForce(Vector3.forward * 900f);
		
		// relativePos.x divided by its length is the sideways share of the direction, from -1 to
		// 1; a target straight ahead gives no torque, and one directly to the right gives 15.
		rigidbody.AddTorque(0, relativePos.x / relativePos.magnitude * 15, 0, ForceMode.Acceleration);
		transform.LookAt (targetPoint);

					
		float distance = Vector3.Distance (transformArray[currentWaypoint].position, gameObject.transform.position);
		
		// Within 10 units the next waypoint becomes the target, and past the last one an escape is
		// counted once.
		if ( distance < 10 ) 
		{
			currentWaypoint++;

			if (currentWaypoint == transformArray.Count)
			{
				// Checked so the idle switch and the 1.5 second Destroy are set only once.
				if(!GetComponent<Animator>().GetBool("IsIdle"))
				{
				GetComponent<Animator>().SetBool("IsIdle",true);
				GetComponent<Animator>().SetBool("IsRun",false);
				GetComponent<Animator>().SetBool("IsWalk",false);
				GetComponent<Animator>().SetBool("IsShout",false);
				GetComponent<Animator>().SetBool("IsTired",false);
				GetComponent<Animator>().SetBool("IsDeath",false);
				Destroy(gameObject,1.5f);
				}
				Constants.CivilianEscape++;
				reachDestination = true;
			}
		}
	}
	
	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			col = collision;
			// Only during gameplay does the hit attack the player; the death animation and kill
			// follow in any state.
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY){
				
				Resources.UnloadUnusedAssets();
				
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
			}
			
			if(!GetComponent<Animator>().GetBool("IsDeath"))
			{
				GetComponent<Animator>().SetBool("IsDeath",true);
				GetComponent<Animator>().SetBool("IsRun",false);
				GetComponent<Animator>().SetBool("IsWalk",false);
				GetComponent<Animator>().SetBool("IsShout",false);
				GetComponent<Animator>().SetBool("IsTired",false);
				GetComponent<Animator>().SetBool("IsIdle",false);
			}
			Invoke ("kill", 0.3f);
		}
	}
	
	void kill()
	{
		if (!isCollided)
		{
			// Starts the one second rise that setShouldFly ends.
			shouldFly = true;
			reachDestination = true;
			// Freed constraints and a disabled Animator leave the body to physics and the scripted
			// rise.
			rigidbody.constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Animator>().enabled = false;
			transform.rotation = col.transform.rotation;
			rigidbody.AddForce(col.transform.forward * 200f,ForceMode.Impulse);
			Invoke("setShouldFly",1f);
			
			isCollided = true;
		}
		// Each call schedules removal ten seconds later.
		Destroy (gameObject, 10f);
	}
	
	void setShouldFly()
	{
		shouldFly = false;
		comedown = true;
		Invoke("setComeDown",1f);
	}
	
	void setComeDown()
	{
		comedown = false;
	}
	
}
