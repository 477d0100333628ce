using UnityEngine;

public class BullFighterSpawning : MonoBehaviour {
	
	// set by us in unity
	public GameObject bull_fighter;
	/// <summary>
	/// Expects no more than five child transforms as spawn points; unfilled slots stay null.
	/// </summary>
	Transform[] fighter_positions = new Transform[Constants.numoffighterpositions];
	
	void Start () {
		
	
		for (int i = 0, count = transform.childCount; i < count; ++i)
		{
			fighter_positions[i] = transform.GetChild(i);
		}
		instantiateBullFighters ();

	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	
	//function is called from the bullFighter Script
	
	public void instantiateBullFighters(){
		// Spawns only from level 3 on; integer Range picks index 0 to 4.
		if (UserPrefs.currentLevel > 2) {
			int pos = Random.Range (0, fighter_positions.Length);
			Instantiate (bull_fighter, fighter_positions [pos].position, Quaternion.identity);
		}
		
	}
}
