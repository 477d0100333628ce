/*
 * Moves a civilian with a rigidbody and Animator along waypoint transforms from the
 * CivilianPathFinder on the object tagged Path, counting an escape at the last waypoint and
 * launching it by physics when the Player hits it. Awake loads the path for Constants.currentGate,
 * LateUpdate steers toward the current waypoint, and Update opens the nearest gate once close and,
 * on later levels, swaps to a random path when the Player comes near. The flags reachDestination,
 * changePath, myGateOpen and isCollided are shared by these callbacks and latch one-time events.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WomanMovementJoan : MonoBehaviour
{
	/// <summary>
	/// While true, LateUpdate stops moving the civilian; it is set on arrival, on death and briefly
	/// while a path is rebuilt.
	/// </summary>
	bool reachDestination=false;
	int currentWaypoint=0;
	/// <summary>
	/// currentWaypoint indexes this list and is reset to 0 whenever the list is refilled.
	/// </summary>
	List<Transform> transformArray = new  List<Transform>();
	bool changePath = false; 
	int nearestGate = 0;
	float distFromNearestGate=0.0f;
	bool findDestGate;
	bool myGateOpen;
	Collision col;
	bool isCollided;
	bool shouldFly;
	bool comedown;
	
	void Start ()
	{
		nearestGate = 0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		changePath = false;
		// Gate lookup in Update starts only three seconds after Start, when FindMyDest sets
		// findDestGate.
		Invoke("FindMyDest", 3.0f);
	}
	
	void Awake ()
	{
		CivilianPathFinder	pathFinder			 = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
		
		// Awake runs before Start, so the first path is in place before any update.
		List<Transform> tempTransformArray = pathFinder.getPath(Constants.currentGate);
		for(int c=0; c<tempTransformArray.Count; c++)
		{
			transformArray.Add(tempTransformArray[c].transform);
		}
		reachDestination = false;
	}
	
	void LateUpdate ()
	{
		if(!reachDestination)
		{
			// The flags are written only when IsRun is not yet set, so the run state is entered
			// once rather than every frame.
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
	
	void FixedUpdate ()
	{
		// While shouldFly is set, each physics step copies the vehicle's rotation, lifts the
		// civilian 0.5 units and adds spin; comedown lowers it by the same step.
		if(shouldFly)
		{
			gameObject.transform.rotation = col.transform.rotation;
			transform.position = new Vector3(transform.position.x,transform.position.y + 0.5f,transform.position.z);
			gameObject.rigidbody.AddRelativeTorque(Vector3.up);
		}
		if(comedown)
		{
			transform.position = new Vector3(transform.position.x,transform.position.y - 0.5f,transform.position.z);
		}
	}
	
	void Update ()
	{
		//Assigning the destination gate
		if(findDestGate)
		{
			nearestGate 			 = findNearestGate(); 
			// findNearestGate returns a zero-based index, so one is added back to build the name;
			// index 2 looks up "Gate03".
			int gateNumber 			 = nearestGate+1;
			string gateName 		 = "Gate0"+(gateNumber);
			distFromNearestGate 	 = Vector3.Distance(GameObject.Find(gateName).transform.position, gameObject.transform.position);
			
			// myGateOpen latches, so openMyGates is called once, on the first frame within 25
			// units of the nearest gate.
			if(distFromNearestGate < 25.0f && !myGateOpen)
				{
				myGateOpen 			= true;
				OpenGate	openGate= GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
				openGate.openMyGates(nearestGate);
			}
		}
		
		// changePath latches, so this switch happens once per civilian, only above level 3 and
		// with the Player within 50 units.
		if(CalculateDistance() < 50.0f && !changePath && UserPrefs.currentLevel >3)
		{
			
			changePath 			   = true;
			Debug.LogError("EM changing path");
			reachDestination	   = true;
			CivilianPathFinder pathFinder  = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
			
			// The int overload of Random.Range excludes its upper bound, giving 0 to
			// totalNumOfGates minus one.
			int pathNum			   = UnityEngine.Random.Range(0,Constants.totalNumOfGates);
			List<Transform> tempTransformArray 	   = pathFinder.getPath (pathNum);
			
			transformArray.Clear ();
			currentWaypoint = 0;
			for(int c=0; c<tempTransformArray.Count; c++)
			{
				transformArray.Add(tempTransformArray[c].transform);
				
			}
			reachDestination = false;
			Invoke ("GetNewPath", 1.5f);
		}
	}
	void GetNewPath ()
	{
		// Skipped if the civilian has since arrived or been hit, since both set reachDestination.
		if(reachDestination) return;
		Debug.LogError("New Path is Assigned ");
		reachDestination = true;
		CivilianPathFinder pathFinder  = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
		
		int pathNum			   = UnityEngine.Random.Range(0,Constants.totalNumOfGates);
		List<Transform> tempTransformArray 	   = pathFinder.getPath (pathNum);
		
		transformArray.Clear ();
		currentWaypoint = 0;
		for(int c=0; c<tempTransformArray.Count; c++)
		{
			transformArray.Add(tempTransformArray[c].transform);
			
		}
		reachDestination = false;
		
	}
	float CalculateDistance ()
	{
		return Vector3.Distance(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position, gameObject.transform.position);
	}
	
	int findNearestGate ()
	{
		GameObject[]	gates;
		gates 					 = GameObject.FindGameObjectsWithTag("Gates");
		float 			 tempDist 	= Vector3.Distance(gates[0].transform.position, gameObject.transform.position);
		float 			 dist;
		int nearestGate			 = 0;
		
		for(int i = 1; i<gates.Length; i++)
		{
			dist 				 = Vector3.Distance(gates[i].transform.position, gameObject.transform.position);
			if(dist < tempDist)
			{
				tempDist 		 = dist;
				nearestGate		 = i;
			}
		}
		// The number is read from the fifth character on; "Gate03" gives 3, returned as index 2.
		return int.Parse(gates[nearestGate].name.Substring(4)) - 1;
	}
	void FindMyDest()
	{
		findDestGate	 		 = true;
	}
	void MoveAlongPath()
	{
		Transform target 		 = transformArray[currentWaypoint];
		Vector3 relativePoint 	 = transform.InverseTransformPoint(new Vector3(target.position.x, transform.position.y, target.position.z));
		rigidbody.AddRelativeForce(Vector3.forward * Constants.civilianSpeed);
		// relativePoint.x over its magnitude lies between -1 and 1, so the turn speed ranges from
		// -15 to 15 and is 0 for a waypoint straight ahead.
		rigidbody.AddTorque(0, relativePoint.x / relativePoint.magnitude *15 , 0, ForceMode.VelocityChange);
		transform.LookAt(transformArray[currentWaypoint].transform);
		
		
		float dist = Vector3.Distance(transformArray[currentWaypoint].transform.position, gameObject.transform.position);
		
		// Within 10 units the next waypoint becomes the target; passing the last one counts as an
		// escape.
		if (dist < 10f) 
		{
			currentWaypoint++;
			
			if (currentWaypoint == transformArray.Count) 
			{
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
				// Stops LateUpdate from calling MoveAlongPath again, so the escape is counted
				// once.
				reachDestination = true;
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			// Kept for kill and FixedUpdate, which read the vehicle's rotation and Wheels4Control
			// from it.
			col = collision;
			if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
			{
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
				Invoke("SetBonesBroken", 1.8f);
				Transform arrow = gameObject.transform.FindChild("CivilianArrow");
				if(arrow != null)
				{
					Destroy(arrow.gameObject);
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
			Invoke("kill", 0.3f);
		}
	}
	
	void SetBonesBroken ()
	{
		HudMenuListener 	myHud 	= GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
		// The int Random.Range gives 0 to 9, so the count shown is 5 to 14; a roll of 3 shows "8
		// bones broken".
		int bonesBroken				= UnityEngine.Random.Range(0,10);
		bonesBroken=bonesBroken+5;
		myHud.SetExtraScore(bonesBroken+" bones broken");
	}
	
	void kill()
	{
		// isCollided makes the launch run once even if several hits schedule kill, while the
		// ten-second Destroy is queued each time.
		if(!isCollided)
		{
			reachDestination	 = true;
			// Freeing constraints and disabling the Animator leaves the body to physics.
			rigidbody.constraints= RigidbodyConstraints.None;
			gameObject.GetComponent<Animator>().enabled = false;
			// A new object one unit ahead, rotated like the vehicle, is the aim passed to
			// ballisticVel with 80.0f.
			GameObject aim = (GameObject)Instantiate(new GameObject(),transform.TransformPoint(Vector3.forward),col.transform.rotation);
			transform.rotation = col.transform.rotation;
			aim.transform.rotation = transform.rotation;
			rigidbody.velocity = col.gameObject.GetComponent<Wheels4Control>().ballisticVel(aim.transform,80.0f);
			transform.rotation = col.transform.rotation;
			aim.transform.rotation = transform.rotation;
			rigidbody.AddTorque(transform.up);
			rigidbody.AddForce(transform.forward*100, ForceMode.Impulse);
			isCollided = true;
		}
		Destroy(gameObject, 10.0f);
	}
	/// <summary>
	/// Ends the rise: FixedUpdate then lowers the civilian for one second until setComeDown clears
	/// comedown.
	/// </summary>
	void setShouldFly ()
	{
		shouldFly = false;
		comedown = true;
		Invoke("setComeDown",1.0f);
	}
	void setComeDown()
	{
		comedown = false;
	}
}
