using UnityEngine;

public class SplatDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Contains still matches clone names; splats live 0.6 s, others 1 s.
		if(this.gameObject.name.Contains("BloodSplat"))
		{
			Destroy(this.gameObject,0.6f);
		}
		else{
			Destroy(this.gameObject,1.0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
