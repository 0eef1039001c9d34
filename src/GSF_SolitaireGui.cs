/*
 * Handles the solitaire scene's buttons and the Escape key: it opens and closes the home menu,
 * options, pause, stats, game-over and notification panels, and it starts, redeals and undoes
 * games. Settings and statistics live on SR.GSF_Solitaire, and each change is saved with
 * SaveValues. Game actions go through CardManager when SR.GSM_Solitaire.newSystem is true, and
 * through GSF_Solitaire and CardSpawner otherwise. Opening a panel sets BonusReducerMultiplier to
 * 0, and resuming or closing the notification sets it back to 1. The score box and the home menu
 * fade the objects tagged "fadeObjects" out and in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using LitJson;

public class GSF_SolitaireGui : MonoBehaviour {
	/// <summary>
	/// Reference hub that every call into other scripts goes through; Start looks it up on the
	/// object named Scripts_Reference if the inspector left it empty.
	/// </summary>
	public SR SR;
	/// <summary>
	/// Both card arrays are indexed 0 to 51 by the appearance code, so each must hold at least 52
	/// sprites.
	/// </summary>
	public tk2dSprite[] CardsFront;
	public tk2dSprite[] CardsBack;
	public GameObject HomeMenu;
	public GameObject OptionsScreen;
	public GameObject PauseScreen;
	public GameObject StatsScreen;
	public GameObject Notification;
	public GameObject ResetStatsNotification;
	public GameObject QuitGameNotification;
	/// <summary>
	/// Markers moved onto the chosen back and front buttons; BtnDealSolitaire reads their local
	/// positions to decide whether to reselect.
	/// </summary>
	public Transform Check_1, Check_2;
	public GameObject GameoverScreen;

	public GameObject StatsScreen1CardDrawtxt;
	public GameObject StatsScreen3CardDrawtxt;
	public tk2dSprite	btn1CardDrawArrow;
	public tk2dSprite	btn3CardDrawArrow;
	public tk2dTextMesh	oneCardDrawTxt;
	public tk2dTextMesh	twoCardDrawTxt;
	public tk2dSprite	objectOnetk2dSprite;
	public tk2dSprite	objectTwotk2dSprite;
	public tk2dSprite	objectThreetk2dSprite;
	public tk2dTextMesh	objectOneTextMesh;
	public tk2dTextMesh	objectTwoTextMesh;
	public tk2dTextMesh	objectThreeTextMesh;
	public tk2dTextMesh	objectFourTextMesh;

	public GameObject SoundEffectsOnBtn;
	public GameObject SoundEffectsOffBtn;
	public GameObject MusicEffectsOnBtn;
	public GameObject MusicEffectsOffBtn;

	// Use this for initialization
	void Start () {
		if(SR == null) {
			SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}
	}

	// Update is called once per frame
	void Update () {
		// Unity also reports the Android back button as Escape, so one handler covers the keyboard
		// and the device.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			BackBtnPressed();
		}
	}

	/// <summary>
	/// Set once by BtnGoBackToHome and never cleared here, so repeated taps cannot start a second
	/// fade and scene load.
	/// </summary>
	private bool loadRequested;

	//to be called by game's back button on device
	public void BackBtnPressed() {
		// Checks run from the topmost overlay down, and only the first active panel is handled; a
		// notification open over the pause screen closes only the notification. With no panel and
		// no home menu it pauses, and on the home menu it passes "BackToStartScreen" to
		// GUI_btn_receiver_script.
		if (Notification.activeInHierarchy) {
			BtnNotificationCloseSolitaire ();
		} else if (ResetStatsNotification.activeInHierarchy) {
			BtnResetStatsNotificationClose ();
		} else if (QuitGameNotification.activeInHierarchy) {
			BtnQuitGameNotificationClose ();
		} else if (OptionsScreen.activeInHierarchy) {
			BtnResumeSolitaire ();
		} else if (StatsScreen.activeInHierarchy) {
			BtnResumeSolitaire ();
		} else if (PauseScreen.activeInHierarchy) {
			BtnResumeSolitaire ();
		} else if (GameoverScreen.activeInHierarchy) {
			BtnHomeMenuSolitaire ();
		} else if (!HomeMenu.activeInHierarchy) {
			BtnPauseScreenSolitaire ();
		} else {
			SR.GUI_btn_receiver_script.initiate ("BackToStartScreen", null);
		}
	}

	private static System.Action po;

	/// <summary>
	/// Fills the seven text meshes under child 2 of StatsScreen in this order: played, wins,
	/// losses, win percent, current streak, best streak, best score. The child order in the scene
	/// must match.
	/// </summary>
	public void BtnStatsSolitaire() {
		StatsScreen.SetActive(true);
		// Both headers are hidden first so that only the one for the current mode shows; if
		// noOfCardsToDraw is neither 1 nor 3, neither header shows and the texts keep their old
		// values.
		StatsScreen1CardDrawtxt.SetActive(false);
		StatsScreen3CardDrawtxt.SetActive(false);
		
		if(SR.GSM_Solitaire.noOfCardsToDraw == 1) {
			StatsScreen1CardDrawtxt.SetActive(true);
			StatsScreen.transform.GetChild(2).GetChild(0).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.GamesPlayed);
			StatsScreen.transform.GetChild(2).GetChild(1).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.Wins);
			StatsScreen.transform.GetChild(2).GetChild(2).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.Losses);
			// The percentage is floored, so 7 wins in 9 games gives 700/9 = 77.8, shown as "77 %".
			// Zero games shows 0 and avoids dividing by zero.
			int currentWinsIntPercentage = SR.GSF_Solitaire.GamesPlayed > 0 ? Mathf.FloorToInt(SR.GSF_Solitaire.Wins * 100f / SR.GSF_Solitaire.GamesPlayed) : 0;
			StatsScreen.transform.GetChild(2).GetChild(3).GetComponent<tk2dTextMesh>().text = currentWinsIntPercentage + " %";
			StatsScreen.transform.GetChild(2).GetChild(4).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.CurrentStreak);
			StatsScreen.transform.GetChild(2).GetChild(5).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.BestStreak);
			StatsScreen.transform.GetChild(2).GetChild(6).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.BestScore);
		}
		
		if(SR.GSM_Solitaire.noOfCardsToDraw == 3) {
			StatsScreen3CardDrawtxt.SetActive(true);
			StatsScreen.transform.GetChild(2).GetChild(0).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.GamesPlayedSecondMode);
			StatsScreen.transform.GetChild(2).GetChild(1).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.WinsSecondMode);
			StatsScreen.transform.GetChild(2).GetChild(2).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.LossesSecondMode);
			int currentWinsIntPercentage = SR.GSF_Solitaire.GamesPlayedSecondMode > 0 ? Mathf.FloorToInt(SR.GSF_Solitaire.WinsSecondMode * 100f / SR.GSF_Solitaire.GamesPlayedSecondMode) : 0;
			StatsScreen.transform.GetChild(2).GetChild(3).GetComponent<tk2dTextMesh>().text = currentWinsIntPercentage + " %";
			// CurrentStreak has no separate field for the second mode, so both modes show the same
			// streak.
			StatsScreen.transform.GetChild(2).GetChild(4).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.CurrentStreak);
			StatsScreen.transform.GetChild(2).GetChild(5).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.BestStreakSecondMode);
			StatsScreen.transform.GetChild(2).GetChild(6).GetComponent<tk2dTextMesh>().text = SR.GF_script.FormattedNumber(SR.GSF_Solitaire.BestScoreSecondMode);
		}
		// Stops the bonus from counting down while the stats are open; BtnResumeSolitaire sets it
		// back to 1.
		SR.GSF_Solitaire.BonusReducerMultiplier = 0.0f;
	}

	/// <summary>
	/// Clears only the counters of the current draw mode, except that the shared CurrentStreak is
	/// cleared either way. It then saves, closes the confirmation and calls BtnStatsSolitaire so
	/// the panel shows the zeros.
	/// </summary>
	public void BtnResetStatsSolitaire() {
		if(SR.GSM_Solitaire.noOfCardsToDraw == 1) {
			SR.GSF_Solitaire.GamesPlayed = 0;
			SR.GSF_Solitaire.Wins = 0;
			SR.GSF_Solitaire.Losses = 0;
			SR.GSF_Solitaire.CurrentStreak = 0;
			SR.GSF_Solitaire.BestStreak = 0;
			SR.GSF_Solitaire.BestScore = 0;
		}
		if(SR.GSM_Solitaire.noOfCardsToDraw == 3) {
			SR.GSF_Solitaire.GamesPlayedSecondMode = 0;
			SR.GSF_Solitaire.WinsSecondMode = 0;
			SR.GSF_Solitaire.LossesSecondMode = 0;
			SR.GSF_Solitaire.CurrentStreak = 0;
			SR.GSF_Solitaire.BestStreakSecondMode = 0;
			SR.GSF_Solitaire.BestScoreSecondMode = 0;
		}
		SR.GSF_Solitaire.SaveValues();
		BtnResetStatsNotificationClose();
		BtnStatsSolitaire();
	}

	/// <summary>
	/// Stores 1, saves, swaps this button for the hide button linked in its GUI_tag_btn parameters,
	/// and deactivates the bonus text.
	/// </summary>
	public void BtnShowBonusSolitaire(GUI_tag_btn BtnScript) {
		SR.GSF_Solitaire.ShowBonusSavedIndex = 1;
		SR.GSF_Solitaire.SaveValues();
		BtnScript.transform.gameObject.SetActive(false);
		BtnScript.parameters.BtnHideBonusSolitaire.SetActive(true);
		SR.GSF_Solitaire.BonusTextMesh.gameObject.SetActive(false);
	}
	/// <summary>
	/// Mirror of BtnShowBonusSolitaire: stores 0, swaps back to the show button and reactivates the
	/// bonus text.
	/// </summary>
	public void BtnHideBonusSolitaire(GUI_tag_btn BtnScript) {
		SR.GSF_Solitaire.ShowBonusSavedIndex = 0;
		SR.GSF_Solitaire.SaveValues();
		BtnScript.transform.gameObject.SetActive(false);
		BtnScript.parameters.BtnShowBonusSolitaire.SetActive(true);
		SR.GSF_Solitaire.BonusTextMesh.gameObject.SetActive(true);
	}
		
	/// <summary>
	/// Puts the slot group at x = 0 and lays its six children out rightward.
	/// </summary>
	public void BtnLeftDealSolitaire(GUI_tag_btn BtnScript) {
		SR.GSF_Solitaire.LeftRightDealSavedIndex = 0;
		SR.GSF_Solitaire.SaveValues();
		BtnScript.transform.gameObject.SetActive(false);
		BtnScript.parameters.BtnRightDealSolitaire.SetActive(true);
		SR.GSF_Solitaire.Slots.GetChild(0).localPosition = new Vector3(0, 0, 0);
		float offset = 0;
		// The offset applies from the third slot on, which leaves a gap after the first two: x =
		// 0, 2.5, 7.5, 10, 12.5, 15.
		for(int i = 0; i < 6; i++) {
			if(i == 2) {
				offset = 2.5f;
			}
			SR.GSF_Solitaire.Slots.GetChild(0).GetChild(i).localPosition = new Vector3(i * 2.5f + offset, 0, 0);
		}
	}
	/// <summary>
	/// Mirror of the left layout: the group moves to x = 15 and the children go negative (0, -2.5,
	/// -7.5, -10, -12.5, -15), so they span the same range in reverse.
	/// </summary>
	public void BtnRightDealSolitaire(GUI_tag_btn BtnScript) {
		SR.GSF_Solitaire.LeftRightDealSavedIndex = 1;
		SR.GSF_Solitaire.SaveValues();
		BtnScript.transform.gameObject.SetActive(false);
		BtnScript.parameters.BtnLeftDealSolitaire.SetActive(true);
		SR.GSF_Solitaire.Slots.GetChild(0).localPosition = new Vector3(15, 0, 0);
		float offset = 0;
		for(int i = 0; i < 6; i++) {
			if(i == 2) {
				offset = -2.5f;
			}
			SR.GSF_Solitaire.Slots.GetChild(0).GetChild(i).localPosition = new Vector3(i * -2.5f + offset, 0, 0);
		}
	}

	/// <summary>
	/// Button indices start at 1, so child index - 1 is the button. The old choice is dimmed to
	/// grey (0.686) and the new one turned white, the index is saved, and the check marker is moved
	/// onto the button and shifted -2 on its local z.
	/// </summary>
	public void BtnSelectCardAppearanceSolitaire(GUI_tag_btn BtnScript) {
		if(BtnScript.type == "back") {
			OptionsScreen.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(SR.GSF_Solitaire.CardBackFaceSavedIndex - 1).GetComponent<GUI_tag_btn>().child_transformtk2dSprite.color = new Color(0.686f, 0.686f, 0.686f);
			SR.GSF_Solitaire.CardBackFaceSavedIndex = BtnScript.index;
			OptionsScreen.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(SR.GSF_Solitaire.CardBackFaceSavedIndex - 1).GetComponent<GUI_tag_btn>().child_transformtk2dSprite.color = new Color(1, 1, 1);
			SR.GSF_Solitaire.SaveValues();
			Check_1.position = BtnScript.transform.position;
			Check_1.Translate(0, 0, -2);

			int currentSelectedSpriteIndex = BtnScript.index;
			// The int overload of Random.Range excludes its maximum, so this picks one of backs 1
			// to 9. The saved index stays 10, so the random choice is kept for later deals.
			if(currentSelectedSpriteIndex == 10) { //this represents 10th button, which will be the random selector
				currentSelectedSpriteIndex = Random.Range(1, 10); //so select a randome card back appearance
			}

			for(int i = 0; i < 52; i ++) {
				// Every back uses the same sprite name, so all 52 cards change together.
				CardsBack[i].SetSprite("card_" + currentSelectedSpriteIndex);
			}

		}
		if(BtnScript.type == "front") {
			OptionsScreen.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(SR.GSF_Solitaire.CardFrontFaceSavedIndex - 1).GetComponent<GUI_tag_btn>().child_transformtk2dSprite.color = new Color(0.686f, 0.686f, 0.686f);
			SR.GSF_Solitaire.CardFrontFaceSavedIndex = BtnScript.index;
			OptionsScreen.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(SR.GSF_Solitaire.CardFrontFaceSavedIndex - 1).GetComponent<GUI_tag_btn>().child_transformtk2dSprite.color = new Color(1, 1, 1);
			SR.GSF_Solitaire.SaveValues();
			Check_2.position = BtnScript.transform.position;
			Check_2.Translate(0, 0, -2);

			// The saved index and Check_2 are already set for button 5 at this point. Swapping
			// BtnScript for one of the first four buttons (children 0 to 3) only changes which
			// index and sprite collection the cards load below.
			if(BtnScript.index == 5) { //this represents 5th button, which will be the random selector
				BtnScript = OptionsScreen.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(Random.Range(0, 4)).GetComponent<GUI_tag_btn>(); // so pick one of first four buttons
			}

			// Sprite names are "card_{index}_{suit}_{rank}", with the suit advancing after every
			// 13 ranks. For example, i = 13 gives suit 1 rank 0, and i = 51 gives suit 3 rank 12.
			int rankIndex = 0; int suitIndex = 0;
			for(int i = 0; i < 52; i ++) {
				CardsFront[i].SetSprite(BtnScript.parameters.CardFrontSpriteCollection, "card_" + BtnScript.index + "_" + suitIndex + "_"+ rankIndex);
				rankIndex ++;
				if(rankIndex == 13) {
					rankIndex = 0; suitIndex++;
				}
			}

		}
	}

	/// <summary>
	/// Returns to the home menu: closes the pause screen and the quit confirmation, stops the
	/// background music and fades the "fadeObjects" back in.
	/// </summary>
	public void BtnHomeMenuSolitaire() {
		HomeMenu.SetActive(true);
		PauseScreen.SetActive(false);
		BtnQuitGameNotificationClose();
		SR.sounds_script.StopBGMusic(3);

		GameObject[] fadeObjects = GameObject.FindGameObjectsWithTag("fadeObjects");
		for(int i = 0; i < fadeObjects.Length; i++) {
			SR.GF_script.opacityIncrease(fadeObjects[i], 4f);
		}
	}

	/// <summary>
	/// Switches the panel first, then runs the setup coroutine with the chosen draw count.
	/// </summary>
	public void btnPlaySolitare(int _noOfCardsToDraw) {
        SR.guiPanelsManager.switchPanel(2);
        StartCoroutine(BtnPlaySolitaire(_noOfCardsToDraw));
    }

	/// <summary>
	/// StartCoroutine runs DistributeInitialCards up to its first yield right away, before
	/// noOfCardsToDraw is assigned on the next line. In the else branch the draw count is not
	/// assigned at all. The work happens in the first frame; the trailing yield only makes this a
	/// coroutine.
	/// </summary>
	public IEnumerator BtnPlaySolitaire(int noOfCardsToDraw) {
		if(SR.GSM_Solitaire.newSystem) {//new version1.4
			SR.CardManager.StartCoroutine(SR.CardManager.DistributeInitialCards());
			SR.GSM_Solitaire.noOfCardsToDraw = noOfCardsToDraw;
		} else { //old version1
			SR.GSF_Solitaire.SendAllCardsToOffScreenDeck();
			SR.CardSpawner.SpawnCards();
		}

		HomeMenu.SetActive(false);
		SR.sounds_script.PlayBGMusic(3);

		yield return null;
	}

    /// <summary>
    /// Opening options pauses the bonus countdown, the same as the pause, stats and notification
    /// panels.
    /// </summary>
    public void BtnOptionsScreenSolitaire() {
		OptionsScreen.SetActive(true);
		SR.GSF_Solitaire.BonusReducerMultiplier = 0.0f;
	}

	public void BtnPauseScreenSolitaire() {
		// Pause is ignored while the start or game-over animation is running.
		if(!SR.GSF_Solitaire.GameStartAnimtionRunning && !SR.GSF_Solitaire.GameoverAnimtionRunning) {
			PauseScreen.SetActive(true);
			SR.GSF_Solitaire.BonusReducerMultiplier = 0.0f;
		}
	}
	public void BtnResumeSolitaire() {
        // When leaving options, the Recorded indices are brought up to date with the saved front
        // and back choices.
        if (OptionsScreen.activeInHierarchy) {
            if (SR.GSF_Solitaire.CardFrontFaceSavedIndex != SR.GSF_Solitaire.CardFrontFaceSavedIndexRecorded) {
                int x = SR.GSF_Solitaire.CardFrontFaceSavedIndex;
                if (x == 5) x = 0;
                SR.GSF_Solitaire.CardFrontFaceSavedIndexRecorded = SR.GSF_Solitaire.CardFrontFaceSavedIndex;
            }

            if (SR.GSF_Solitaire.CardBackFaceSavedIndex != SR.GSF_Solitaire.CardBackFaceSavedIndexRecorded) {
                int x = SR.GSF_Solitaire.CardBackFaceSavedIndex;
                if (x == 10) x = 0;
                SR.GSF_Solitaire.CardBackFaceSavedIndexRecorded = SR.GSF_Solitaire.CardBackFaceSavedIndex;
            }
        }

		// Closes all three panels together and lets the bonus count down again at full rate.
		OptionsScreen.SetActive(false);
		PauseScreen.SetActive(false);
		StatsScreen.SetActive(false);
		SR.GSF_Solitaire.BonusReducerMultiplier = 1.0f;
	}

	/// <summary>
	/// Redeals with the same branch as BtnPlaySolitaire but keeps the current draw count. It sets
	/// the streak to 0 and saves, so a new deal ends the streak.
	/// </summary>
	public void BtnDealSolitaire() {
		if(SR.GSM_Solitaire.newSystem) {//new version1.4
			SR.CardManager.StartCoroutine(SR.CardManager.DistributeInitialCards());
		} else { //old version1
			SR.GSF_Solitaire.SendAllCardsToOffScreenDeck();
			SR.CardSpawner.SpawnCards();
		}


		//reset stats Streak
		SR.GSF_Solitaire.CurrentStreak = 0;
		SR.GSF_Solitaire.SaveValues();
		//To make sure customizations are reverted
		BtnNotificationCloseSolitaire();

		// When Check_1 passes both local-position thresholds, the tenth back button (child 9) is
		// reselected, which picks a new random back for the new deal.
		if(Check_1.localPosition.x > 0.5f) {
			if(Check_1.localPosition.y < 0.3f) {
				BtnSelectCardAppearanceSolitaire(OptionsScreen.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(9).GetComponent<GUI_tag_btn>());
			}
		}
		if(Check_2.localPosition.x > 0.5f) {
			// When Check_2 is right of 0.5, the fifth front button (child 4) is reselected, which
			// picks a new random front.
			BtnSelectCardAppearanceSolitaire(OptionsScreen.transform.GetChild(1).GetChild(0).GetChild(1).GetChild(4).GetComponent<GUI_tag_btn>());
		}
	}

	/// <summary>
	/// Undo goes to CardManager or GSF_Solitaire, chosen by the same flag as dealing.
	/// </summary>
	public void BtnUndoSolitaire() {
		if(SR.GSM_Solitaire.newSystem) {//new version1.4
			SR.CardManager.Undo();	
		} else { //old version1
			SR.GSF_Solitaire.Undo();
		}
	}

	public void BtnScoreBoxSolitaire() {
		// Restarting by name stops a run already in progress so repeated taps don't overlap;
		// StopCoroutine with a string stops only coroutines started with that string.
		StopCoroutine("BtnScoreBoxSolitaireCoroutine");
		StartCoroutine("BtnScoreBoxSolitaireCoroutine");
	}

	/// <summary>
	/// Fades out, waits 0.25 s, swaps home menu child 1 for child 2 (the score box) and fades in.
	/// It always opens on the 1-card tab: its text is shown, its arrow is dimmed to 0.5 and the
	/// 3-card arrow is at full alpha.
	/// </summary>
	public IEnumerator BtnScoreBoxSolitaireCoroutine() {
		btn1CardDrawArrow.gameObject.SetActive(false);
		btn3CardDrawArrow.gameObject.SetActive(false);

		GameObject[] fadeObjects = GameObject.FindGameObjectsWithTag("fadeObjects");
		for(int i = 0; i < fadeObjects.Length; i++) {
			SR.GF_script.opacityReduce(fadeObjects[i], 8f, false);
		}
		yield return new WaitForSeconds(0.25f);
		HomeMenu.transform.GetChild(2).gameObject.SetActive(true);
		HomeMenu.transform.GetChild(1).gameObject.SetActive(false);
		HomeMenu.SetActive(true);
		// Searched again after the swap because FindGameObjectsWithTag returns only active
		// objects, so the newly shown children are now included.
		fadeObjects = GameObject.FindGameObjectsWithTag("fadeObjects");
		for(int i = 0; i < fadeObjects.Length; i++) {
			SR.GF_script.opacityIncrease(fadeObjects[i], 8f);
		}
		btn1CardDrawArrow.gameObject.SetActive(true);
		btn3CardDrawArrow.gameObject.SetActive(true);
		oneCardDrawTxt.gameObject.SetActive(true);
		twoCardDrawTxt.gameObject.SetActive(false);
		btn1CardDrawArrow.color = new Color (btn1CardDrawArrow.color.r, btn1CardDrawArrow.color.g, btn1CardDrawArrow.color.b, 0.5f);;
		btn3CardDrawArrow.color = new Color (btn3CardDrawArrow.color.r, btn3CardDrawArrow.color.g, btn3CardDrawArrow.color.b, 1f);;
	}

	public void Btn1CardDrawScores() {
		// An arrow's alpha serves as tab state: 1 means the tab can be selected, 0.5 means it is
		// current. The exact float compare holds because only the literals 0.5 and 1 are assigned
		// here.
		if(btn1CardDrawArrow.color.a == 1f) {
			oneCardDrawTxt.gameObject.SetActive(true);
			twoCardDrawTxt.gameObject.SetActive(false);
			btn1CardDrawArrow.color = new Color (btn1CardDrawArrow.color.r, btn1CardDrawArrow.color.g, btn1CardDrawArrow.color.b, 0.5f);;
			btn3CardDrawArrow.color = new Color (btn3CardDrawArrow.color.r, btn3CardDrawArrow.color.g, btn3CardDrawArrow.color.b, 1f);;
		}
	}
	public void Btn3CardDrawScores() {
		// twoCardDrawTxt is the text this handler shows for the 3-card tab.
		if(btn3CardDrawArrow.color.a == 1f) {
			oneCardDrawTxt.gameObject.SetActive(false);
			twoCardDrawTxt.gameObject.SetActive(true);
			btn1CardDrawArrow.color = new Color (btn1CardDrawArrow.color.r, btn1CardDrawArrow.color.g, btn1CardDrawArrow.color.b, 1f);;
			btn3CardDrawArrow.color = new Color (btn3CardDrawArrow.color.r, btn3CardDrawArrow.color.g, btn3CardDrawArrow.color.b, 0.5f);;
		}
	}

	/// <summary>
	/// Restarted by name for the same reason as BtnScoreBoxSolitaire.
	/// </summary>
	public void BtnScoreBoxCloseSolitaire() {
		StopCoroutine("BtnScoreBoxCloseSolitaireCoroutine");
		StartCoroutine("BtnScoreBoxCloseSolitaireCoroutine");
	}

	public IEnumerator BtnScoreBoxCloseSolitaireCoroutine() {
		btn1CardDrawArrow.gameObject.SetActive(false);
		btn3CardDrawArrow.gameObject.SetActive(false);

		GameObject[] fadeObjects = GameObject.FindGameObjectsWithTag("fadeObjects");
		for(int i = 0; i < fadeObjects.Length; i++) {
			SR.GF_script.opacityReduce(fadeObjects[i], 8f, false);
		}
		// The seven score objects are set to alpha 0 at once so they are invisible when the box is
		// hidden.
		objectOnetk2dSprite.color = new Color(objectOnetk2dSprite.color.r, objectOnetk2dSprite.color.g, objectOnetk2dSprite.color.b, 0f);
		objectTwotk2dSprite.color = new Color(objectTwotk2dSprite.color.r, objectTwotk2dSprite.color.g, objectTwotk2dSprite.color.b, 0f);
		objectThreetk2dSprite.color = new Color(objectThreetk2dSprite.color.r, objectThreetk2dSprite.color.g, objectThreetk2dSprite.color.b, 0f);
		objectOneTextMesh.color = new Color(objectOneTextMesh.color.r, objectOneTextMesh.color.g, objectOneTextMesh.color.b, 0f);
		objectTwoTextMesh.color = new Color(objectTwoTextMesh.color.r, objectTwoTextMesh.color.g, objectTwoTextMesh.color.b, 0f);
		objectThreeTextMesh.color = new Color(objectThreeTextMesh.color.r, objectThreeTextMesh.color.g, objectThreeTextMesh.color.b, 0f);
		objectFourTextMesh.color = new Color(objectFourTextMesh.color.r, objectFourTextMesh.color.g, objectFourTextMesh.color.b, 0f);

		yield return new WaitForSeconds(0.25f);
		// Reverses the opening swap: the score box child is hidden and child 1 comes back before
		// the fade-in.
		HomeMenu.transform.GetChild(2).gameObject.SetActive(false);
		HomeMenu.transform.GetChild(1).gameObject.SetActive(true);
		fadeObjects = GameObject.FindGameObjectsWithTag("fadeObjects");
		for(int i = 0; i < fadeObjects.Length; i++) {
			SR.GF_script.opacityIncrease(fadeObjects[i], 8f);
		}
		btn1CardDrawArrow.gameObject.SetActive(true);
		btn3CardDrawArrow.gameObject.SetActive(true);

	}

	public void BtnNotificationSolitaire() {
		Notification.SetActive(true);
		SR.GSF_Solitaire.BonusReducerMultiplier = 0.0f;
	}
	/// <summary>
	/// Sets the multiplier to 1 even if another panel is still open under the notification.
	/// </summary>
	public void BtnNotificationCloseSolitaire() {
		Notification.SetActive(false);
		SR.GSF_Solitaire.BonusReducerMultiplier = 1.0f;
	}

	public void BtnResetStatsNotification() {
		ResetStatsNotification.SetActive(true);
	}
	public void BtnResetStatsNotificationClose() {
		ResetStatsNotification.SetActive(false);
	}

	public void BtnQuitGameNotification() {
		// When Bonus is exactly 50000, the confirmation is skipped and the player goes straight
		// home.
		if(SR.GSF_Solitaire.Bonus == 50000) {
			BtnHomeMenuSolitaire();
		} else {
			QuitGameNotification.SetActive(true);
		}
	}
	public void BtnQuitGameNotificationClose() {
		QuitGameNotification.SetActive(false);
	}

	/// <summary>
	/// The two sound buttons swap visibility. Pressing "On" passes 0 to SoundEffectsOnOff and
	/// stores 1; "Off" does the reverse.
	/// </summary>
	public void BtnSoundEffectsOn() {
		SoundEffectsOffBtn.SetActive(true);
		SoundEffectsOnBtn.SetActive(false);
		SR.sounds_script.SoundEffectsOnOff(0);
		PlayerPrefs.SetInt("soundEffectStatus", 1);
	}
	public void BtnSoundEffectsOff() {
		SoundEffectsOffBtn.SetActive(false);
		SoundEffectsOnBtn.SetActive(true);
		SR.sounds_script.SoundEffectsOnOff(1);
		PlayerPrefs.SetInt("soundEffectStatus", 0);
	}

	/// <summary>
	/// The music state is saved under "activeBgMusic": 99 after this button stops the music, and 1
	/// after BtnMusicEffectsOff restarts it.
	/// </summary>
	public void BtnMusicEffectsOn() {
		MusicEffectsOffBtn.SetActive(true);
		MusicEffectsOnBtn.SetActive(false);
		SR.sounds_script.StopBGMusic(3);
		PlayerPrefs.SetInt("activeBgMusic", 99);
	}
	public void BtnMusicEffectsOff() {
		MusicEffectsOffBtn.SetActive(false);
		MusicEffectsOnBtn.SetActive(true);
		PlayerPrefs.SetInt("activeBgMusic", 1);
		SR.sounds_script.PlayBGMusic(0.3f);
	}

	public void BtnGoBackToHome() {
        if (loadRequested) {
            return;
        }
        loadRequested = true;
        // The "home" scene loads only from the fade's completion callback, after blackoutSprite
        // has faded in.
        AnimationsLibrary.ins.fadeIn(SR.GSF_Solitaire.blackoutSprite, 1, AnimationsLibrary.ins.easeIn, () => {
            SceneManager.LoadScene("home");
        });
    }
}
