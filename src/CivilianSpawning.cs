/*
 * Spawns a random civilian prefab at a random gate every 8 seconds during gameplay and opens that
 * gate for it. Before spawning begins, it sets the level's civilian speed and time scale.
 */
using UnityEngine;

public class CivilianSpawning : MonoBehaviour {

	private int currentGate;
	private int currentCivilian;

	private bool chkCivilian;
	
	public Transform[] gates = new Transform[Constants.totalNumOfGates];
	
	public GameObject[] Civilians = new GameObject[10];

	// Use this for initialization
	private bool isfirstperson = true;
	void Start () {

		// Speed rises 0.5% per level times episode, so level 3 in episode 2 adds 3%. It is rebuilt
		// from the base speed on every load, so it does not compound.
		Constants.civilianSpeed = 950f + 950f * 0.005f * UserPrefs.currentLevel * UserPrefs.currentEpisode;


		Constants.timedOut = false;
		
		if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
		{
			Invoke("PlayMowSound",1f);
			// The first spawn comes 3 seconds after Start and then one every 8 seconds; outside
			// gameplay nothing is scheduled.
			InvokeRepeating("produceCivilian",3,8f);
		}
		// Ceil is applied first, then integer division by 16: a level time of 100.5 becomes 101
		// and then 6.
		Constants.timescale = (int)Mathf.Ceil(Constants.timePerLevel[UserPrefs.currentEpisode-1, UserPrefs.currentLevel-1])/16;
		Debug.LogError("timescale : " + Constants.timescale);

	}

	void PlayMowSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.MOWSOUND);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void produceCivilian()
	{
			if(SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
				return;
			currentGate = UnityEngine.Random.Range(0, Constants.totalNumOfGates);

				// Written before Instantiate because the spawned civilian's Awake reads it to pick
				// its path.
				Constants.currentGate = currentGate;
				currentCivilian = UnityEngine.Random.Range (0, Civilians.Length);
			// In level 1 of episode 1, the first spawn is forced to gate 0 and a callout is shown
			// for 5 seconds; in other levels the flag stays set.
			if(isfirstperson){
				if(UserPrefs.currentLevel == 1 && UserPrefs.currentEpisode==1){
				currentGate = 0;
				Constants.currentGate = currentGate;
				isfirstperson = false;
					GameObject.Destroy(GameObject.Instantiate(Resources.Load("PreyCallOut")),5f);
				}
				}
				
				GameObject prefab = Civilians[currentCivilian];
				
				// MountainBiker is skipped at gate indexes 5 and 8 and in levels up to 3, and a
				// skipped spawn opens no gate.
				if (prefab.name.Equals("MountainBiker"))
				{
					if (currentGate == 8 || currentGate == 5)
					{
						Debug.LogError("This is biker. dont instantiate");
						return;
					}
				}
	
			if(UserPrefs.currentLevel<=3 && prefab.name == "MountainBiker")
			{
				return;
			}
			Instantiate (Civilians[currentCivilian], gates[currentGate].position, gates[currentGate].rotation);

			OpenGate openGate = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<OpenGate>();
			openGate.openMyGates(Constants.currentGate);
	}
	void secondBiker(){
	}
}
