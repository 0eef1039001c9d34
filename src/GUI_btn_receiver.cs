/*
 * Maps button names to actions in the solitaire game. A caller passes a name and, optionally, the
 * button's transform; the GUI_tag_btn on that transform supplies the sound flag, the index and the
 * parameters that several branches use. Two names work in any mode, while the rest run only when
 * the Solitaire flag is set and a button script is known.
 */
using UnityEngine;

public class GUI_btn_receiver : MonoBehaviour {

public SR SR;

public bool StartScene;
public bool Solitaire;
public bool checkers;

void Start(){//		SCRIPTS REFERENCE
	if(SR==null){
		SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
	}
}

GUI_tag_btn BtnScript;
/// <summary>
/// BtnScript is replaced only when a transform is given, so a call without one keeps the script
/// from the last call that passed a transform.
/// </summary>
public void initiate(string btn_name,Transform btn_transform = null){

	if(btn_transform!=null){
		BtnScript = btn_transform.GetComponent<GUI_tag_btn>();
	}

	// ForceScaleToOne and BackToStartScreen run before the Solitaire and button-script checks, so
	// they act in any mode.
	if(btn_name == "ForceScaleToOne"){
		SR.GSF_Solitaire.ForceScaleToOne(btn_transform);
	}

	if(btn_name == "BackToStartScreen"){
		SR.GSF_SolitaireGui.BtnGoBackToHome();
	}
	

	if(BtnScript!=null && Solitaire){

		// Whatever the name, the shared button sound plays first whenever the button's PlaySound
		// is set.
		if(BtnScript.PlaySound){
			SR.sounds_script.play("common/button");
		}

		if(btn_name=="FingerOnCardTrue"){
			BtnScript.parameters.Card.FingerOnCardTrue();
		}

		if(btn_name=="FingerOnCardFalse"){
			BtnScript.parameters.Card.FingerOnCardFalse(true);
		}

		if(btn_name=="PlaceCardErrorCorrection"){
			SR.CardSpawner.PlaceCardErrorCorrection(btn_transform);
		}

		if(btn_name=="RearrangeAllGrabCards"){
			// Expects a Card component on the button's own transform.
			Card CardScript = btn_transform.GetComponent<Card>();
			SR.GSF_Solitaire.RearrangeAllGrabCards(CardScript,true,false);
		}



		// Deal, undo, options, pause and stats are ignored while the game-start or game-over
		// animation is running.
		if(!SR.GSF_Solitaire.GameoverAnimtionRunning && !SR.GSF_Solitaire.GameStartAnimtionRunning){
						
			if(btn_name == "BtnDealSolitaire"){
				SR.GSF_SolitaireGui.BtnDealSolitaire();
				SR.GSF_SolitaireGui.BtnNotificationCloseSolitaire();
			}

			if(btn_name=="BtnUndoSolitaire"){
				SR.GSF_SolitaireGui.BtnUndoSolitaire();
			}


			if(btn_name == "BtnOptionsSolitaire"){
				SR.GSF_SolitaireGui.BtnOptionsScreenSolitaire();
				SR.sounds_script.play("common/hud_click_1");
			}		

			if(btn_name=="BtnPauseSolitaire"){			
				SR.GSF_SolitaireGui.BtnPauseScreenSolitaire();
				if(!SR.GSF_Solitaire.GameStartAnimtionRunning && !SR.GSF_Solitaire.GameoverAnimtionRunning){
					SR.sounds_script.play("common/hud_click_1");
				}

				
			}

			if(btn_name=="BtnStatsSolitaire"){			
				SR.GSF_SolitaireGui.BtnStatsSolitaire();
				SR.sounds_script.play("common/hud_click_1");
			}
			
		

		}

		if(btn_name=="BtnShuffleDeck"){				
			SR.GSF_Solitaire.BtnShuffleDeck();
		}
		

		if(btn_name=="BtnHomeMenuSolitaire"){
			SR.GSF_SolitaireGui.BtnHomeMenuSolitaire();
		}
		
		if(btn_name=="BtnPlaySolitaireGameOverScreen"){
			// Runs BtnPlaySolitaire as a coroutine on GSF_SolitaireGui and passes it
			// noOfCardsToDraw from GSM_Solitaire.
			SR.GSF_SolitaireGui.StartCoroutine(SR.GSF_SolitaireGui.BtnPlaySolitaire(SR.GSM_Solitaire.noOfCardsToDraw));
		}

		if(btn_name=="BtnPlaySolitaire"){
			// Passes the button's own index, so each play button sends a different value.
			SR.GSF_SolitaireGui.btnPlaySolitare(BtnScript.index);
		}

		if(btn_name=="BtnResumeSolitaire"){
		SR.GSF_SolitaireGui.BtnResumeSolitaire();
		}



		if(btn_name=="BtnSelectCardAppearanceSolitaire"){			
			SR.GSF_SolitaireGui.BtnSelectCardAppearanceSolitaire(BtnScript);			
		}

		if(btn_name=="BtnSelectCardAppearanceSolitaire"){			
			SR.GSF_SolitaireGui.BtnSelectCardAppearanceSolitaire(BtnScript);			
		}

		if(btn_name=="BtnLeftDealSolitaire"){			
			SR.GSF_SolitaireGui.BtnLeftDealSolitaire(BtnScript);			
		}

		if(btn_name=="BtnRightDealSolitaire"){			
			SR.GSF_SolitaireGui.BtnRightDealSolitaire(BtnScript);			
		}



		if(btn_name=="BtnShowBonusSolitaire"){			
			SR.GSF_SolitaireGui.BtnShowBonusSolitaire(BtnScript);			
		}

		if(btn_name=="BtnHideBonusSolitaire"){			
			SR.GSF_SolitaireGui.BtnHideBonusSolitaire(BtnScript);			
		}

		if(btn_name=="BtnResetStatsSolitaire"){			
			SR.GSF_SolitaireGui.BtnResetStatsSolitaire();
		}



		if(btn_name=="Btn1CardDrawScores"){			
			SR.GSF_SolitaireGui.Btn1CardDrawScores();			
		}

		if(btn_name=="Btn3CardDrawScores"){			
			SR.GSF_SolitaireGui.Btn3CardDrawScores();			
		}

		if(btn_name=="BtnNotificationCloseSolitaire"){			
			SR.GSF_SolitaireGui.BtnNotificationCloseSolitaire();
		}

		// Applies the same animation guard to this one name, and the click sound plays only when
		// the guard passes.
		if(!SR.GSF_Solitaire.GameoverAnimtionRunning && !SR.GSF_Solitaire.GameStartAnimtionRunning && btn_name=="BtnNotificationSolitaire"){			
			SR.GSF_SolitaireGui.BtnNotificationSolitaire();			
			SR.sounds_script.play("common/hud_click_1");
		}

		if(btn_name=="BtnQuitGameNotification"){			
			SR.GSF_SolitaireGui.BtnQuitGameNotification();			
		}

		if(btn_name=="BtnQuitGameNotificationClose"){			
			SR.GSF_SolitaireGui.BtnQuitGameNotificationClose();			
		}

		if(btn_name=="BtnResetStatsNotification"){			
			SR.GSF_SolitaireGui.BtnResetStatsNotification();			
		}

		if(btn_name=="BtnResetStatsNotificationClose"){			
			SR.GSF_SolitaireGui.BtnResetStatsNotificationClose();			
		}



		if(btn_name=="BtnSoundEffectsOn"){			
			SR.GSF_SolitaireGui.BtnSoundEffectsOn();			
		}

		if(btn_name=="BtnSoundEffectsOff"){			
			SR.GSF_SolitaireGui.BtnSoundEffectsOff();			
		}


		if(btn_name=="BtnMusicEffectsOn"){			
			SR.GSF_SolitaireGui.BtnMusicEffectsOn();			
		}

		if(btn_name=="BtnMusicEffectsOff"){			
			SR.GSF_SolitaireGui.BtnMusicEffectsOff();			
		}

	}//If Solitaire

}//initiate

}
