using System.Collections;
using System.IO;
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
	private int count;
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown("k")){
			// ReadPixels needs the finished frame, so the capture runs in a coroutine that waits
			// for end of frame.
			StartCoroutine(ScreenshotEncode());
		}

	}

	// create a coroutine
	IEnumerator ScreenshotEncode()
	{
		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		
		// create a texture to pass to encoding
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		//Grab the screenshot
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		
		// wait a frame and then continue
		yield return 0;
		
		// create new file and write to it.
		byte[] bytes = texture.EncodeToPNG();
		Directory.CreateDirectory(Application.dataPath + "/Desktop");
		File.WriteAllBytes(Application.dataPath + "/Desktop/testscreen-" + count + ".png", bytes);
		// count restarts at zero for each instance, so a new session reuses earlier file names.
		count++;
		
		// cleanup
		DestroyObject(texture);
	}
	
}
