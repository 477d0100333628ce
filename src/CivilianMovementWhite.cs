/*
 * Drives one spawned civilian. When created, it copies the waypoint path for the gate stored in
 * Constants.currentGate. Each LateUpdate then pushes it with physics force toward the current
 * waypoint; past the last one it counts an escape and is destroyed. Three seconds after Start,
 * Update begins tracking the nearest gate and opens it once within 25 units, and past level 3
 * coming near the player swaps its path. Contact with the player plays the death animation and,
 * 0.3 seconds later, launches the body with physics.
 */
using UnityEngine;
using System.Collections.Generic;

public class CivilianMovementWhite : MonoBehaviour {

	/// <summary>
	/// Set true once the path is finished or the body is launched; while true, LateUpdate stops
	/// driving movement and GetNewPath does nothing.
	/// </summary>
	private bool reachDestination;
	private int currentWaypoint;

	/// <summary>
	/// Latches the player-proximity path swap in Update so it happens at most once.
	/// </summary>
	private bool changePath;

	private int nearestGate;
	private float distFromNearestGate;
	private bool findDestGate;
	/// <summary>
	/// Keeps the gate near this civilian from being opened more than once.
	/// </summary>
	private bool myGateOpen;

	/// <summary>
	/// Player collision kept for kill, which copies its rotation and reads its Wheels4Control.
	/// </summary>
	private Collision col;
	/// <summary>
	/// Guards kill so the launch runs once even when several player contacts each schedule it.
	/// </summary>
	private bool isCollided;
	private bool shouldFly;
	private bool comedown;

	/// <summary>
	/// This object's own copy of its waypoints, because getPath hands back a shared list that is
	/// cleared a second later.
	/// </summary>
	private List<Transform> transformArray = new List<Transform>();

	// Use this for initialization
	void Start () {	
		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		changePath = false;
		// findDestGate is raised after three seconds, so Update skips the gate search until then.
		Invoke("FindMyDest",3f);
	}

	void Awake()
	{
		// Awake runs inside Instantiate, so it reads the gate CivilianSpawning has just written to
		// Constants.currentGate.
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
			// The bools are set only when IsRun is off, so they are not rewritten every frame.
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
		// While flying, each physics step adds 0.5 to the height and matches the player's
		// rotation; while coming down, each step subtracts 0.5.
		if (shouldFly)
		{
			gameObject.transform.rotation = col.transform.rotation;
			transform.position = new Vector3 (transform.position.x , transform.position.y + 0.5f, transform.position.z);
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
				// Gate index 0 gives "Gate01" and index 8 gives "Gate09".
				string gateName = "Gate0" + gateNumber.ToString();

				distFromNearestGate = Vector3.Distance (GameObject.Find(gateName).transform.position,
				                                        gameObject.transform.position);

				// Opens the nearest gate once, the first time it is closer than 25 units.
				if (distFromNearestGate < 25 && !myGateOpen)
				{ 
					myGateOpen = true;
					OpenGate openGate = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
					openGate.openMyGates(nearestGate);
				}
			}

		var dist = CalculateDistance();
		// Past level 3, the first time the player comes within 50 units, the civilian switches to
		// a randomly chosen path and restarts at its first waypoint.
		if(dist < 50 && !changePath && UserPrefs.currentLevel > 3)
		{
			changePath = true;
			Debug.LogError("EM changing path");
			reachDestination = true;
			CivilianPathFinder civilianPathFinder = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
			
			// Random.Range with ints excludes the upper bound, giving an index from 0 to
			// totalNumOfGates minus 1.
			int rand = UnityEngine.Random.Range(0, Constants.totalNumOfGates);
			
			List<Transform> tempArray = civilianPathFinder.getPath(rand);
			
			transformArray.Clear();	//empty the array
			currentWaypoint = 0;

			for (int i = 0; i < tempArray.Count; i++)
			{
				transformArray.Add (tempArray[i].transform);
			}
			reachDestination = false;

			// A second random path is applied after 1.5 seconds unless the civilian has finished
			// or been launched by then.
			Invoke("GetNewPath",1.5f);
		}


	}

