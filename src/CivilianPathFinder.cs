using UnityEngine;
using System.Collections.Generic;

public class CivilianPathFinder : MonoBehaviour {
	
	/// <summary>
	/// Nine path roots. The index passed to getPath selects one directly.
	/// </summary>
	public Transform[] numOfPaths = new Transform[Constants.totalNumOfGates];

	private List<Transform> transformArray = new List<Transform>();

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public List<Transform> getPath(int count)
	{
		int count2 = 0;	//not used for civilian as there is only one track

		int randPath = count*1 + count2;
		Transform chldTransform = numOfPaths[randPath];
		// GetComponentsInChildren includes the root itself, so the root becomes the first
		// waypoint.
		Transform[] itemsLs = chldTransform.GetComponentsInChildren<Transform> ();
		transformArray.Clear();
		for(int i = 0; i < itemsLs.Length; i++)
		{
			transformArray.Add (itemsLs[i].transform);
		}

		Invoke ("CleanOldPoints", 1f);

		// Every call refills and returns the same list instance, which is cleared one second later,
		// so callers copy it.
		return transformArray;
	}
	
	void CleanOldPoints()
	{
		transformArray.Clear();	//empty the array
	}
}
