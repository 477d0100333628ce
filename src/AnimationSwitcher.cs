using UnityEngine;

public class AnimationSwitcher : MonoBehaviour {
	

	private string[] animations;

	// Use this for initialization
	void Start () {
		animation.wrapMode = WrapMode.Loop;
		animations = new string[4] {"Idle","Eating", "Fight Idle01", "Idle Trumpet"};
		// Calls setAnimation at once, then every 4.1 seconds.
		InvokeRepeating("setAnimation",0,4.1f);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void setAnimation(){
		animation.CrossFade(animations[Random.Range(0, animations.Length)]);

	}
}
