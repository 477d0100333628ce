/*
 * Moves a civilian along waypoints with rigidbody force and torque, opens the nearest gate when it
 * gets close, and throws the body when the player runs into it. Awake copies the path for
 * Constants.currentGate into transformArray; LateUpdate calls MoveAlongPath while reachDestination
 * is false, and re-pathing, arrival and kill all pause or end movement through that flag. Three
 * seconds after Start, Update begins tracking the nearest "Gate0N" object and asks the camera's
 * OpenGate component to open it once it is within 25 units. Above level 3 the first approach
 * within 50 units of the player swaps in a random path, and a player collision sets the death
 * pose, schedules scoring and calls kill for the launch and delayed destruction.
 */
using UnityEngine;

public class CivilianMovementBlack : MonoBehaviour {

		/// <summary>
		/// Waypoints of the path being followed; rebuilt from CivilianPathFinder whenever the path
		/// changes, with currentWaypoint reset alongside.
		/// </summary>
		System.Collections.Generic.List<Transform> transformArray = new System.Collections.Generic.List<Transform>();
		private bool reachDestination;
		private bool changePath;
		private int currentWaypoint;
		private int nearestGate;
		private float distFromNearestGate;
		private bool findDestGate;
		private bool myGateOpen;
		/// <summary>
		/// Player collision saved for kill, which runs 0.3 seconds later and needs the player's
		/// rotation and Wheels4Control.
		/// </summary>
		private Collision col;
		/// <summary>
		/// Set by the first kill so later calls skip the launch.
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
			
