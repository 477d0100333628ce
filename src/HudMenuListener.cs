using UnityEngine;

/// <summary>
/// The HUD: the health bar (tagged HealthBar), the extra-score message (tagged Thumb) and the level
/// clock, which ends a run still in gameplay once the level's time is up.
/// </summary>
public class HudMenuListener : MonoBehaviour
{
	/// <summary>Bars of health left; a full bar is 5.</summary>
	public int BarCounter = 5;
	public string extraScore;

	void Start ()
	{
		Invoke("TimeOver", Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1]);
	}

	public void SetHealthBar(int bars)
	{
		BarCounter = bars;
	}

	public void SetExtraScore(string score)
	{
		extraScore = score;
		Debug.Log("HUD: " + score);
	}

	void TimeOver()
	{
		if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY && !Constants.timedOut)
		{
			Constants.timedOut = true;
			GameObject.FindGameObjectWithTag("Player").GetComponent<Wheels4Control>().gameEnd();
		}
	}
}
