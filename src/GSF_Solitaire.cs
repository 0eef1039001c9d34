/*
 * Keeps a solitaire table's session state: it loads and saves statistics and options in a
 * fixed-layout binary file, keeps the score and floats point labels, regroups cards while they are
 * dragged, dropped or released, keeps a one-step undo record, and runs the end-of-game
 * auto-placement and win tally. Start must set SaveFile before any save or load, and it reapplies
 * saved options one frame later through LoadOptions. A drag is expected to go through
 * GrabAllBelowCards first and then through either ReleaseAllGrabCards or RearrangeAllGrabCards.
 * CheckForHiddenCard and RecordMove fill the fields that Undo later reads. CountGameAsPlayed books
 * each game as a loss up front, and GameOver turns it into a win.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using LitJson;

public class GSF_Solitaire: MonoBehaviour
{
	public SR SR;
	public bool CardAnimating;
	public Transform Slots;
	public Transform OffScreenDeck;
	public Transform OnScreenDeck;
	public Transform HiddenDeck;
	public Transform OnScreenDeck_1;
	/// <summary>
	/// Indexed from 0 to 52 by the card-back loops, so the array must hold at least 53 entries.
	/// </summary>
	public Card[] CardsScripts;
	public tk2dSprite UndoBtnSprite;
	/// <summary>
	/// Decremented by CheckForHiddenCard when a face-down card is turned up; CheckForGameOver needs
	/// it at zero.
	/// </summary>
	public int NoOfHiddenCards = 0;
	public int Score;
	public float Bonus;
	public float BonusReducerMultiplier;
	public tk2dTextMesh ScoreTextMesh;
	public tk2dTextMesh BonusTextMesh;
	public tk2dTextMesh ScoreTextMeshDropShadow;
	public tk2dTextMesh BonusTextMeshDropShadow;
	public tk2dTextMesh ScoreGameoverScreen;
	public tk2dTextMesh BestGameoverScreen;
	public tk2dSpriteCollectionData tk2dSpriteCollectionData;
	public string SaveFile;
	/// <summary>
	/// Unsuffixed statistics belong to the one-card draw mode (noOfCardsToDraw 1), and the
	/// SecondMode ones to the three-card mode.
	/// </summary>
	public int GamesPlayed;
	public int Wins;
	public int Losses;
	/// <summary>
	/// Shared by both modes and absent from the save file, so it is never restored by LoadValues.
	/// </summary>
	public int CurrentStreak;
	public int BestStreak;
	public int BestScore;
	public int GamesPlayedSecondMode;
	public int WinsSecondMode;
	public int LossesSecondMode;
	public int BestStreakSecondMode;
	public int BestScoreSecondMode;
	/// <summary>
	/// One-based: LoadOptions subtracts 1 to pick the button child, so a saved 1 selects the first
	/// button.
	/// </summary>
	public int CardFrontFaceSavedIndex;
	public int CardBackFaceSavedIndex;
	public int CardFrontFaceSavedIndexRecorded;
	public int CardBackFaceSavedIndexRecorded;
	/// <summary>
	/// 0 selects left-hand dealing in LoadOptions; any other value selects right-hand.
	/// </summary>
	public int LeftRightDealSavedIndex;
	public int ShowBonusSavedIndex;
	public GameObject OpenNewCardBtn;
	public GameObject ShuffleDeckBtn;
	/// <summary>
	/// Set before GameOver starts and cleared after its auto-placement, so CheckForGameOver cannot
	/// start a second GameOver run.
	/// </summary>
	public bool GameoverAnimtionRunning;
	public bool GameStartAnimtionRunning;
	public Transform exitBtn;
	public GUI_tag_btn RightDealBtn;
	public GUI_tag_btn LeftDealBtn;
	public GUI_tag_btn ShowBonusBtn;
	public GUI_tag_btn HideBonusBtn;
	public tk2dSprite blackoutSprite;
	public GameObject blackOverlay;

	/// <summary>
	/// Cycles through 1, 2 and 0 on each win.
	/// </summary>
	public int noOfGamesWon = 0;

	public Color pointsAddedColor;
	public Color pointsSubtractedColor;

	/// <summary>
	/// The card turned face up by the latest CheckForHiddenCard, or null; Undo turns it face down
	/// again.
	/// </summary>
	private Card HiddenCardScript;
	
	/// <summary>
	/// The single undo record: each RecordMove overwrites it, and Undo clears it after use.
	/// </summary>
	[HideInInspector]
	public Card RecordedCardScript;
	private int RecordedRow;
	private int RecordedColumn;

	/// <summary>
	/// Used only by the older GameOver path, so that each tableau column counts as empty at most
	/// once.
	/// </summary>
	public bool Slot_0_Empty;
	public bool Slot_1_Empty;
	public bool Slot_2_Empty;
	public bool Slot_3_Empty;
	public bool Slot_4_Empty;
	public bool Slot_5_Empty;
	public bool Slot_6_Empty;
	public int NoOfEmptySlots;

	/// <summary>
	/// Stored in the save file, but LoadOptions decides the sound settings from PlayerPrefs.
	/// </summary>
	public int SoundEffectsOnOff = 1;
	public int MusicOnOff = 1;

	private void Start()
	{
		// Falls back to the object named "Scripts_Reference" when nothing was assigned in the
		// inspector.
		if(SR == null)
		{
			SR= GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}

		// In the editor the save lives inside the project's Assets folder; builds use the
		// platform's persistent data folder.
		if(Application.isEditor)
		{
			SaveFile = "Assets/Database/Solitaire/Solitaire.save";
		}
		else
		{
			SaveFile = Application.persistentDataPath+"/Solitaire.save";
		}

		// Creates the file from the current field values, so the LoadValues below has data to
		// read.
		if(!File.Exists(SaveFile))
		{
			SaveValues();
		}

		//Fresh Installation
		if(PlayerPrefs.GetInt("FreshInstallation") == 0)
		{
			PlayerPrefs.SetInt("FreshInstallation",2);
		}

		// A missing PlayerPrefs key reads as 0, so on first run the key goes 0 to 2 to 1 and the
		// stats are reset once; on later runs it is 1 and both blocks are skipped.
		if(PlayerPrefs.GetInt("FreshInstallation") == 2)
		{
			PlayerPrefs.SetInt("FreshInstallation",1);
			ResetValues();
		}

		// A short or damaged file makes the read throw; the catch rewrites it from the fields in
		// memory and reads it back.
		try
		{
			LoadValues();
		}
		catch 
		{
			SaveValues();
			LoadValues();
		}

		StartCoroutine("LoadOptions");

		AnimationsLibrary.ins.fadeOut(blackoutSprite, 1f, false, AnimationsLibrary.ins.easeOut);
	}

	/// <summary>
	/// While Bonus still equals 50000, this starts the bonus reducer and books the game as played
	/// and lost for the active draw mode. For example, in one-card mode GamesPlayed goes from 4 to
	/// 5 and Losses from 2 to 3; if the game is won, GameOver returns Losses to 2.
	/// </summary>
	public void CountGameAsPlayed()
	{
		if (SR.GSF_Solitaire.Bonus == 50000) {//GameStartNow
			SR.CardSpawner.BonusReducer ();
			if (SR.GSM_Solitaire.noOfCardsToDraw == 1) {
				SR.GSF_Solitaire.GamesPlayed++;
				SR.GSF_Solitaire.Losses++;
				SR.GSF_Solitaire.SaveValues ();
			}
			if (SR.GSM_Solitaire.noOfCardsToDraw == 3) {
				SR.GSF_Solitaire.GamesPlayedSecondMode++;
				SR.GSF_Solitaire.LossesSecondMode++;
				SR.GSF_Solitaire.SaveValues ();
			}
		}
	}

	/// <summary>
	/// Reuses the first child of SOUND_MANAGER if there is one; otherwise it loads the
	/// Sound_Manager prefab from Resources and parents it there, so repeated calls do not stack
	/// copies.
	/// </summary>
	public void CheckForSoundManager()
	{
		Transform SoundManager = GameObject.Find("SOUND_MANAGER").transform;
		GameObject Sound_Manager;

		if(SoundManager.childCount == 0)
		{
			Sound_Manager = Instantiate(Resources.Load<GameObject>("Sound_Manager"));
			Sound_Manager.transform.parent = SoundManager;
		}
		else
		{
			Sound_Manager = SoundManager.GetChild(0).gameObject;
		}

		SR.sounds_script = Sound_Manager.GetComponent<sounds>();
		
	}
	
	/// <summary>
	/// Waits one frame before pressing the saved option buttons through the GUI script, then picks
	/// the card back from the first button row and the card front from the second.
	/// </summary>
	public IEnumerator LoadOptions()
	{
		yield return null;

		Transform CardAppearanceBtns = SR.GSF_SolitaireGui.OptionsScreen.transform.GetChild(1).GetChild(0);
		SR.GSF_SolitaireGui.BtnSelectCardAppearanceSolitaire(CardAppearanceBtns.GetChild(0).GetChild(CardBackFaceSavedIndex - 1).GetComponent<GUI_tag_btn>());
		SR.GSF_SolitaireGui.BtnSelectCardAppearanceSolitaire(CardAppearanceBtns.GetChild(1).GetChild(CardFrontFaceSavedIndex - 1).GetComponent<GUI_tag_btn>());

		if(LeftRightDealSavedIndex == 0)
		{
			SR.GSF_SolitaireGui.BtnLeftDealSolitaire(LeftDealBtn);
		}
		else
		{
			SR.GSF_SolitaireGui.BtnRightDealSolitaire(RightDealBtn);
		}

		if(ShowBonusSavedIndex == 1)
		{
			SR.GSF_SolitaireGui.BtnShowBonusSolitaire(ShowBonusBtn);
		}
		else
		{
			SR.GSF_SolitaireGui.BtnHideBonusSolitaire(HideBonusBtn);
		}

		// Sound effects and music are switched on only for the PlayerPrefs values 1 and 99; for
		// any other value no button call is made.
		if(PlayerPrefs.GetInt("soundEffectStatus") == 1)
		{
			SR.GSF_SolitaireGui.BtnSoundEffectsOn();
		}

		if(PlayerPrefs.GetInt("activeBgMusic") == 99)
		{
			SR.GSF_SolitaireGui.BtnMusicEffectsOn();
		}
	}
	
	private void Update()
	{
	}

	/// <summary>
	/// Shrinks the transform uniformly by 1 unit per second and clamps at exactly 1, so the loop
	/// ends. From 1.25 this takes about 0.25 s; a start below 1 snaps to 1 on the first frame.
	/// </summary>
	public IEnumerator ScaleDown(Transform TransformObject)
	{
		float Amount = TransformObject.localScale.x;

		while(Amount != 1)
		{
			Amount -= 1 * Time.deltaTime;
			if(Amount < 1)
			{
				Amount = 1;
			}

			TransformObject.localScale = new Vector3 (Amount,Amount,Amount);

			yield return null;
		}
	}

	/// <summary>
	/// The newer card system delegates to CardManager; the older one recycles the deck here.
	/// </summary>
	public void BtnShuffleDeck()
	{
		if(SR.GSM_Solitaire.newSystem)
		{
			SR.CardManager.StartCoroutine(SR.CardManager.ShuffleOpenDeckBtn());
		}
		else
		{
			StartCoroutine("BtnShuffleDeckCoroutine");
		}
	}

	/// <summary>
	/// Charges 200 points, then every 0.02 s sends the last card of OnScreenDeck back to row 0,
	/// column 0 face down. It stops when one child remains, which is the count CheckForGameOver
	/// treats as empty.
	/// </summary>
	public IEnumerator BtnShuffleDeckCoroutine()
	{
		SR.sounds_script.play("Solitaire/solitaire_resetdeck");

		InstantiatePoint(-200,OnScreenDeck_1.position, new Color(0.46f,0,0.207f));

		while(OnScreenDeck.childCount >1)
		{
			AdjustOnscreenDeckAndHiddenDeck();

			Card CardScript = (OnScreenDeck.GetChild(OnScreenDeck.childCount-1)).GetComponent<Card>();
			SR.CardSpawner.PlaceCard(CardScript,0,0,true,string.Empty,0.3f);
			SR.CardSpawner.HideCard(CardScript,false,true,0);

			yield return new WaitForSeconds(0.02f);
		}
	}

	/// <summary>
	/// Keeps the larger pile at z 0 and sets the other pile's z from the two counts. With
	/// HiddenDeck 10 and OnScreenDeck 4, OnScreenDeck's z becomes -(10-3-3) = -4. With OnScreenDeck
	/// 8 and HiddenDeck 5, HiddenDeck's z becomes -(8-4) = -4. With equal counts nothing moves.
	/// </summary>
	public void AdjustOnscreenDeckAndHiddenDeck()
	{
		if(HiddenDeck.childCount > OnScreenDeck.childCount)
		{
			HiddenDeck.localPosition = new Vector3(0,0,0);
			OnScreenDeck.localPosition = new Vector3(0,0,-(HiddenDeck.childCount-3 - (OnScreenDeck.childCount-1)) );
		}

		if(OnScreenDeck.childCount > HiddenDeck.childCount)
		{
			OnScreenDeck.localPosition = new Vector3(0,0,0);
			HiddenDeck.localPosition = new Vector3(0,0,-(OnScreenDeck.childCount - (HiddenDeck.childCount-1)) );
		}
	}

	/// <summary>
	/// Only cards not already under OffScreenDeck are reparented and reset. Each card lands on a
	/// grid from its color and type indexes; for example, color 2 and type 5 gives local position
	/// (6, -15, 0).
	/// </summary>
	public void SendAllCardsToOffScreenDeck()
	{
		for(int i=0; i<52; i++)
		{
			if(CardsScripts[i].SelfTransform.parent.name!="OffScreenDeck")
			{
				CardsScripts[i].SelfTransform.parent = OffScreenDeck;

				CardsScripts[i].Hidden = false;
				CardsScripts[i].AcePlace = false;
				CardsScripts[i].DeckCard = false;

				CardsScripts[i].SelfTransform.localPosition = new Vector3(CardsScripts[i].CardColorIndex*3,-CardsScripts[i].CardTypeIndex*3,0) ;
				
				CardsScripts[i].HiddenSideMeshRenderer.enabled = true;
				CardsScripts[i].RevealedSideMeshRenderer.enabled = true;
				
				CardsScripts[i].Animating = false;
			}
		}
	}
	
	public void ReleaseAllGrabCards(Card CardScript)
	{
		StartCoroutine(ReleaseAllGrabCardsCoroutine(CardScript));
	}

	
	/// <summary>
	/// Despawns any running scale tweens first and waits for end of frame, so the new tweens to
	/// scale 1 do not fight the old ones. Then it moves every grabbed card back into the card's
	/// original parent and re-enables colliders from the card down.
	/// </summary>
	public IEnumerator ReleaseAllGrabCardsCoroutine(Card CardScript)
	{
		if(CardScript.CardScaleAnimHelper!=null)
		{
			if(CardScript.CardScaleAnimHelper.gameObject.activeInHierarchy)
			{
			SR.GF_script.despawn(CardScript.CardScaleAnimHelper,"common");

			}
		}

		for(int i = 0; i < CardScript.ChildCards.childCount; i++)
		{	
			Card ChildCardScript = (CardScript.ChildCards.GetChild(i)).GetComponent<Card>();
			
			if(ChildCardScript.CardScaleAnimHelper.gameObject.activeInHierarchy)
			{
				SR.GF_script.despawn(ChildCardScript.CardScaleAnimHelper,"common");
			}
		}

		yield return new WaitForEndOfFrame();

		CardScript.CardScaleAnimHelper = SR.GF_script.animate_position(CardScript.SelfTransform.GetChild(1),CardScript.SelfTransform.GetChild(1).localScale,new Vector3(1,1,1),0.15f, 0 ,"linear","scale","ForceScaleToOne",null,null,false);

		// Always takes child 0; reparenting removes it from ChildCards, so the loop ends.
		while(CardScript.ChildCards.childCount>0)
		{
			Card GrabbedCard = (CardScript.ChildCards.GetChild(0)).GetComponent<Card>();

			GrabbedCard.SelfTransform.parent = CardScript.SelfTransform.parent;
			
			GrabbedCard.CardScaleAnimHelper = SR.GF_script.animate_position(GrabbedCard.SelfTransform.GetChild(1),GrabbedCard.SelfTransform.GetChild(1).localScale,new Vector3(1,1,1),0.15f, 0 ,"linear","scale","ForceScaleToOne",null,null,false);
		}

		EnableColliders(CardScript);
	}

	/// <summary>
	/// Covers the card at index HeiarchyIndex and every later sibling in its parent, turning off
	/// the BoxCollider on each one's first child. Siblings without children are skipped.
	/// </summary>
	public void DisableColliders(Card CardScript)
	{
		for(int i=CardScript.HeiarchyIndex; i<CardScript.SelfTransform.parent.childCount;i++)
		{
			Transform NextCard =CardScript.SelfTransform.parent.GetChild(i);
			Transform NextCardCollider = null;

			if(NextCard!=null)
			{
				if(NextCard.childCount>0)
				{
					NextCardCollider = NextCard.GetChild(0);
				}
			}

			if(NextCardCollider!=null)
			{
				NextCardCollider.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Unlike DisableColliders, this assumes every sibling from HeiarchyIndex onward has a first
	/// child with a BoxCollider.
	/// </summary>
	public void EnableColliders(Card CardScript)
	{
		for(int i=CardScript.HeiarchyIndex; i<CardScript.SelfTransform.parent.childCount;i++)
		{
			CardScript.SelfTransform.parent.GetChild(i).GetChild(0).GetComponent<BoxCollider>().enabled = true;
		}
	}

	public void GrabAllBelowCards(Card CardScript, bool AutoMaticCardPlace)
	{
		StartCoroutine(GrabAllBelowCardsCoroutine(CardScript,AutoMaticCardPlace));
	}

	/// <summary>
	/// Moves every sibling after the card into the card's third child, so the whole run moves with
	/// it. On a manual drag it also cancels old tweens and enlarges the card and its children to
	/// 1.25. With AutoMaticCardPlace set, as Undo uses it, no tweens are touched and nothing waits.
	/// </summary>
	public IEnumerator GrabAllBelowCardsCoroutine(Card CardScript, bool AutoMaticCardPlace)
	{
		if(AutoMaticCardPlace == false)
		{
			if(CardScript.CardScaleAnimHelper!=null)
			{
				if(CardScript.CardScaleAnimHelper.gameObject.activeInHierarchy)
				{
					SR.GF_script.despawn(CardScript.CardScaleAnimHelper,"common");
				}
			}
		}

		// Always reads index HeiarchyIndex+1, because each reparent shifts the next lower card
		// into that position.
		while(CardScript.SelfTransform.parent.childCount > CardScript.HeiarchyIndex+1)
		{
			Card BelowCardScript = (CardScript.SelfTransform.parent.GetChild(CardScript.HeiarchyIndex+1)).GetComponent<Card>();

			if(AutoMaticCardPlace == false)
			{
				if(BelowCardScript.CardScaleAnimHelper!=null)
				{
					if(BelowCardScript.CardScaleAnimHelper.gameObject.activeInHierarchy)
					{
						SR.GF_script.despawn(BelowCardScript.CardScaleAnimHelper,"common");
					}
				}
			}
			
			BelowCardScript.SelfTransform.parent = CardScript.SelfTransform.GetChild(2);
		}

		if(AutoMaticCardPlace == false)
		{
			yield return new WaitForEndOfFrame();

			CardScript.CardScaleAnimHelper = SR.GF_script.animate_position(CardScript.SelfTransform.GetChild(1),CardScript.SelfTransform.GetChild(1).localScale,new Vector3(1.25f,1.25f,1.25f),0.15f, 0 ,"linear","scale");
	
			for(int i = 0; i < CardScript.ChildCards.childCount; i++)
			{	
				Card ChildCardScript = (CardScript.ChildCards.GetChild(i)).GetComponent<Card>();
			
				ChildCardScript.CardScaleAnimHelper = SR.GF_script.animate_position(ChildCardScript.SelfTransform.GetChild(1),ChildCardScript.SelfTransform.GetChild(1).localScale,new Vector3(1.25f,1.25f,1.25f),0.15f, 0 ,"linear","scale");
			}
		}
	}

	/// <summary>
	/// Needs HeiarchyIndex of at least 1, since it reads the sibling just above. HiddenCardScript
	/// is cleared first, so Undo can flip back only the card that this move revealed, which earns
	/// 50 points.
	/// </summary>
	public void CheckForHiddenCard(Card CardScript)
	{
		Card UpperCardScript = (CardScript.SelfTransform.parent.GetChild(CardScript.HeiarchyIndex-1)).GetComponent<Card>();

		HiddenCardScript = null;

		if(UpperCardScript.Hidden)
		{
			InstantiatePoint(50,UpperCardScript.SelfTransform.position, new Color(0,0.42f,0.02f));
			
			HiddenCardScript = UpperCardScript;
			
			SR.GSF_Solitaire.NoOfHiddenCards--;
			SR.CardSpawner.UnHideCard(UpperCardScript,0f);
		}
	}

	public void RearrangeAllGrabCards(Card CardScript, bool AutoMaticCardPlace, bool PlaceRootCard = true)
	{
		StartCoroutine(RearrangeAllGrabCardsCoroutine(CardScript,AutoMaticCardPlace,PlaceRootCard));
	}

	/// <summary>
	/// Places the root card (unless PlaceRootCard is false) and then each grabbed card, in order,
	/// on CollidedCardScript's row and column, and resets their scale to 1.
	/// </summary>
	public IEnumerator RearrangeAllGrabCardsCoroutine(Card CardScript, bool AutoMaticCardPlace,bool PlaceRootCard=true)
	{
		if(CardScript.CardScaleAnimHelper!=null)
		{
			if(CardScript.CardScaleAnimHelper.gameObject.activeInHierarchy)
			{
				SR.GF_script.despawn(CardScript.CardScaleAnimHelper,"common");
			}
		}

		for(int i = 0; i < CardScript.ChildCards.childCount; i++)
		{	
			Card ChildCardScript = (CardScript.ChildCards.GetChild(i)).GetComponent<Card>();
			
			if(ChildCardScript.CardScaleAnimHelper!=null)
			{
				if(ChildCardScript.CardScaleAnimHelper.gameObject.activeInHierarchy)
				{
					SR.GF_script.despawn(ChildCardScript.CardScaleAnimHelper,"common");

				}
			}
		}

		yield return new WaitForEndOfFrame();

		if(PlaceRootCard == true)
		{
		//Root Card
		SR.CardSpawner.PlaceCard(CardScript,CardScript.CollidedCardScript.RowIndex, CardScript.CollidedCardScript.ColumnIndex, false,string.Empty,0.3f);
		}

		CardScript.CardScaleAnimHelper = SR.GF_script.animate_position(CardScript.SelfTransform.GetChild(1),CardScript.SelfTransform.GetChild(1).localScale,new Vector3(1,1,1),0.15f, 0 ,"linear","scale","ForceScaleToOne",null,null,false);

		// Ends only because PlaceCard moves each card out of the third child; otherwise child 0
		// would never change.
		while (CardScript.SelfTransform.GetChild(2).childCount>0)
		{
			Card GrabbedCard = (CardScript.SelfTransform.GetChild(2).GetChild(0)).GetComponent<Card>();

			SR.CardSpawner.PlaceCard(GrabbedCard,CardScript.CollidedCardScript.RowIndex, CardScript.CollidedCardScript.ColumnIndex, false,string.Empty,0.3f);
			GrabbedCard.CardScaleAnimHelper = SR.GF_script.animate_position(GrabbedCard.SelfTransform.GetChild(1),GrabbedCard.SelfTransform.GetChild(1).localScale,new Vector3(1,1,1),0.15f, 0 ,"linear","scale","ForceScaleToOne",null,null,false);
		}

		EnableColliders(CardScript);
	}
	
	/// <summary>
	/// Named by string as the finishing callback of the scale tweens, so that each tween ends at
	/// exactly scale 1.
	/// </summary>
	public void ForceScaleToOne(Transform transformObject)
	{
		transformObject.localScale = new Vector3 (1,1,1);
	}

	/// <summary>
	/// Saves the card's row and column before it moves, and shows the undo button fully opaque.
	/// </summary>
	public void RecordMove(Card CardScript)
	{
		RecordedCardScript = CardScript;

		RecordedRow = CardScript.RowIndex;
		RecordedColumn = CardScript.ColumnIndex;

		SR.GSF_Solitaire.UndoBtnSprite.color = new Color(1,1,1,1);
	}

	/// <summary>
	/// Reverses only the single recorded move, charges 200 points, and dims the undo button to half
	/// alpha.
	/// </summary>
	public void Undo()
	{
		if(RecordedCardScript!=null)
		{
			UndoBtnSprite.color = new Color(1,1,1,0.5f);

			SR.sounds_script.play("common/undo");

			//Normal(Not from Deck)
			if(!RecordedCardScript.DeckCard)
			{
				// Turns the card revealed by the recorded move face down again before the card
				// returns on top of it.
				if(HiddenCardScript!=null)
				{
					SR.CardSpawner.HideCard(HiddenCardScript,true,true,0f);
				}
				
				GrabAllBelowCards(RecordedCardScript,true);
				// Points the card at itself, so the RearrangeAllGrabCards callback that reads
				// CollidedCardScript's row and column targets the restored position.
				RecordedCardScript.CollidedCardScript = RecordedCardScript;
				SR.CardSpawner.PlaceCard(RecordedCardScript,RecordedRow, RecordedColumn, true,"RearrangeAllGrabCards",0.3f);
			
				Transform ClickedSlotGraphic = SR.GSF_Solitaire.Slots.GetChild(RecordedCardScript.RowIndex).GetChild(RecordedCardScript.ColumnIndex).GetChild(1);

				// Waits 0.3 s, the same as the placement time, so the penalty label appears at the
				// slot after the card arrives.
				InstantiatePoint(-200,ClickedSlotGraphic.position, new Color(0.46f,0,0.207f), 0.3f);

			}
			else
			{
				// A card that came from the deck goes back to row 0, column 0 face down.
				SR.CardSpawner.PlaceCard(RecordedCardScript,0,0,true,string.Empty,0.3f);
				SR.CardSpawner.HideCard(RecordedCardScript,false,true,0f);
			
				InstantiatePoint(-200,HiddenDeck.position, new Color(0.46f,0,0.207f));
			}

			RecordedCardScript = null;
		}
		else
		{
			print("You Did'nt Made A Move Yet");
		}
	}
	
	/// <summary>
	/// Only a "back" button changes sprites: it sets sprite "card_" plus the button index on child
	/// 0 of each of the first 53 cards.
	/// </summary>
	public void BtnSelectCardAppearanceSolitaire(GUI_tag_btn BtnScript)
	{
		if(BtnScript.type =="back")
		{
			for(int i = 0; i < 53; i++)
			{
				SR.GSF_Solitaire.CardsScripts[i].SelfTransform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("card_"+BtnScript.index);
			}
		}
	}
	
	public void BtnOptionsScreenSolitaire(GUI_tag_btn BtnScript)
	{
		//Back
		if(BtnScript.type =="back")
		{
			for(int i =0; i< 53; i ++)
			{
				SR.GSF_Solitaire.CardsScripts[i].SelfTransform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("card_"+BtnScript.index);
			}
		}
	}
	
	public void CheckForGameOver()
	{
		if(GameoverAnimtionRunning == false)
		{
			// A win needs no face-down tableau cards and both deck piles down to one child each.
			if(NoOfHiddenCards == 0 && HiddenDeck.childCount == 1 && OnScreenDeck.childCount == 1)
			{
				GameoverAnimtionRunning = true;
				StartCoroutine("GameOver");
			}
		}
	}
	
	/// <summary>
	/// Stops the bonus, turns off the slot highlights, and auto-places the remaining cards. It then
	/// shows the game-over panel, updates stats and achievements, and saves.
	/// </summary>
	public IEnumerator GameOver()
	{
		SR.CardSpawner.BonusReducerStop();

		SR.GSF_Solitaire.Slots.GetChild(0).GetChild(1).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
			
			//Stopping red/yellow light effect on Slots
			for(int i=0;i<7;i++)
			{
				Slots.GetChild(1).GetChild(i).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
				Slots.GetChild(1).GetChild(i).GetChild(1).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(false);
			}

		yield return new WaitForEndOfFrame();

		//Automatic Card Place
		if(SR.GSM_Solitaire.newSystem)
		{
			// Sweeps the seven king slots and moves each slot's last card into an aces slot when
			// one fits. It waits 0.15 s per examined card and loops while any king slot still has
			// a last card.
			while(SR.GSM_Solitaire.kingSlots[0].lastChildCard != null || SR.GSM_Solitaire.kingSlots[1].lastChildCard != null || SR.GSM_Solitaire.kingSlots[2].lastChildCard != null || SR.GSM_Solitaire.kingSlots[3].lastChildCard != null || SR.GSM_Solitaire.kingSlots[4].lastChildCard != null || SR.GSM_Solitaire.kingSlots[5].lastChildCard != null || SR.GSM_Solitaire.kingSlots[6].lastChildCard != null)
			{
				for(int i=0;i<7;i++)
				{
					if(SR.GSM_Solitaire.kingSlots[i].lastChildCard != null)
					{
						CardNew CardScript = SR.GSM_Solitaire.kingSlots[i].lastChildCard;
						Slot acesSlot = SR.CardManager.CheckWhetherCardCanFitIntoAnyAcesSlot(CardScript);

						if(acesSlot != null)
						{
							SR.SlotManager.InsertCardIntoSlot(CardScript,SR.CardManager.CheckWhetherCardCanFitIntoAnyAcesSlot(CardScript),true);
						}

						yield return new WaitForSeconds(0.15f);
					}
				}
				
				yield return null;
			}
		}
		else
		{
			Slot_0_Empty = false;
			Slot_1_Empty = false;
			Slot_2_Empty = false;
			Slot_3_Empty = false;
			Slot_4_Empty = false;
			Slot_5_Empty = false;
			Slot_6_Empty = false;
			NoOfEmptySlots = 0;
			
			yield return new WaitForSeconds(0.3f);
			
			// A column with more than one child offers its top card to CheckForAutomaticCardPlace.
			// A column with one child is counted as empty once through its flag, and the loop ends
			// when all seven are counted.
			while(NoOfEmptySlots < 7)
			{
				for(int i=0;i<7 && NoOfEmptySlots < 7;i++)
				{
					Transform ActiveSlot = Slots.GetChild(1).GetChild(i).GetChild(1);
					
					if(ActiveSlot.childCount > 1)
					{
						Card TempCardScript = (ActiveSlot.GetChild(ActiveSlot.childCount-1)).GetComponent<Card>();
						
						if(TempCardScript.CheckForAutomaticCardPlace())
						{
							yield return new WaitForSeconds(0.15f);
						}
					}
					else
					{
						if(i == 0)
						{
							if(Slot_0_Empty == false)
							{
								NoOfEmptySlots ++;
								Slot_0_Empty = true;
							}
						}
						
						if(i == 1)
						{
							if(Slot_1_Empty == false)
							{
								NoOfEmptySlots ++;
								Slot_1_Empty = true;
							}
						}
						
						if(i == 2)
						{
							if(Slot_2_Empty == false)
							{
								NoOfEmptySlots ++;
								Slot_2_Empty = true;
							}
						}
						
						if(i == 3)
						{
							if(Slot_3_Empty == false)
							{
								NoOfEmptySlots ++;
								Slot_3_Empty = true;
							}
						}
						
						if(i == 4)
						{
							if(Slot_4_Empty == false)
							{
								NoOfEmptySlots ++;
								Slot_4_Empty = true;
							}
						}
						
						if(i == 5)
						{
							if(Slot_5_Empty == false)
							{
								NoOfEmptySlots ++;
								Slot_5_Empty = true;
							}
						}
						
						if(i == 6)
						{
							if(Slot_6_Empty == false)
							{
								NoOfEmptySlots ++;
								Slot_6_Empty = true;
							}
						}
					}
					
					// Yields after each column, so at most one column is handled per frame.
					yield return null;
				}
			}
		}

		yield return new WaitForSeconds(0.5f);
		GameoverAnimtionRunning = false;

		//Show Game Over Menu
		SR.guiPanelsManager.switchPanel(4);

		// Turns the loss booked by CountGameAsPlayed into a win for the active mode.
		if(SR.GSM_Solitaire.noOfCardsToDraw == 1)
		{
			Wins ++;
			Losses --;
		}
		
		if(SR.GSM_Solitaire.noOfCardsToDraw == 3)
		{
			WinsSecondMode ++;
			LossesSecondMode --;
		}

		CurrentStreak ++;

		if(SR.GSM_Solitaire.noOfCardsToDraw == 1)
		{	
		if(CurrentStreak > BestStreak)
		{
			BestStreak = CurrentStreak;
		}
		}
		
		if(SR.GSM_Solitaire.noOfCardsToDraw == 3)
		{	
			if(CurrentStreak > BestStreakSecondMode)
			{
				BestStreakSecondMode = CurrentStreak;
			}
		}

		if(SR.GSM_Solitaire.noOfCardsToDraw == 1 && Score > BestScore)
		{
			BestScore = Score;
		}

		if(SR.GSM_Solitaire.noOfCardsToDraw == 3 && Score > BestScoreSecondMode)
		{
			BestScoreSecondMode = Score;
		}

		ScoreGameoverScreen.text = SR.GF_script.FormattedNumber(Score);
		// The best score shown is the one for the mode just played.
		BestGameoverScreen.text = SR.GF_script.FormattedNumber(SR.GSM_Solitaire.noOfCardsToDraw == 3 ? BestScoreSecondMode : BestScore);

		SaveValues();

		noOfGamesWon++;
		if(noOfGamesWon == 3)
		{
			noOfGamesWon = 0;
		}

		// Tests the combined total for exact equality, so each achievement unlocks only on the
		// first or fifth win.
		if(Wins + WinsSecondMode == 1)
		{
			AchievementsBridge.Unlock("Solitaire_FirstWin");
		}
		else if(Wins + WinsSecondMode == 5)
		{
			AchievementsBridge.Unlock("Solitaire_FifthWin");
		}
	}



	public void InstantiatePoint(int Amount, Vector3 Position, Color PointColor, float waitBeforeInstantiatingPoint = 0)
	{
		StartCoroutine(InstantiatePointCoroutine(Amount,Position,PointColor,waitBeforeInstantiatingPoint));
	}

	/// <summary>
	/// Clamps a loss so the score never goes below zero and the label shows what was actually taken
	/// off. Score 150 with Amount -200 gives a label of -150 and a score of 0; from score 0 the
	/// amount becomes 0, so no label appears.
	/// </summary>
	public IEnumerator InstantiatePointCoroutine(int Amount, Vector3 Position, Color PointColor, float waitBeforeInstantiatingPoint = 0)
	{
		yield return new WaitForSeconds(waitBeforeInstantiatingPoint);

		if(Amount < 0)
		{
			if(Score <= Mathf.Abs(Amount))
			{
				Amount = -Score;
				Score = 0;
			}
			else
			{
				Score = Score + Amount;
			}
		}
		else
		{
			Score = Score + Amount;
		}
		
		if(Score<0)
		{
			Score = 0;
		}

		ScoreTextMesh.text = SR.GF_script.FormattedNumber(Score);
		ScoreTextMeshDropShadow.text = ScoreTextMesh.text;

		if(Amount != 0)
		{
		float DistanceToTravel = 2f;
		float DistanceTravelled = 0;

		Transform Point = SR.GF_script.instantiate("Point",Position, null,"Solitaire");

			if(Amount < 0)
			{
				Point.GetChild(0).GetComponent<tk2dTextMesh>().color = pointsSubtractedColor;
			}
			else
			{
				Point.GetChild(0).GetComponent<tk2dTextMesh>().color = pointsAddedColor;
			}
			
			if(Amount < 0)
			{
				Point.GetChild(0).GetComponent<tk2dTextMesh>().text = ""+Amount;
				Point.GetChild(0).GetChild(0).GetComponent<tk2dTextMesh>().text = ""+Amount;
			}
			
			if(Amount > 0)
			{
				Point.GetChild(0).GetComponent<tk2dTextMesh>().text = "+"+Amount;
				Point.GetChild(0).GetChild(0).GetComponent<tk2dTextMesh>().text = "+"+Amount;
			}
			
		
		// Raises the label 2 units at 2 units per second, about one second, then returns it to the
		// "Solitaire" pool.
		while(DistanceTravelled < DistanceToTravel)
		{
			DistanceTravelled += 2 * Time.deltaTime;
			Point.GetChild(0).localPosition = new Vector3(0,DistanceTravelled,Point.GetChild(0).localPosition.z);
			yield return null;
		}
		
		SR.GF_script.despawn(Point,"Solitaire");
	}
	}

	/// <summary>
	/// Counts a text value up from its current number (read after removing commas) by
	/// ceil(AddingSpeed × deltaTime) per frame, clamped to Amount. At speed 1000 and 0.016 s per
	/// frame that is 16 per frame. An Amount of 0 or less changes nothing.
	/// </summary>
	public IEnumerator AddPoints(tk2dTextMesh Txt, int Amount, int AddingSpeed, tk2dTextMesh TxtDropShadow = null)
	{
		int AmountAdded = 0;
		int DefaultAmount = SR.string_utilities.string_to_int(Txt.text.Replace(",",string.Empty));
		int FinalAmount = 0;

		while(AmountAdded < Amount)
		{
			AmountAdded += Mathf.CeilToInt(AddingSpeed * Time.deltaTime);

			
			if(AmountAdded > Amount)
			{
				AmountAdded = Amount;
			}
			
			FinalAmount = DefaultAmount + AmountAdded;
			
			Txt.text = ""+SR.GF_script.FormattedNumber(FinalAmount);
			
			if(TxtDropShadow!=null)
			{ 
				TxtDropShadow.text = Txt.text;
			}
			
			yield return null;
		}
		
	}
	
	/// <summary>
	/// Writes 16 Int32 values (64 bytes) in a fixed order that LoadValues reads back position by
	/// position, so any new field must be added at the same place in both.
	/// </summary>
	public void SaveValues()
	{
		using (FileStream fs = File.OpenWrite(SaveFile))
		{
			var w = new BinaryWriter(fs);
			w.Write(GamesPlayed);
			w.Write(Wins);
			w.Write(Losses);
			w.Write(BestStreak);
			w.Write(BestScore);
			w.Write(CardFrontFaceSavedIndex);
			w.Write(CardBackFaceSavedIndex);
			w.Write(LeftRightDealSavedIndex);
			w.Write(ShowBonusSavedIndex);
			w.Write(SoundEffectsOnOff);
			w.Write(MusicOnOff);
			w.Write(GamesPlayedSecondMode);
			w.Write(WinsSecondMode);
			w.Write(LossesSecondMode);
			w.Write(BestStreakSecondMode);
			w.Write(BestScoreSecondMode);
		}
	}
	
	/// <summary>
	/// Throws when the file holds fewer than 64 bytes; Start catches that and rewrites the file.
	/// </summary>
	public void LoadValues()
	{
		using (FileStream fs = File.OpenRead(SaveFile))
		{
			var r = new BinaryReader(fs);
			GamesPlayed = r.ReadInt32();
			Wins = r.ReadInt32();
			Losses = r.ReadInt32();
			BestStreak = r.ReadInt32();
			BestScore = r.ReadInt32();
			CardFrontFaceSavedIndex = r.ReadInt32();
			CardBackFaceSavedIndex = r.ReadInt32();
			LeftRightDealSavedIndex = r.ReadInt32();
			ShowBonusSavedIndex = r.ReadInt32();
			SoundEffectsOnOff= r.ReadInt32();
			MusicOnOff= r.ReadInt32();
			GamesPlayedSecondMode = r.ReadInt32();;
			WinsSecondMode = r.ReadInt32();
			LossesSecondMode = r.ReadInt32();
			BestStreakSecondMode = r.ReadInt32();
			BestScoreSecondMode = r.ReadInt32();
		}
	}
	
	/// <summary>
	/// Defaults select the first back and front buttons, right-hand dealing and a hidden bonus, and
	/// are saved at once.
	/// </summary>
	public void ResetValues()
	{
		GamesPlayed = 0;
		Wins = 0;
		Losses = 0;
		BestStreak = 0;
		BestScore = 0; 
		CardFrontFaceSavedIndex = 1;
		CardBackFaceSavedIndex = 1;
		LeftRightDealSavedIndex = 1;
		ShowBonusSavedIndex = 0;
		SoundEffectsOnOff = 1;
		MusicOnOff = 1;
		GamesPlayedSecondMode = 0;
		WinsSecondMode = 0;
		LossesSecondMode = 0;
		BestStreakSecondMode = 0;
		BestScoreSecondMode = 0;
		SaveValues();
	}
}