			// Delays the gate block in Update by three seconds after spawn.
			Invoke ("FindMyDest",3f);
			
		}
		
		void Awake () 
		{
			// Requires an object tagged Path with a CivilianPathFinder; Awake precedes every
			// update, so MoveAlongPath never sees an empty list from here.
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
				// Checking IsRun first means the run pose is set once, not on every frame.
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
				// While shouldFly holds, the body takes the player's rotation and rises 0.5 units
				// per physics step with a small spin.
				transform.position=new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z);
				gameObject.rigidbody.AddRelativeTorque(Vector3.up);
			}
			
			if(comedown)
			{
				// While comedown holds, the body sinks 0.5 units per physics step; setShouldFly
				// turns this on and setComeDown ends it.
				transform.position=new Vector3(transform.position.x,transform.position.y-0.5f,transform.position.z);
			}
		}
		
		void Update () 
		{
			
			if(findDestGate)
			{
				// Recomputed each frame, so the gate measured against changes as the civilian
				// moves.
				nearestGate=findNearestGate();
				
				int nearestGateNumber=nearestGate+1;
				string nearestGateName="Gate0"+nearestGateNumber;
				
				distFromNearestGate=Vector3.Distance(GameObject.Find(nearestGateName).transform.position,gameObject.transform.position);
				
				// myGateOpen makes this fire for only the first gate reached within 25 units.
				if(distFromNearestGate<25&&!myGateOpen)
				{
					myGateOpen=true;
					OpenGate getCameraScript=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
					getCameraScript.openMyGates(nearestGate);
				}
				
			}
			
			// Runs once at most: changePath is set here and never reset, and only levels above 3
			// take the branch.
			if(CalculateDistance()<50&&!changePath)
			{
				if(UserPrefs.currentLevel>3)
				{
					
					changePath=true;
					Debug.LogError("EM changing path");
					reachDestination=true;
					
					CivilianPathFinder findPath=GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
					
					
					// The pick is 0 to 8, because the upper bound is exclusive.
					int pathNum=Random.Range(0,Constants.totalNumOfGates);
					System.Collections.Generic.List<Transform> path=findPath.getPath(pathNum);
					
					transformArray.Clear();
					currentWaypoint = 0;
					
					for(int i=0;i<path.Count;i++)
					{
						
						transformArray.Add(path[i].transform);
					}
					
					reachDestination=false;
					
					// A further random path is picked after 1.5 seconds unless the civilian has
					// finished or been killed.
					Invoke("GetNewPath",1.5f);
				}
			}
			
		}
		
		void GetNewPath()
		{
			// reachDestination is true once the path ended or kill ran, so such a civilian keeps
			// its state.
			if(reachDestination) return;
		
			reachDestination=true;
			
			CivilianPathFinder findPath=GameObject.FindGameObjectWithTag("Path").GetComponent<CivilianPathFinder>();
			
			
			int pathNum=Random.Range(0,Constants.totalNumOfGates);
			System.Collections.Generic.List<Transform> path=findPath.getPath(pathNum);
			
			transformArray.Clear();
			// The index must restart with the new list, or MoveAlongPath would read past its end.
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
			
			// Needs at least one object tagged Gates, since gates[0] seeds the minimum; on a tie
			// the earlier gate wins because the comparison is strict.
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
			
			// For "Gate03", Substring(4) is "03", parsed to 3, returned as 2, which Update turns
			// back into "Gate03" by adding one.
			return int.Parse(gates[pos].name.Substring(4)) - 1;
		}
		
		/// <summary>
		/// Sets myTurn on the two TranslateGates objects that belong to gate index 0 to 8 and logs
		/// the index; any other index opens nothing.
		/// </summary>
		void OpenGate(int gateNum)
		{
			Debug.LogError("Opening gate num : "+gateNum);
			switch(gateNum)
			{
			case 0:GameObject.Find("Object002").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("Object003").GetComponent<TranslateGates>().myTurn=true;
				break;
				
				
			case 1:GameObject.Find("Object015").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("Object016").GetComponent<TranslateGates>().myTurn=true;
				break;
				
				
			case 2:GameObject.Find("Object013").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("Object014").GetComponent<TranslateGates>().myTurn=true;
				break;
				
				
			case 3:GameObject.Find("Object017").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("Object018").GetComponent<TranslateGates>().myTurn=true;
				break;
				
				
			case 4:GameObject.Find("gate_01").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("gate").GetComponent<TranslateGates>().myTurn=true;
				break;
				
				
			case 5:	GameObject.Find("Object021").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("Object022").GetComponent<TranslateGates>().myTurn=true;
				break;
				
				
			case 6:GameObject.Find("Object009").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("Object010").GetComponent<TranslateGates>().myTurn=true;
				break;
				
				
			case 7:GameObject.Find("Object007").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("Object008").GetComponent<TranslateGates>().myTurn=true;
				break;
				
				
			case 8:GameObject.Find("Object005").GetComponent<TranslateGates>().myTurn=true;
				
				GameObject.Find("Object006").GetComponent<TranslateGates>().myTurn=true;
				break;
				
			default:
				
				break;
			}
			
		}
		
		void FindMyDest()
		{
			findDestGate=true;
		}
		
		/*This function moves the civilian towards the next waypoint and turns it to face that waypoint*/
		void MoveAlongPath()
		{
			Transform waypoint=transformArray[currentWaypoint];
			// The waypoint is brought to the civilian's own height before going to local space, so
			// relPos holds only the horizontal offset.
			Vector3 relPos=transform.InverseTransformPoint(new Vector3(waypoint.position.x,transform.position.y,waypoint.position.z));

			rigidbody.AddRelativeForce(Vector3.forward*Constants.civilianSpeed);
			
			// relPos.x over relPos.magnitude is the sine of the horizontal angle to the waypoint,
			// from -1 to 1; times 15 it becomes a yaw velocity change, e.g. 15 for a waypoint
			// straight to the side and 0 for one dead ahead.
			rigidbody.AddTorque(0,relPos.x / relPos.magnitude*15,0,ForceMode.VelocityChange);
			
			// LookAt then sets the facing outright, pitching the body when the waypoint is higher
			// or lower.
			transform.LookAt(transformArray[currentWaypoint].transform);
			
			
			float dist=Vector3.Distance(transformArray[currentWaypoint].transform.position,gameObject.transform.position);
			
			// Reached within 10 units; after the last waypoint currentWaypoint equals Count, which
			// marks arrival.
			if(dist<10.0f)
			{
				currentWaypoint++;
				
				if(currentWaypoint==transformArray.Count)
				{
					
					
					
					
					// Arrival shows the idle pose and removes the civilian 1.5 seconds later.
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
					
					// Counted once per civilian, since reachDestination keeps MoveAlongPath from
					// running again.
					Constants.CivilianEscape++;
				}
			}
		}

		void OnCollisionEnter(Collision collision)
		{
			
			
			if(collision.gameObject.tag == "Player")
			{
				col=collision;
				
				// Outside GAMEPLAY the contact still plays the death pose and calls kill, but
				// skips scoring, the Attack message and removing CivilianArrow.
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
				
				// Every player contact schedules kill; isCollided keeps the launch to the first.
				Invoke("kill",0.3f);
			}
			
			
			
			
		}

	void SetBonesBroken()
	{
		HudMenuListener script=GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>();
		
		// Integer Random.Range gives 0 to 9, so 5 to 14 bones are reported; a roll of 3 shows "8
		// bones broken".
		int bonesBroken=Random.Range (0,10);
		
		bonesBroken+=5;
		
		script.SetExtraScore(bonesBroken+" bones broken");
		
	}
		
		void kill()
		{
			if(!isCollided)
			{
				// Stops movement in LateUpdate and makes a pending GetNewPath return early.
				reachDestination=true;
				
				rigidbody.constraints=RigidbodyConstraints.None;
				// Releasing all constraints and disabling the Animator hands the body entirely to
				// physics.
				GetComponent<Animator>().enabled=false;
				
				// The temporary aim object one unit ahead, rotated like the player, is passed with
				// 80 to ballisticVel to get the launch velocity.
				GameObject aim=(GameObject)Instantiate(new GameObject(),transform.TransformPoint(Vector3.forward),col.transform.rotation);
				
				transform.rotation=col.transform.rotation;
				
				aim.transform.rotation=transform.rotation;
				
				rigidbody.velocity=col.gameObject.GetComponent<Wheels4Control>().ballisticVel(aim.transform,80);
				Destroy(aim);
				
				transform.rotation = col.transform.rotation;
				rigidbody.AddTorque (transform.up);
				
				// An impulse of 60 along the new forward is added on top of the ballistic
				// velocity.
				rigidbody.AddForce(transform.forward*60,ForceMode.Impulse);
				
				isCollided=true;
				
			}
			
			
			
			// Removal is scheduled 10 seconds after every call, launched or not.
			Destroy(gameObject,10.0f);
			
		}
		
		void setShouldFly()
		{
			// Ends the rise, then sinks the body for one second until setComeDown clears comedown.
			shouldFly=false;
			comedown=true;
			Invoke("setComeDown",1f);
		}
		
		void setComeDown()
		{
			comedown=false;
		}

}
