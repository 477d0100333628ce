/*
 * Moves a civilian along waypoints from the Path-tagged CivilianPathFinder, starting with the path
 * for Constants.currentGate copied in Awake. LateUpdate steers toward the current waypoint with
 * rigidbody force and torque. Passing the last waypoint counts an escape, and CivilianDestroy then
 * lowers the level's food count, ending the game at zero. From three seconds after Start, Update
 * tracks the nearest gate and opens it once the civilian is within 25 units. Above level 3, the
 * civilian switches to a random gate's path when the player comes within 50 units, and hitting the
 * player launches the body.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class WomanMovement : MonoBehaviour { 

	/// <summary>
	/// When true, LateUpdate stops steering. It is set on arrival, by kill and during reroutes, and
	/// GetNewPath reads it to skip rerouting.
	/// </summary>
	private bool			reachDestination;
    private int				currentWaypoint = 0;
	private List<Transform> transformArray  = new List<Transform>();
	private	bool            changePath;
	private int				nearestGate;
	private float 			distFromNearestGate;
	private bool			findDestGate;
	/// <summary>
	/// Makes the OpenGate call happen at most once per civilian.
	/// </summary>
	private bool			myGateOpen;
	private Collision 		col;
	private bool			isCollided;
	private bool			shouldFly;
	private bool			comedown;
	
    void Start()
    {
		nearestGate =0;
		myGateOpen = false;
		isCollided = false;
		shouldFly = false;
		comedown = false;
		changePath = false;
        Invoke("FindMyDest",3f);
    }

	/// <summary>
	/// Awake runs when the civilian is instantiated, before Start, so Constants.currentGate must
	/// already hold the wanted gate. The path is copied into this object's own list, which later
	/// reroutes clear and refill.
	/// </summary>
	void Awake ()
	{
        CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
        List<Transform> tempArray = PathFinder.getPath(Constants.currentGate);
        for(int i=0;i<tempArray.Count;i++){
          transformArray.Add(tempArray[i].transform);
       }
       reachDestination = false;
	}

    void LateUpdate()
    {
        if(!reachDestination)
        {
			if(!GetComponent<Animator>().GetBool("IsRun"))
			{
				GetComponent<Animator>().SetBool("IsRun", true);
				GetComponent<Animator>().SetBool("IsIdle", false);
				GetComponent<Animator>().SetBool("IsWalk", false);
				GetComponent<Animator>().SetBool("IsShout", false);
				GetComponent<Animator>().SetBool("IsTired", false);
				GetComponent<Animator>().SetBool("IsDeath", false);
			}	
			MoveAlongPath ();
        }
    }
	
	void FixedUpdate()
	{
		if(shouldFly)
		{
			gameObject.transform.rotation = col.transform.rotation;
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
			gameObject.rigidbody.AddRelativeTorque(Vector3.up);
		}
		
		if(comedown)
		{
			transform.position = new Vector3(transform.position.x , transform.position.y - 0.5f, transform.position.z);
		}
	}
	
	void Update()
	{
		if(findDestGate)
		{
			nearestGate = findNearestGate();
			// Turns the zero-based index back into a name: index 2 gives "Gate03", and the nine
			// gates give Gate01 to Gate09.
			int gateNumber = nearestGate + 1;
			string gateName = "Gate0" + gateNumber;
			distFromNearestGate = Vector3.Distance(GameObject.Find(gateName).transform.position, gameObject.transform.position);
			if(distFromNearestGate < 25f && !myGateOpen)
			{
				myGateOpen = true;
				OpenGate openGate = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
				openGate.openMyGates(nearestGate);
			}
		}
		// The reroute happens once per civilian, only from level 4 onward, and only when the
		// player is within 50 units.
		if(CalculateDistance() < 50f && !changePath && UserPrefs.currentLevel > 3)
		{
			changePath = true;
			Debug.LogError("EM changing path" );
			reachDestination = true;
			CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
			int index = UnityEngine.Random.Range(0,Constants.totalNumOfGates);
       		List<Transform> tempArray = PathFinder.getPath(index);
			transformArray.Clear();
			currentWaypoint = 0;
			for(int i=0;i<tempArray.Count;i++)
			{
        	  transformArray.Add(tempArray[i].transform);
       		} 
			reachDestination = false;
        	Invoke("GetNewPath",1.5f);
		}
	}
	
	void GetNewPath()
	{
			// Skips the reroute once the civilian has arrived or been hit, since both set
			// reachDestination.
			if(reachDestination) return;
			Debug.LogError("New Path is Assigned " );
			reachDestination = true;
			CivilianPathFinder PathFinder = GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
			int index = UnityEngine.Random.Range(0,Constants.totalNumOfGates);
       		List<Transform> tempArray = PathFinder.getPath(index);
			transformArray.Clear();
			currentWaypoint = 0;
			for(int i=0;i<tempArray.Count;i++)
			{
        	  transformArray.Add(tempArray[i].transform);
       		} 
			reachDestination = false;
	}
	
	float  CalculateDistance()
    {
		return Vector3.Distance(GameObject.FindGameObjectWithTag("Player").gameObject.transform.position, gameObject.transform.position);
    }

	int findNearestGate()
	{
		GameObject[] gameobjects = GameObject.FindGameObjectsWithTag("Gates");
    	// The result is the nearest gate's number, read from its name, and an empty
    	// result throws.
    	float minDist = Vector3.Distance(gameobjects[0].transform.position , gameObject.transform.position);
		float distance;
		int returnValue=0;
    	for(int i = 1; i < gameobjects.Length; ++i)
    	{
        	distance = Vector3.Distance(gameobjects[i].transform.position , gameObject.transform.position);
        	if(distance < minDist)
        	{
            	minDist = distance;
     			returnValue =i;
        	}
    	}
		// Substring(4) drops the four-letter prefix, so "Gate03" gives 3, which is returned as
		// index 2.
		return int.Parse(gameobjects[returnValue].name.Substring(4)) - 1;
	}
	
	void FindMyDest()
	{
		findDestGate = true;	
	}
	
  private void MoveAlongPath (){
	 
	 Transform currentWays = transformArray[currentWaypoint];	 
	 // The waypoint is flattened to the civilian's height and put in local space, so x is its
	 // sideways offset. The torque is x divided by the distance, times 15: a waypoint dead ahead
	 // gives 0, and one straight to the right gives 15.
	 Vector3 relativeWayPoint = transform.InverseTransformPoint(new Vector3(currentWays.position.x , transform.position.y , currentWays.position.z)); 		
	 rigidbody.AddRelativeForce(Vector3.forward * Constants.civilianSpeed);
  	 rigidbody.AddTorque (0,(relativeWayPoint.x/relativeWayPoint.magnitude) *15, 0, ForceMode.Acceleration);
	 transform.LookAt(transformArray[currentWaypoint].transform);
  	 float distanceToWaypoint = Vector3.Distance(transformArray[currentWaypoint].transform.position , gameObject.transform.position);
	 // Within 10 units, the next waypoint becomes the target; after the last one, steering stops.
	 if(distanceToWaypoint <10f)
	 {	 
	   
	   currentWaypoint ++;
		   if(currentWaypoint == transformArray.Count )
		   {
			   	if(!GetComponent<Animator>().GetBool("IsIdle"))	
				{
					GetComponent<Animator>().SetBool("IsIdle", true);
					GetComponent<Animator>().SetBool("IsRun", false);
					GetComponent<Animator>().SetBool("IsWalk", false);
					GetComponent<Animator>().SetBool("IsShout", false);
					GetComponent<Animator>().SetBool("IsTired", false);
					GetComponent<Animator>().SetBool("IsDeath", false);
					Invoke("CivilianDestroy",1.5f);
				}		
				Constants.CivilianEscape ++;
				reachDestination = true ;
		   }
	 }
   }
   
   void CivilianDestroy()
   {
   		// Lowers the shared count in place. Episode 1 level 1 starts at 4, so the fourth arrival
   		// brings it to 0 and calls gameEnd instead of destroying this civilian.
   		Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1,UserPrefs.currentLevel - 1]--;	
		if(Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1,UserPrefs.currentLevel - 1] <= 0)
		{
			Wheels4Control script = GameObject.FindGameObjectWithTag("Player").GetComponent<Wheels4Control>();
			script.gameEnd();
		}
		else{
   			Destroy(gameObject,0.5f);
		}
   }
   void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Player")
		{
			col = collision;
			// Only in the GAMEPLAY state does a hit make the player attack, show the bones message
			// and remove the arrow; the death animation and kill run in any state.
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() ==  GameManager.GameState.GAMEPLAY)
			{
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("Attack");
				Invoke("SetBonesBroken",1.8f);
				Transform arrow = gameObject.transform.FindChild("CivilianArrow");
				if(arrow != null)
				{
					Destroy(arrow.gameObject);
				}
			}
   			if(!GetComponent<Animator>().GetBool("IsDeath"))
			{	
				GetComponent<Animator>().SetBool("IsDeath", true);
				GetComponent<Animator>().SetBool("IsRun", false);
				GetComponent<Animator>().SetBool("IsWalk", false);
				GetComponent<Animator>().SetBool("IsShout", false);
				GetComponent<Animator>().SetBool("IsTired", false);
				GetComponent<Animator>().SetBool("IsIdle", false);
			}		
   			Invoke("kill", 0.3f);
		}
   }
   
   void SetBonesBroken()
   {
		HudMenuListener hudMenu = GameObject.FindGameObjectWithTag ("Thumb").GetComponent<HudMenuListener>();
		// Random.Range with ints excludes 10, so the shown count runs from 5 to 14; a roll of 3
		// gives "8 bones broken".
		int rand = UnityEngine.Random.Range(0,10);
		rand = rand + 5;
		hudMenu.SetExtraScore(rand.ToString() + " bones broken");
   }
   
   void kill()
   {
		// isCollided makes the launch run only once even if the player hits again, but every hit
		// still schedules destruction ten seconds later.
		if(!isCollided)
		{
				reachDestination = true;
				rigidbody.constraints = RigidbodyConstraints.None;
				gameObject.GetComponent<Animator>().enabled = false;
				// A marker is placed one unit ahead of the civilian with the player's rotation and
				// passed, with 80, to the player's ballisticVel, whose result becomes the launch
				// velocity. The VelocityChange force then adds 100 units per second forward,
				// regardless of mass.
				GameObject emptyGO = (GameObject)Instantiate(new GameObject(), transform.TransformPoint(Vector3.forward), col.transform.rotation);
				transform.rotation = col.transform.rotation;
				emptyGO.transform.rotation = transform.rotation;
				rigidbody.velocity = col.gameObject.GetComponent<Wheels4Control>().ballisticVel (emptyGO.transform,80);
				transform.rotation = col.transform.rotation;
				emptyGO.transform.rotation = transform.rotation;
				rigidbody.AddTorque(transform.up);
				rigidbody.AddForce(transform.forward * 100f,ForceMode.VelocityChange);
				isCollided = true;
		}
		Destroy(gameObject,10f);
   }
   
   void setShouldFly()
   {
		shouldFly = false;
		comedown = true;
		// comedown lowers the body 0.5 units per physics step until setComeDown clears it one
		// second later; at a 0.02 s step, that is about 50 steps, or 25 units.
		Invoke("setComeDown", 1f);
   }
   
   void setComeDown()
   {
   		comedown = false;
   }
}
