/*
 * Loops an Animator between reverse and forward walking every two seconds: backAnimation and
 * forwardAnimation schedule each other with Invoke, and each switch to forward also turns the
 * object 180 degrees about its up axis.
 */
using UnityEngine;

public class WalkController : MonoBehaviour {
	public float smooth = 1F;
	private Vector3 targetAngles;
	
	// Use this for initialization
	void Start () {
		Invoke("backAnimation", 2);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void backAnimation(){
		gameObject.GetComponent<Animator>().SetBool("isReverse",true);
		Invoke("forwardAnimation", 2);
	}
	
	void forwardAnimation(){
		transform.rotation *= Quaternion.AngleAxis(180, Vector3.up);
		gameObject.GetComponent<Animator>().SetBool("isReverse",false);
		Invoke("backAnimation", 2);
	}
}
