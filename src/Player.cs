/*
 * Keeps the player's progress in static fields mirrored to PlayerPrefs keys of the same names,
 * while per-level star counts live only in PlayerPrefs. The fields are read a single time, so
 * later PlayerPrefs changes, such as a host clearing them, never reach the fields, and a following
 * Save writes the old field values back. Stars bypass the fields: AddStars writes its key straight
 * away, and GetAllStars reads every level's key on each call.
 */
using UnityEngine;

/// <summary>
/// The saved progress, coins and deck. Each value is read from PlayerPrefs under its own name when
/// Player is first used, so a missing key reads 0; Save writes them all back.
/// </summary>
public static class Player {

	// Levels 1–100 under Levels/, 101–150 under Levels_Pack1/.
	public static int totalLevels = 150;

	public static int levelSelected = PlayerPrefs.GetInt("levelSelected");
	public static int lastLevel = PlayerPrefs.GetInt("lastLevel");
	public static int lvlsPassed = PlayerPrefs.GetInt("lvlsPassed");
	// The coins.
	public static int bonusfeature1 = PlayerPrefs.GetInt("bonusfeature1");
	public static int bonusSlot = PlayerPrefs.GetInt("bonusSlot");
	public static int bonusWord1 = PlayerPrefs.GetInt("bonusWord1");

	public static int deckSlot1 = PlayerPrefs.GetInt("deckSlot1");
	public static int deckSlot2 = PlayerPrefs.GetInt("deckSlot2");
	public static int deckSlot3 = PlayerPrefs.GetInt("deckSlot3");
	public static int deckSlot4 = PlayerPrefs.GetInt("deckSlot4");

	public static int ball2 = PlayerPrefs.GetInt("ball2");
	public static int ball3 = PlayerPrefs.GetInt("ball3");
	public static int ball4 = PlayerPrefs.GetInt("ball4");
	public static int ball5 = PlayerPrefs.GetInt("ball5");
	public static int ball6 = PlayerPrefs.GetInt("ball6");
	public static int ball7 = PlayerPrefs.GetInt("ball7");
	public static int ball8 = PlayerPrefs.GetInt("ball8");

	/// <summary>
	/// Writes every field, so any of these keys changed in PlayerPrefs since the fields were read
	/// is overwritten.
	/// </summary>
	public static void Save(){
		PlayerPrefs.SetInt("levelSelected", levelSelected);
		PlayerPrefs.SetInt("lastLevel", lastLevel);
		PlayerPrefs.SetInt("lvlsPassed", lvlsPassed);
		PlayerPrefs.SetInt("bonusfeature1", bonusfeature1);
		PlayerPrefs.SetInt("bonusSlot", bonusSlot);
		PlayerPrefs.SetInt("bonusWord1", bonusWord1);
		PlayerPrefs.SetInt("deckSlot1", deckSlot1);
		PlayerPrefs.SetInt("deckSlot2", deckSlot2);
		PlayerPrefs.SetInt("deckSlot3", deckSlot3);
		PlayerPrefs.SetInt("deckSlot4", deckSlot4);
		PlayerPrefs.SetInt("ball2", ball2);
		PlayerPrefs.SetInt("ball3", ball3);
		PlayerPrefs.SetInt("ball4", ball4);
		PlayerPrefs.SetInt("ball5", ball5);
		PlayerPrefs.SetInt("ball6", ball6);
		PlayerPrefs.SetInt("ball7", ball7);
		PlayerPrefs.SetInt("ball8", ball8);
		PlayerPrefs.Save();
	}

	public static int GetStars(int level){
		return PlayerPrefs.GetInt("stars" + level);
	}

	/// <summary>
	/// Replaces the level's count rather than adding to it: AddStars(3,2) after AddStars(3,3)
	/// leaves 2.
	/// </summary>
	public static void AddStars(int level, int stars){
		PlayerPrefs.SetInt("stars" + level, stars);
	}

	/// <summary>
	/// Sums levels 1 to totalLevels only, and a level never saved reads 0. Example: 3 stars on
	/// level 1 and 2 on level 150 give 5.
	/// </summary>
	public static int GetAllStars(){
		int all = 0;
		for (int i = 1; i <= totalLevels; i++) {
			all += GetStars(i);
		}
		return all;
	}
}
