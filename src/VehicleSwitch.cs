using UnityEngine;

public class VehicleSwitch : MonoBehaviour {
	
	public Texture vehicle1Texture;
	public Texture vehicle2Texture;
	public Texture vehicle3Texture;
	// Use this for initialization
	void Start () {
		// Only vehicles 3, 4 and 5 swap textures; every other value keeps the material's existing
		// texture.
		switch(UserPrefs.currentVehicle){
			case 3 :
				renderer.material.mainTexture = vehicle1Texture;
			break;
			
			case 4 :
				renderer.material.mainTexture = vehicle2Texture;
			break;
			
			case 5 :
				renderer.material.mainTexture = vehicle3Texture;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
