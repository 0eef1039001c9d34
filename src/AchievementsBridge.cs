/*
 * Turns a game key into an achievement id from GPGS_res and reports it through Unity's Social API
 * at 100 percent progress.
 */
using UnityEngine;

public static class AchievementsBridge
{
	public static void Unlock (string key)
	{
		string id = null;
		if (key == "Solitaire_FirstWin") id = GPGS_res.achievement_solitaire_beginner;
		if (key == "Solitaire_FifthWin") id = GPGS_res.achievement_solitaire_pro;
		if (key == "Checkers_FirstWin") id = GPGS_res.achievement_rookie;
		if (key == "Checkers_Mastermind") id = GPGS_res.achievement_mid_level;
		if (key == "Checkers_Brutality") id = GPGS_res.achievement_pro;
		// Any other key leaves id null, so nothing is reported.
		if (id == null) return;

		Social.ReportProgress(id, 100, (bool success) => { });
	}
}
