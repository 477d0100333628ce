using UnityEngine;

public class RotateWheelsBike : MonoBehaviour {
	//This script contains code for rotating the wheels of the bike
	//The script is attached to the bike objects

	public GameObject F_Tyre;
	public GameObject B_Tyre;
	float rotationSpeed = 20;
	void Start()
	{
		
	}
	// Update is called once per frame
	void Update () {
		// Outside gameplay the wheels spin only while IsRide is set, at double rate; during
		// gameplay they always spin. Rotation is in degrees per frame.
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.GAMEPLAY)
		{
			if(this.gameObject.GetComponent<Animator>().GetBool("IsRide"))
			{
				F_Tyre.gameObject.transform.Rotate(rotationSpeed*2,0,0); //Rotate in X axis
				B_Tyre.gameObject.transform.Rotate(rotationSpeed*2,0,0);
			}
			
		}
		else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() != GameManager.GameState.MAINMENU) 
		{
			F_Tyre.gameObject.transform.Rotate(rotationSpeed * 1, 0, 0); //Rotate in X axis
			B_Tyre.gameObject.transform.Rotate(rotationSpeed * 1, 0, 0);
		}
	}
}