	void GetNewPath()
	{
		// A civilian that has escaped or been launched keeps its state.
		if(reachDestination) return;
		Debug.LogError("New Path is Assigned ");
		reachDestination = true;
		CivilianPathFinder civilianPathFinder = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
		
		int rand = UnityEngine.Random.Range(0, Constants.totalNumOfGates);
		
		List<Transform> tempArray = civilianPathFinder.getPath(rand);
		
		transformArray.Clear();	//empty the array
		currentWaypoint = 0;
		
		for (int i = 0; i < tempArray.Count; i++)
		{
			transformArray.Add (tempArray[i].transform);
		}
		reachDestination = false;
	}

	//calculate the distance between civilian and player
	float CalculateDistance()
	{
		return Vector3.Distance(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position, this.gameObject.transform.position);
	}

	#region Gate Movement
	
	/// <summary>
	/// Picks the closest object tagged Gates and returns the number parsed from its name after the
	/// first four characters, minus one; a gate named Gate03 yields 2.
	/// </summary>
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
		return int.Parse(gates[nearestGate].name.Substring(4)) - 1;
	}
	
	void FindMyDest (){
		findDestGate = true;
	}
	#endregion

	void MoveAlongPath()
	{
		Transform targetPoint = transformArray[currentWaypoint];

		// The force is along the body's own forward axis, which LookAt then turns toward the
		// waypoint.
		rigidbody.AddRelativeForce(Vector3.forward * Constants.civilianSpeed);
		
		transform.LookAt (targetPoint);

		
		float distance = Vector3.Distance (transformArray[currentWaypoint].position, gameObject.transform.position);
		
		// Within 10 units the waypoint counts as reached and the next one becomes the target.
		if ( distance < 10 ) 
		{
			currentWaypoint++;
			
			if (currentWaypoint == transformArray.Count)
			{
				// The Animator check makes the switch to idle and the 1.5 second Destroy happen
				// just once.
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
				// Counted once, because reachDestination stops further calls to MoveAlongPath.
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
			// Only during gameplay does the hit attack the player, score broken bones after 1.8
			// seconds and remove the arrow child; the death animation and launch follow in any
			// state.
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY){
				
				Resources.UnloadUnusedAssets();
				
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");

				Invoke("SetBonesBroken",1.8f);

				Transform civArrow = gameObject.transform.FindChild("CivilianArrow");

				if(civArrow!=null)
					Destroy(civArrow.gameObject);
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

	void SetBonesBroken()
	{
		HudMenuListener hud = GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
		// Range(0, 10) gives 0 to 9, so the message shows 5 to 14; for example, 7 becomes "12
		// bones broken".
		int random = UnityEngine.Random.Range(0, 10);
		random += 5;
		hud.SetExtraScore(random+ " bones broken");

	}

	void kill()
	{
		if (!isCollided)
		{
			reachDestination = true;
			// Lifting the constraints and disabling the Animator leave the body to physics.
			rigidbody.constraints = RigidbodyConstraints.None;
			gameObject.GetComponent<Animator> ().enabled = false;

			// A temporary object one unit ahead, turned like the player, is the point passed to
			// ballisticVel with 80 to get the launch velocity.
			GameObject movingPoint = Instantiate (new GameObject (), transform.TransformPoint (Vector3.forward), col.transform.rotation) as GameObject;
			transform.rotation = col.transform.rotation;
			movingPoint.transform.rotation = transform.rotation;

			rigidbody.velocity = col.gameObject.GetComponent<Wheels4Control>().ballisticVel(movingPoint.transform,80f);
			Destroy (movingPoint);
			transform.rotation = col.transform.rotation;
			rigidbody.AddTorque (transform.up);
			rigidbody.AddForce (transform.forward * 60f, ForceMode.Impulse);

			isCollided = true;
		}

		// Every call schedules removal ten seconds later, whether or not the launch ran.
		Destroy (gameObject, 10f);
	}

	void setShouldFly()
	{
		// Ends the rise and lowers the body for one second before setComeDown stops it.
		shouldFly = false;
		comedown = true;
		Invoke("setComeDown",1f);
	}

	void setComeDown()
	{
		comedown = false;
	}



}
