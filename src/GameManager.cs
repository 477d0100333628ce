using UnityEngine;

/// <summary>
/// Keeps the game state and the sound state the scripts ask for. No audio device exists here, so a
/// sound state is only kept.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum GameState { MAINMENU, GAMEPLAY, CAMERAROTATION, CRASHED, TIMEOVER, LEVELCOMPLETE }

	public enum SoundState
	{
		NONE, BGSOUND, BLASTSOUND, BUFALLOSOUND, DEERSOUND, HELPSOUND, HOOFSOUND, LEVELFAILSOUND,
		LEVELSUCCESSSOUND, METALSOUND, MOWSOUND, RUNSOUND, SCREAMSOUND, SPARKSOUND, TREEFALLINGSOUND,
		VEHICLECOLLISION, WALKSOUND, WATERSOUND, ZEBRASOUND
	}

	GameState gameState = GameState.MAINMENU;
	SoundState soundState = SoundState.NONE;

	public GameState GetCurrentGameState()
	{
		return gameState;
	}

	public SoundState GetSoundState()
	{
		return soundState;
	}

	public void ChangeState(SoundState sound)
	{
		soundState = sound;
	}

	public void ChangeState(SoundState sound, GameState state)
	{
		soundState = sound;
		if (gameState != state)
		{
			Debug.Log("GameState " + gameState + " -> " + state);
		}
		gameState = state;
	}

	public void AddCoins(int coins)
	{
		UserPrefs.totalCoins += coins;
		UserPrefs.Save();
	}
}
