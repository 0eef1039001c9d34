/*
 * Keeps the checkers win and loss counters, loading all five from PlayerPrefs on Start and writing
 * them all back after each update or reset. The gameplay code calls updateStats at game end and
 * increments gamesPLayed directly, and that increment is saved only with the next save.
 * renderStats derives the win percentage and shows every value in its text mesh.
 */
using UnityEngine;

public class checkersStatsManager : MonoBehaviour {

	public int gamesPLayed;
	public int gamesWon, gamesLost;
	public int winPercent;
	public int currentStreak;
	public int bestStreak;

	public tk2dTextMesh gamesPlayedMesh;
	public tk2dTextMesh gamesWonMesh, gamesLostMesh;
	public tk2dTextMesh winPercentMesh;
	public tk2dTextMesh currentStreakMesh, bestStreakMesh;

	string gamesPlayed_key = "checkers_gamesPlayed_key";
	string gamesWon_key = "checkers_gamesWon_key";
	string gamesLost_key = "checkers_gamesLost_key";
	string currentStreak_key = "checkers_currentStreak_key";
	string bestStreak_key = "checkers_bestStreak_key";

	void saveStats () {
		PlayerPrefs.SetInt (gamesPlayed_key, gamesPLayed);
		PlayerPrefs.SetInt (gamesWon_key, gamesWon);
		PlayerPrefs.SetInt (gamesLost_key, gamesLost);
		PlayerPrefs.SetInt (currentStreak_key, currentStreak);
		PlayerPrefs.SetInt (bestStreak_key, bestStreak);
	}

	void loadStats () {
		gamesPLayed = PlayerPrefs.GetInt (gamesPlayed_key);
		gamesWon = PlayerPrefs.GetInt (gamesWon_key);
		gamesLost = PlayerPrefs.GetInt (gamesLost_key);
		currentStreak = PlayerPrefs.GetInt (currentStreak_key);
		bestStreak = PlayerPrefs.GetInt (bestStreak_key);
	}

	void Start () {		loadStats ();	}

	/// <summary>
	/// A win extends currentStreak and may raise bestStreak, while a loss resets the streak to
	/// zero; gamesPLayed is not changed here.
	/// </summary>
	public void updateStats (bool won) {

		if (won) {
			gamesWon++;
		} else {
			gamesLost++;
		}

		if (won) {
			currentStreak++;
			if (currentStreak > bestStreak) {
				bestStreak = currentStreak;			}
		} else {
			currentStreak = 0;		}
		saveStats ();
	}

	public void resetStats () {
		gamesPLayed = 0;
		gamesWon = 0;
		gamesLost = 0;
		currentStreak = 0;
		bestStreak = 0;
		saveStats ();
	}

	public void renderStats () {
		// Floors the percentage, so 2 wins in 3 games shows 66; with zero games it shows 0 instead
		// of dividing by zero.
		winPercent = gamesPLayed > 0 ? Mathf.FloorToInt (gamesWon * 100f / gamesPLayed) : 0;
		gamesPlayedMesh.text = gamesPLayed.ToString ();
		gamesWonMesh.text = gamesWon.ToString ();
		gamesLostMesh.text = gamesLost.ToString ();
		winPercentMesh.text = winPercent + " %";
		currentStreakMesh.text = currentStreak.ToString ();
		bestStreakMesh.text = bestStreak.ToString ();
	}
}
