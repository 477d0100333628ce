/*
 * Caches the material color in Awake and writes it back every frame, so alpha changes become
 * visible.
 */
using UnityEngine;

public class fadeOutText : MonoBehaviour
{
	bool fadeIn;
	bool fadeOut;
	float maxAlpha = 1.0f;
	float minAlpha = 0.0f;
	float fadeSpeed = 0.01f;

	Color color;
	
	void Start ()
	{
		fadeOut = true;
	}
	
	void Awake ()
	{
		color = renderer.material.color;
	}
	
	void Update ()
	{	
		renderer.material.color = color;
	}
	
	void FadeOut ()
	{
		// Each call lowers alpha by 0.01, so 100 calls take it from 1 to 0.
		color.a -= fadeSpeed;
	}
}
