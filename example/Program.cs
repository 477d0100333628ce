/*
 * Drives a scene from the command line: the options after the scene name pick level, control
 * scheme, whip mode and platform, and Scenes.Load builds the scene and runs its first frame. Each
 * input line then changes EngineHost's input state, steps frames, or sends a message to a named
 * object. Input set by axis, key, tap or tilt is read by scripts during the frames a later run
 * command steps. After input ends, it saves PlayerPrefs and prints state read back from the game's
 * statics and scene objects.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- SCENE [level=N] [control=1|2] [whip=1] [platform=NAME]
/// Loads the scene, then reads commands from standard input, one a line:
///   run SECONDS · axis NAME VALUE · key NAME · tap · tilt X Y Z · send OBJECT MESSAGE
/// and prints a summary at the end.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: SCENE [level=N] [control=1|2] [whip=1] [platform=NAME]   (SCENE: " + Constants.SCENE_EPISODE1 + " or " + Constants.SCENE_MENU + ")");
			return 2;
		}
		int level = 1, control = 2;
		bool whip = false;
		RuntimePlatform? platform = null;
		// Each option is NAME=VALUE. An option without '=' fails on pair[1], an unknown name
		// throws, and a bad number or platform name throws from Parse, all before any scene is
		// loaded.
		foreach (string option in args[1..])
		{
			string[] pair = option.Split('=');
			if (pair[0] == "level") level = int.Parse(pair[1]);
			else if (pair[0] == "control") control = int.Parse(pair[1]);
			else if (pair[0] == "whip") whip = pair[1] == "1";
			else if (pair[0] == "platform") platform = Enum.Parse<RuntimePlatform>(pair[1]);
			else throw new ArgumentException("unknown option " + option);
		}
		Scenes.Load(args[0], level, control, platform, whip);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries lets words be separated by several spaces, and a blank line is
			// skipped. A command missing its arguments throws IndexOutOfRangeException and ends
			// the program.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
				case "run": EngineHost.Run(Number(words[1])); break;
				case "axis": EngineHost.SetAxis(words[1], Number(words[2])); break;
				case "key": EngineHost.PressKey(words[1]); break;
				case "tap": EngineHost.Tap(); break;
				case "tilt": EngineHost.SetAcceleration(new Vector3(Number(words[1]), Number(words[2]), Number(words[3]))); break;
				case "send":
					GameObject target = GameObject.Find(words[1]);
					if (target == null) Console.WriteLine("no active object named " + words[1]);
					else target.SendMessage(words[2]);
					break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		// The input has ended: the player quits, and Unity writes PlayerPrefs to disk on quitting.
		PlayerPrefs.Save();

		Console.WriteLine("== summary ==");
		Console.WriteLine("game state: " + SingeltonBase<GameManager>.Instance.GetCurrentGameState());
		Console.WriteLine("sound state: " + SingeltonBase<GameManager>.Instance.GetSoundState());
		Console.WriteLine("coins: " + UserPrefs.totalCoins);
		if (args[0] == Constants.SCENE_MENU)
		{
			Console.WriteLine("grid x: " + GameObject.Find("Grid").transform.position.x.ToString("0.00", CultureInfo.InvariantCulture));
			Console.WriteLine("page: " + LevelScrollButtons.currentState1);
			Console.WriteLine("next arrow shown: " + (GameObject.Find("ArrowNext") != null));
			Console.WriteLine("previous arrow shown: " + (GameObject.Find("ArrowPrevious") != null));
		}
		else
		{
			// Episode and level are 1-based in UserPrefs, hence the -1: episode 1, level 3 reads
			// [0, 2].
			Console.WriteLine("targets left: " + Constants.totalFoodPerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1]);
			Console.WriteLine("escaped civilians: " + Constants.CivilianEscape);
			Console.WriteLine("health bar: " + GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HudMenuListener>().BarCounter);
			Console.WriteLine("last HUD message: " + GameObject.FindGameObjectWithTag("Thumb").GetComponent<HudMenuListener>().extraScore);
		}
		Console.WriteLine("script exceptions: " + EngineHost.ExceptionCount);
		return 0;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under any locale, including those that write a
	/// comma as the decimal separator.
	/// </summary>
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
