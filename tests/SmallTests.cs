/*
 * Covers single-purpose behaviours. Pressing k writes a screenshot file that is read back and
 * checked. The saved vehicle choice sets the bull's texture, and animated props turn, scroll, fade
 * or face their targets. The two blood effects destroy themselves on different timers.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SmallTests : Play
{
	[Fact]
	public void KSavesAPngScreenshot()
	{
		Level(2);
		EngineHost.PressKey("k");
		Run(0.1f);
		byte[] png = File.ReadAllBytes(Path.Combine(Application.dataPath, "Desktop", "testscreen-0.png"));
		// The file must start with the fixed eight-byte PNG signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
		// Bytes 16 to 19 are read as a big-endian integer. After the 8-byte signature and the
		// first chunk's 4-byte length and 4-byte type, this is where the PNG format keeps the
		// image width.
		Assert.Equal(Screen.width, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
	}

	[Fact]
	public void SmallBehaviours()
	{
		UserPrefs.currentVehicle = 4;
		UserPrefs.Save();
		Level(2);
		VehicleSwitch skin = Bull.GetComponent<VehicleSwitch>();
		// Saved vehicle 4 gives the bull vehicle2Texture.
		Assert.Same(skin.vehicle2Texture, Bull.renderer.material.mainTexture);

		Vector3 windmill = Find("Windmill").transform.forward;
		Find("LevelText").SendMessage("FadeOut");
		// FadeOut is sent twice, and alpha still falls only to 0.98 in a second, so the second
		// message does not speed the fade.
		Find("LevelText").SendMessage("FadeOut");
		Run(1);
		// A dot of 0 means the windmill has turned 90 degrees in one second.
		Assert.Equal(0, Vector3.Dot(windmill, Find("Windmill").transform.forward), 3);
		Assert.Equal(1.02f, Find("Water").renderer.material.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(0.98f, Find("LevelText").renderer.material.color.a, 3);
		Vector3 toBull = (Bull.transform.position - Find("Statue").transform.position).normalized;
		Assert.Equal(1, Vector3.Dot(toBull, Find("Statue").transform.forward), 3);
		Vector3 toCamera = Camera.main.transform.position - Find("Billboard").transform.position;
		// Height is dropped, so only the billboard's turn about the vertical has to face the
		// camera.
		toCamera.y = 0;
		Assert.Equal(1, Vector3.Dot(toCamera.normalized, Find("Billboard").transform.forward), 3);

		GameObject splat = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BloodSplat"), Vector3.zero, Quaternion.identity);
		GameObject crush = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BloodCrush"), Vector3.zero, Quaternion.identity);
		Run(0.7f);
		Assert.True(splat == null);
		Assert.False(crush == null);
		Run(0.35f);
		// The splat is gone by 0.7 s; the crush outlasts it and is gone by 1.05 s.
		Assert.True(crush == null);
	}
}
