/*
 * Checks the game state and what survives a restart. GameManager keeps the game and sound states
 * and writes added coins through to saved prefs. Coins earned in a run are there at the next
 * start, and other prefs come back from disk only if Save was called.
 */
using UnityEngine;
using Xunit;

public class StateTests : Play
{
	[Fact]
	public void GameManagerKeepsTheStatesAndSavesAddedCoins()
	{
		GameManager manager = new GameManager();
		Assert.Equal(GameManager.GameState.MAINMENU, manager.GetCurrentGameState());
		manager.ChangeState(GameManager.SoundState.WALKSOUND, GameManager.GameState.GAMEPLAY);
		// Changing only the sound leaves the game state at GAMEPLAY.
		manager.ChangeState(GameManager.SoundState.RUNSOUND);
		Assert.Equal(GameManager.GameState.GAMEPLAY, manager.GetCurrentGameState());
		Assert.Equal(GameManager.SoundState.RUNSOUND, manager.GetSoundState());

		UserPrefs.totalCoins = 20;
		manager.AddCoins(50);
		// Reloading from the folder shows AddCoins saved the 70 itself, with no Save call.
		EngineHost.SetDataFolder(folder);
		Assert.Equal(70, UserPrefs.totalCoins);
	}

	[Fact]
	public void CoinsEarnedInARunAreThereAtTheNextStart()
	{
		Start("axis Vertical 1\nrun 3\n", "Episode01", "level=2");
		int earned = UserPrefs.totalCoins;
		Assert.True(earned > 0);
		Start("axis Vertical 1\nrun 3\n", "Episode01", "level=2");
		// Both runs are the same script, so the second run adds the same amount on top of the
		// first and the total doubles.
		Assert.Equal(2 * earned, UserPrefs.totalCoins);
	}

	[Fact]
	public void UserPrefsSurviveARestartOnlyWhenSaved()
	{
		Assert.Equal(1, UserPrefs.currentLevel);
		Assert.Equal(2, UserPrefs.accelerometerFactor);
		UserPrefs.currentLevel = 7;
		UserPrefs.currentVehicle = 3;
		UserPrefs.Save();
		// Changed after Save, so the reload brings back the saved 2.
		UserPrefs.accelerometerFactor = 1;
		EngineHost.SetDataFolder(folder);
		Assert.Equal(7, UserPrefs.currentLevel);
		Assert.Equal(3, UserPrefs.currentVehicle);
		Assert.Equal(2, UserPrefs.accelerometerFactor);
	}
}
