/*
 * Steers a civilian along a waypoint path with rigidbody force, opens the gate it comes near, and
 * launches the body when the player hits it. Awake loads the path for Constants.currentGate into
 * transformArray, and LateUpdate walks it through MoveAlongPath while reachDestination is false;
 * every other method flips that one flag to pause or end movement. Start delays gate tracking by
 * three seconds, after which Update checks the nearest gate each frame. Above level 3, getting
 * within 50 units of the player swaps in a random path, and a player collision sets the death
 * pose, schedules scoring and calls kill.
 */
using UnityEngine;

public class CivilianMovement : MonoBehaviour {

	/// <summary>
	/// Waypoints of the current path, filled from CivilianPathFinder and replaced as a whole on
	/// each path change; currentWaypoint indexes into it.
	/// </summary>
	System.Collections.Generic.List<Transform> transformArray = new System.Collections.Generic.List<Transform>();
	private bool reachDestination;
	private int currentWaypoint;
	private bool changePath;
	private int nearestGate;
	private float distFromNearestGate;
	private bool findDestGate;
	/// <summary>
	/// Set once the gate has been asked to open, so openMyGates is called at most once per
	/// civilian.
	/// </summary>
	private bool myGateOpen;
	/// <summary>
	/// Collision with the player, kept so kill, run later by Invoke, can read the player's rotation
	/// and its Wheels4Control.
	/// </summary>
	private Collision col;
	/// <summary>
	/// Limits the launch in kill to the first call, even when several player contacts each schedule
	/// one.
	/// </summary>
	private bool isCollided;
	private bool shouldFly;
	private bool comedown;

	void Start ()
	{
		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		changePath = false;

		// Until FindMyDest runs, Update skips the gate block entirely.
		Invoke ("FindMyDest",3f);
	
	}

	void Awake () 
	{
		// Needs an object tagged Path holding a CivilianPathFinder; Awake runs before any update,
		// so the list is full before the first MoveAlongPath.
		CivilianPathFinder findPath=GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();

		System.Collections.Generic.List<Transform> path=findPath.getPath(Constants.currentGate);

		
		for(int i=0;i<path.Count;i++)
		{
			
			transformArray.Add(path[i].transform);
		}
		
		reachDestination=false;
	
	}
	
	void LateUpdate () 
	{
		if(!reachDestination)
		{
			// The Animator flags are written only when IsRun is off, so the switch to running
			// happens once rather than every frame.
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
	
		if(shouldFly)
		{
			gameObject.transform.rotation = col.transform.rotation;
			// The position is moved directly, 0.5 units per physics step, not through rigidbody
			// forces.
			transform.position=new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z);
			gameObject.rigidbody.AddRelativeTorque(Vector3.up);
		}

				if(comedown)
				{
					transform.position=new Vector3(transform.position.x,transform.position.y-0.5f,transform.position.z);
				}
	}
	
	void Update () 
	{

		if(findDestGate)
		{
			// The nearest gate is found again every frame, but myGateOpen lets only the first gate
			// within 25 units be opened.
			nearestGate=findNearestGate();

			int nearestGateNumber=nearestGate+1;
			// Index 0 becomes "Gate01", so a scene object with that name must exist.
			string nearestGateName="Gate0"+nearestGateNumber;

			distFromNearestGate=Vector3.Distance(GameObject.Find(nearestGateName).transform.position,gameObject.transform.position);

			if(distFromNearestGate<25&&!myGateOpen)
			{
				myGateOpen=true;
				OpenGate getCameraScript=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
				getCameraScript.openMyGates(nearestGate);
			}

		}

		// The path swap fires at most once per civilian, since changePath is never cleared.
		if(CalculateDistance()<50&&!changePath)
		{
			if(UserPrefs.currentLevel>3)
			{
				changePath=true;
				Debug.LogError("EM changing path");
				reachDestination=true;
				
				CivilianPathFinder findPath=GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
				
				
				// Integer Random.Range excludes the upper bound, and the pick may equal the
				// current path.
				int pathNum=Random.Range(0,Constants.totalNumOfGates);
				System.Collections.Generic.List<Transform> path=findPath.getPath(pathNum);
				
				transformArray.Clear();
				currentWaypoint = 0;
				
				for(int i=0;i<path.Count;i++)
				{
					
					transformArray.Add(path[i].transform);
				}
				
				reachDestination=false;
				
				// A second random path follows 1.5 seconds later unless the civilian has finished
				// or been killed by then.
				Invoke("GetNewPath",1.5f);
			}
		}
		
	}

	void GetNewPath()
	{
		if(reachDestination) return;
		
		Debug.LogError("New Path is Assigned ");
		reachDestination=true;

		CivilianPathFinder findPath=GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
		
		
		int pathNum=Random.Range(0,Constants.totalNumOfGates);
		System.Collections.Generic.List<Transform> path=findPath.getPath(pathNum);

		transformArray.Clear();
		// Resetting the index with the new list makes MoveAlongPath start from the new path's
		// first waypoint.
		currentWaypoint = 0;

		for(int i=0;i<path.Count;i++)
		{
			
			transformArray.Add(path[i].transform);
		}
		
		reachDestination=false;
	}
	
