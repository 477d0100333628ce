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

	public List<Transform> getPath(int pathIndex)
	{
		Transform pathRoot = numOfPaths[pathIndex];
		// GetComponentsInChildren includes the root itself, so the root becomes the first
		// waypoint.
		Transform[] points = pathRoot.GetComponentsInChildren<Transform> ();
		transformArray.Clear();
		for(int i = 0; i < points.Length; i++)
		{
			transformArray.Add (points[i].transform);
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
