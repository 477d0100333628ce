using UnityEngine;

/// <summary>
/// The player's settings and progress, kept in PlayerPrefs; Save writes them to disk.
/// </summary>
public static class UserPrefs
{
	/// <summary>1-based.</summary>
	public static int currentEpisode
	{
		get { return PlayerPrefs.GetInt("currentEpisode", 1); }
		set { PlayerPrefs.SetInt("currentEpisode", value); }
	}

	/// <summary>1-based.</summary>
	public static int currentLevel
	{
		get { return PlayerPrefs.GetInt("currentLevel", 1); }
		set { PlayerPrefs.SetInt("currentLevel", value); }
	}

	public static int currentVehicle
	{
		get { return PlayerPrefs.GetInt("currentVehicle", 0); }
		set { PlayerPrefs.SetInt("currentVehicle", value); }
	}

	/// <summary>1 steers by tilt, 2 by the joystick.</summary>
	public static int accelerometerFactor
	{
		get { return PlayerPrefs.GetInt("accelerometerFactor", 2); }
		set { PlayerPrefs.SetInt("accelerometerFactor", value); }
	}

	public static int totalCoins
	{
		get { return PlayerPrefs.GetInt("totalCoins", 0); }
		set { PlayerPrefs.SetInt("totalCoins", value); }
	}

	public static bool isAttackInstructions
	{
		get { return PlayerPrefs.GetInt("isAttackInstructions", 1) == 1; }
		set { PlayerPrefs.SetInt("isAttackInstructions", value ? 1 : 0); }
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