	float CalculateDistance()
	{
		return Vector3.Distance(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position,gameObject.transform.position);
	}

	int findNearestGate()
	{
		GameObject[] gates;
		gates=GameObject.FindGameObjectsWithTag("Gates");
		
		// At least one object tagged Gates must exist because gates[0] is read first; ties keep
		// the earlier gate since the test is strict.
		float minDist=Vector3.Distance(gates[0].transform.position,gameObject.transform.position);
		float checkMinDist;

		int pos=0;

		for(int i=1;i<gates.Length;i++)
		{
			
			checkMinDist=Vector3.Distance(gates[i].transform.position,gameObject.transform.position);
			if(checkMinDist<minDist)
			{
				minDist=checkMinDist;
				pos=i;
			}
		}

		// The gate's number comes from its "Gate0N" name, whatever order FindGameObjectsWithTag
		// returns the gates in.
		return int.Parse(gates[pos].name.Substring(4)) - 1;
	}


	
	void FindMyDest()
	{
		findDestGate=true;
	}
	
	/*This function moves the civilian towards the next waypoint and turns it to face that waypoint*/
	void MoveAlongPath()
	{
		Transform waypoint=transformArray[currentWaypoint];
	 
		// The force is along the civilian's own forward axis, so it heads for the waypoint only
		// because LookAt keeps the body facing it.
		rigidbody.AddRelativeForce(Vector3.forward*Constants.civilianSpeed);
		
		transform.LookAt(transformArray[currentWaypoint].transform);
		
		
		float dist=Vector3.Distance(transformArray[currentWaypoint].transform.position,gameObject.transform.position);
		
		// Within 10 units the next waypoint is taken; passing the last leaves currentWaypoint
		// equal to Count, which ends the path.
		if(dist<10.0f)
		{
			currentWaypoint++;
			
			if(currentWaypoint==transformArray.Count)
			{
				
				
				
				
				// Reaching the end shows the idle pose and removes the civilian 1.5 seconds later.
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
				
				
				reachDestination=true;
				
				// The escape counter is raised once per civilian, because reachDestination stops
				// MoveAlongPath from being called again.
				Constants.CivilianEscape++;
			}
		}
	}



	void OnCollisionEnter(Collision collision)
	{
		
		
		if(collision.gameObject.tag == "Player")
		{
			col=collision;

			// Scoring, the player's Attack message and removing the CivilianArrow child happen
			// only in the GAMEPLAY state; the death pose and kill follow any player contact.
			if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY) {
			
				Resources.UnloadUnusedAssets();
			
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage ("Attack");
				Invoke ("SetBonesBroken",1.8f);
				
				Transform arrow = gameObject.transform.FindChild ("CivilianArrow");
				if (arrow != null) {
					Destroy (arrow.gameObject);
				}
			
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
			
			Invoke("kill",0.3f);
		}
		
		
		
		
	}

	void SetBonesBroken()
	{
		HudMenuListener script=GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();

		// Integer Random.Range gives 0 to 9, so the text shows 5 to 14; a roll of 7 reads "12
		// bones broken".
		int bonesBroken=Random.Range (0,10);

		bonesBroken+=5;

		script.SetExtraScore(bonesBroken+" bones broken");

	}
	
	void kill()
	{
		if(!isCollided)
		{
			// Stops LateUpdate moving the body and makes a pending GetNewPath return early.
			reachDestination=true;
			
			rigidbody.constraints=RigidbodyConstraints.None;
			// With the Animator off and all rigidbody constraints released, only physics moves the
			// body.
			GetComponent<Animator>().enabled=false;
			
			// A temporary object one unit ahead, turned to the player's rotation, is the aim
			// passed to ballisticVel with 80 to get the launch velocity.
			GameObject aim=(GameObject)Instantiate(new GameObject(),transform.TransformPoint(Vector3.forward),col.transform.rotation);
			
			transform.rotation=col.transform.rotation;
			
			aim.transform.rotation=transform.rotation;
			
			rigidbody.velocity=col.gameObject.GetComponent<Wheels4Control>().ballisticVel(aim.transform,80);
			Destroy(aim);
			
			transform.rotation = col.transform.rotation;
			rigidbody.AddTorque (transform.up);
			
			rigidbody.AddForce(transform.forward*100,ForceMode.Impulse);
			
			isCollided=true;
			
		}
		
		
		
		// Each call schedules removal 10 seconds later, whether or not the launch ran.
		Destroy(gameObject,10.0f);
		
	}
	
	void setShouldFly()
	{
		// Ends the rise and starts a one-second descent of 0.5 units per physics step.
		shouldFly=false;
		comedown=true;
		Invoke("setComeDown",1f);
	}
	
	void setComeDown()
	{
		comedown=false;
	}

}
