/*
 * Tracks a page index from 0 to 2 in the static currentState1, shared by every instance. Clicking
 * an arrow slides the object named Grid 2.75 units over 0.3 seconds and steps the index. Update
 * then shows or hides the arrows each frame to match the index.
 */
using UnityEngine;

public class LevelScrollButtons : MonoBehaviour {

	public GameObject dragablepanel;

	public GameObject nextArrow;
	public GameObject previousArrow;

	/// <summary>
	/// Static, so the next and previous arrow instances read and write the same page index.
	/// </summary>
	public static int currentState1;
	// Use this for initialization
	void Start () {
		currentState1 = 0;
		previousArrow.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// For example, at index 2 only the previous arrow shows.
		if (currentState1==0) {
			previousArrow.SetActive(false);
			nextArrow.SetActive (true);
		}
		else if (currentState1 == 2) {
			nextArrow.SetActive (false);
			previousArrow.SetActive (true);
		}
		else
		{
			nextArrow.SetActive (true);
			previousArrow.SetActive (true);
		}
	}

	void EnabledColliderArrowNext()
	{
		GameObject.Find ("ArrowNext").collider.enabled = true;
	}
	void EnabledColliderArrowPrevious()
	{
		GameObject.Find ("ArrowPrevious").collider.enabled = true;
	}
	void OnClick()
	{
		if (gameObject.name.Equals ("ArrowNext")) {

			// Next moves the grid left, and previous moves it right by the same step.
			iTween.MoveTo(GameObject.Find("Grid").gameObject,new Vector3(GameObject.Find("Grid").transform.position.x-2.75f,GameObject.Find("Grid").transform.position.y,GameObject.Find("Grid").transform.position.z),0.3f);
			// The index is clamped here, but the grid has already moved even when the index stays
			// at 2.
			if(currentState1 >= 2)
			{
				currentState1 = 2;
			}
			else
			{
				currentState1 ++;
				Debug.LogError("Current STATE ="+currentState1);
			}
		}
		else if (gameObject.name.Equals ("ArrowPrevious")) {

			iTween.MoveTo(GameObject.Find("Grid").gameObject,new Vector3(GameObject.Find("Grid").transform.position.x+2.75f,GameObject.Find("Grid").transform.position.y,GameObject.Find("Grid").transform.position.z),0.3f);

		// The same clamp at the lower bound keeps the index from dropping below 0.
		if(currentState1 <= 0)
		{
			currentState1 = 0;
		}
		else
		{
			currentState1 --;
			Debug.LogError("Current STATE back="+currentState1);
		}
		}
	}
}
