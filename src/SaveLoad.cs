using System;
using UnityEngine;

/// <summary>
/// The progress lives where the first menu (menu.cs) reads and resets it: the PlayerPrefs key
/// "<level name>_done", 1 once the level is won, 0 or absent before.
/// </summary>
[Serializable]
public class SaveLoad
{
	// Ready before any Load, since a level can be the first scene.
	public static Game savedGame = new Game();

	public static void Load()
	{
		// Each question reads PlayerPrefs itself, so there is nothing to read ahead.
		savedGame = new Game();
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}

[Serializable]
public class Game
{
	public virtual bool IsLevelWon(string levelName)
	{
		return PlayerPrefs.GetInt(levelName + "_done") != 0;
	}

	public virtual void WinLevel(string levelName)
	{
		PlayerPrefs.SetInt(levelName + "_done", 1);
	}
}
