/*
 * Runs the solitaire table through the shared SR reference object. It deals, draws from the closed
 * deck, recycles the open deck, judges legal moves, undoes the last move and detects the end of
 * the game. Board state (slots, card list, flags) lives on SR.GSM_Solitaire and score and UI on
 * SR.GSF_Solitaire. Every card move goes through SR.SlotManager.InsertCardIntoSlot.
 * DistributeInitialCards first gathers and shuffles all cards into the closed deck, then deals the
 * tableau and starts the first draw. Most multi-step actions are coroutines paced by
 * WaitForSeconds, so callers must launch them with StartCoroutine.
 */
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
public class CardManager : MonoBehaviour {

	public bool execute;

	public SR SR;

	/// <summary>
	/// Looks the reference object up by the name "Scripts_Reference"; if no such object exists, the
	/// GetComponent call throws.
	/// </summary>
	public void AssignVariables () {
		SR = GameObject.Find ("Scripts_Reference").GetComponent<SR> ();
	}

	void Start () {
		if (SR == null) {
			AssignVariables ();
		}
	}


	/// <summary>
	/// Set while a draw is in progress, so a second OpenNewCardBtn started during a draw-3
	/// animation exits without moving anything.
	/// </summary>
	private bool openNewCardBtnRunning;
	public IEnumerator OpenNewCardBtn () {
		if (!openNewCardBtnRunning) {
			openNewCardBtnRunning = true;
			int noOfCardsToDraw = SR.GSM_Solitaire.noOfCardsToDraw;
			// Clamps the draw to what is left, e.g. draw-3 mode with 2 closed cards moves only 2.
			if (noOfCardsToDraw > SR.GSM_Solitaire.closedDeckSlot.allChildCards.Count) {
				noOfCardsToDraw = SR.GSM_Solitaire.closedDeckSlot.allChildCards.Count;
			}
			while (noOfCardsToDraw > 0) {
				SR.SlotManager.InsertCardIntoSlot (SR.GSM_Solitaire.closedDeckSlot.lastChildCard, SR.GSM_Solitaire.openDeckSlot, true);
				SR.sounds_script.play ("Solitaire/solitaire_tapdeck");
				noOfCardsToDraw--;
				// Only draw-3 mode spaces the cards 0.2 s apart; in draw-1 mode the whole
				// coroutine finishes in one frame.
				if (SR.GSM_Solitaire.noOfCardsToDraw == 3) {
					yield return new WaitForSeconds (0.2f);
				}
			}
			openNewCardBtnRunning = false;
		}
	}


	/// <summary>
	/// Recycling needs three things: an empty closed deck, a non-empty open deck, and every open
	/// card at the 180-degree Y rotation that the other checks require before a card can be played.
	/// </summary>
	public IEnumerator ShuffleOpenDeckBtn () {
		if (SR.GSM_Solitaire.closedDeckSlot.allChildCards.Count > 0) {
			yield break;
		}
		if (SR.GSM_Solitaire.openDeckSlot.allChildCards.Count == 0) {
			yield break;
		}
		for (int a = 0; a < SR.GSM_Solitaire.openDeckSlot.allChildCards.Count; a++) {
			if (Mathf.FloorToInt (SR.GSM_Solitaire.openDeckSlot.allChildCards[a].selfTransform.localEulerAngles.y) != 180) {
				yield break;
			}
		}
		SR.sounds_script.play ("Solitaire/solitaire_resetdeck");
		// Shows a -200 point popup at the closed deck for the reset.
		SR.GSF_Solitaire.InstantiatePoint (-200, SR.GSM_Solitaire.closedDeckSlot.selfTransform.position, new Color (0.46f, 0, 0.207f), 0);
		// Always takes the last card of the open deck, one every 0.02 s, until the open deck is
		// empty.
		while (SR.GSM_Solitaire.openDeckSlot.allChildCards.Count > 0) {
			SR.SlotManager.InsertCardIntoSlot (SR.GSM_Solitaire.openDeckSlot.allChildCards[SR.GSM_Solitaire.openDeckSlot.allChildCards.Count - 1], SR.GSM_Solitaire.closedDeckSlot, true);
			yield return new WaitForSeconds (0.02f);
		}
	}


	public IEnumerator DistributeInitialCards () {
		// These child-index paths depend on the exact slot prefab hierarchy. The objects hidden
		// here are shown again at the end of the deal.
		SR.GSF_Solitaire.Slots.GetChild (0).GetChild (1).GetChild (1).GetChild (0).GetChild (1).gameObject.SetActive (false);
		AllCardsToClosedDeck ();
		for (int a = 1; a < 6; a++) {
			SR.GSM_Solitaire.kingSlots[a].slotImage.SetActive (true);
			SR.GSF_Solitaire.Slots.GetChild (0).GetChild (a).GetChild (1).GetChild (0).GetChild (1).gameObject.SetActive (false);
			if (a != 1) {
				SR.GSF_Solitaire.Slots.GetChild (0).GetChild (a).GetChild (1).GetChild (0).GetChild (1).GetChild (0).gameObject.SetActive (false);
			}
		}
		// The short wait lets the cards gathered by AllCardsToClosedDeck settle before scores
		// reset and dealing starts.
		yield return new WaitForSeconds (0.2f);
		SR.GSF_Solitaire.Score = 0;
		SR.CardSpawner.BonusReducerStop ();
		SR.GSF_Solitaire.Bonus = 50000;
		// The display strings are written by hand, so they must be changed together with the 50000
		// above.
		SR.GSF_Solitaire.BonusTextMesh.text = "50,000";
		SR.GSF_Solitaire.ScoreTextMesh.text = "0";
		SR.GSF_Solitaire.BonusReducerMultiplier = 1;
		SR.GSF_Solitaire.BonusTextMeshDropShadow.text = "50,000";
		SR.GSF_Solitaire.ScoreTextMeshDropShadow.text = "0";

		SR.GSF_Solitaire.UndoBtnSprite.color = new Color (1, 1, 1, 0.5f);
		// Touch input stays blocked until the deal loop finishes, when both flags are restored.
		SR.GSF_Solitaire.GameStartAnimtionRunning = true;
		SR.GSM_Solitaire.gameComplete = false;
		SR.GSM_Solitaire.cardsCanBeTouched = false;
		SR.sounds_script.solitaire_deal.Play ();
		// ActiveColumn walks columns 0-6, then restarts one column further right (1-6, 2-6, ...),
		// giving 7+6+5+4+3+2+1 = 28 cards. Column n therefore ends with n+1 cards.
		int ActiveColumn = 0;
		int ColumnFilledTill = 0;
		for (int a = 0; a < 28; a++) {
			CardNew selectedCard = SR.GSM_Solitaire.closedDeckSlot.allChildCards[Random.Range (0, SR.GSM_Solitaire.closedDeckSlot.allChildCards.Count)];
			// These indices are the last card each column receives (column 1 gets a=1 and a=7, for
			// example), so only the top card of each column is rotated to 180.
			if (a == 0 || a == 7 || a == 13 || a == 18 || a == 22 || a == 25 || a == 27) {
				SR.GF_script.AnimatePosition (selectedCard.selfTransform, selectedCard.selfTransform.localEulerAngles, new Vector3 (0, 180, 0), SR.GSM_Solitaire.cardAnimSpeed, "Rotation", true, "Linear", SR.GSM_Solitaire.cardAnimSpeed, null, null, null);
			}
			SR.SlotManager.InsertCardIntoSlot (selectedCard, SR.GSM_Solitaire.kingSlots[ActiveColumn], true);
			ActiveColumn++;
			if (ActiveColumn == 7) {
				ColumnFilledTill++;
				ActiveColumn = ColumnFilledTill;
			}
			yield return new WaitForSeconds (0.025f);
		}
		// After 28 cards leave the closed deck, the remaining cards are restacked so their depths
		// are contiguous.
		CorrectZ_PositionOfCardsInSlot (SR.GSM_Solitaire.closedDeckSlot);
		// Starts the first draw automatically, so the open deck is never empty at game start.
		SR.CardManager.StartCoroutine (SR.CardManager.OpenNewCardBtn ());
		SR.GSM_Solitaire.cardsCanBeTouched = true;
		SR.GSF_Solitaire.GameStartAnimtionRunning = false;
		for (int a = 1; a < 6; a++) {
			SR.GF_script.opacityIncrease (SR.GSF_Solitaire.Slots.GetChild (0).GetChild (a).GetChild (1).GetChild (0).GetChild (1).gameObject, 3f);
			if (a != 1) {
				SR.GF_script.opacityIncrease (SR.GSF_Solitaire.Slots.GetChild (0).GetChild (a).GetChild (1).GetChild (0).GetChild (1).GetChild (0).gameObject, 3f);
			}
		}

		for (int a = 0; a < 7; a++) {
			SR.GSF_Solitaire.Slots.GetChild (1).GetChild (a).GetChild (1).GetChild (0).GetChild (1).gameObject.SetActive (true);
			SR.GSF_Solitaire.Slots.GetChild (1).GetChild (a).GetChild (1).GetChild (0).GetChild (1).GetChild (0).gameObject.SetActive (true);
		}
	}


	/// <summary>
	/// Puts card a at x = y = 0 and z = -0.05·a, so index 3 gets z = -0.15. Each later card sits
	/// further toward -z.
	/// </summary>
	public void CorrectZ_PositionOfCardsInSlot (Slot Slot) {
		for (int a = 0; a < Slot.allChildCards.Count; a++) {
			Slot.allChildCards[a].selfTransform.localPosition = new Vector3 (0, 0, -(a * 0.05f));
		}
	}


	/// <summary>
	/// Assumes allCards holds at least 52 cards. Each card is first moved to x = -200 and its face
	/// scale reset, then the list is shuffled, then cards are inserted in the new order.
	/// </summary>
	public void AllCardsToClosedDeck () {
		for (int a = 0; a < 52; a++) {
			SR.GSM_Solitaire.allCards[a].selfTransform.localPosition = new Vector3 (-200, 0, 0);
			SR.GSM_Solitaire.allCards[a].revealedSide.localScale = new Vector3 (1, 1, 1);
		}
		ShuffleAllCards ();
		for (int a = 0; a < 52; a++) {
			SR.SlotManager.InsertCardIntoSlot (SR.GSM_Solitaire.allCards[a], SR.GSM_Solitaire.closedDeckSlot, false);
		}
	}


	/// <summary>
	/// Moves a random card (Random.Range upper bound is exclusive, so 0-51) to the end of the list
	/// 150 times, reordering allCards in place.
	/// </summary>
	public void ShuffleAllCards () {
		for (int a = 0; a < 150; a++) {
			CardNew selectedCard = SR.GSM_Solitaire.allCards[Random.Range (0, 52)];
			SR.GSM_Solitaire.allCards.Remove (selectedCard);
			SR.GSM_Solitaire.allCards.Add (selectedCard);
		}
	}


	/// <summary>
	/// Returns the first king slot, in list order, that accepts the card, or null when none does.
	/// </summary>
	public Slot CheckWhetherCardCanFitIntoAnyKingsSlot (CardNew CardNew) {
		for (int b = 0; b < SR.GSM_Solitaire.kingSlots.Count; b++) {
			if (CheckWhetherCardCanFitIntoSlot (CardNew, SR.GSM_Solitaire.kingSlots[b])) {
				return SR.GSM_Solitaire.kingSlots[b];
			}
		}
		return null;
	}


	/// <summary>
	/// Same search over the ace slots; PlaceCard tries this before the king slots.
	/// </summary>
	public Slot CheckWhetherCardCanFitIntoAnyAcesSlot (CardNew CardNew) {
		for (int a = 0; a < SR.GSM_Solitaire.aceSlots.Count; a++) {
			if (CheckWhetherCardCanFitIntoSlot (CardNew, SR.GSM_Solitaire.aceSlots[a])) {
				return SR.GSM_Solitaire.aceSlots[a];
			}
		}
		return null;
	}


	/// <summary>
	/// Ace slots accept only a lone card, either the same cardType one rank higher or a rank 1 on
	/// an empty slot. King slots accept the opposite cardColor one rank lower, e.g. a 6 onto a 7 of
	/// the other color, but only onto a top card at 180 with nothing grabbed. An empty king slot
	/// accepts only rank 13.
	/// </summary>
	public bool CheckWhetherCardCanFitIntoSlot (CardNew CardNew, Slot Slot) {
		if (Slot.acesSlot && CardNew.childCards.Count == 0) {
			if (Slot.lastChildCard != null) {
				if ((CardNew.cardIndex == Slot.lastChildCard.cardIndex + 1) && (CardNew.cardType == Slot.lastChildCard.cardType)) {
					return true;
				}
			} else {
				if (CardNew.cardIndex == 1) {
					return true;
				}
			}
		}
		if (Slot.kingsSlot) {
			if (Slot.lastChildCard != null) {
				if ((Slot.lastChildCard.childCards.Count == 0) && (CardNew.cardIndex == Slot.lastChildCard.cardIndex - 1) && (CardNew.cardColor != Slot.lastChildCard.cardColor)) {
					if (Mathf.FloorToInt (Slot.lastChildCard.selfTransform.localEulerAngles.y) == 180) {
						return true;
					}
				}
			} else {
				if (CardNew.cardIndex == 13) {
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// Reverts one move using the recordedCard, recordedSlot and justUnhidedCard left on
	/// GSM_Solitaire.
	/// </summary>
	public void Undo () {
		if (SR.GSM_Solitaire.recordedCard != null) {
			// Refuses while any card's local x is off 0, as during a drag (finger_moved) or right
			// after the -200 offset of AllCardsToClosedDeck.
			for (int a = 0; a < SR.GSM_Solitaire.allCards.Count; a++) {
				if (SR.GSM_Solitaire.allCards[a].selfTransform.localPosition.x != 0) {
					return;
				}
			}
			if (SR.GSM_Solitaire.justUnhidedCard != null) {
				SR.GSM_Solitaire.justUnhidedCard.hiddenSide.enabled = true;
				// 179 rather than 180 makes every FloorToInt(...) == 180 check fail at once, so
				// the card cannot be played while it turns back face-down.
				SR.GSM_Solitaire.justUnhidedCard.selfTransform.localEulerAngles = new Vector3 (0, 179, 0);
				if (SR.GSM_Solitaire.justUnhidedCard.rotateScriptAnims != null) {
					if (SR.GSM_Solitaire.justUnhidedCard.rotateScriptAnims.selfGameObject.activeInHierarchy) {
						SR.GF_script.despawn (SR.GSM_Solitaire.justUnhidedCard.rotateScriptAnims.selfTransform, "common");
					}
				}
				SR.GF_script.AnimatePosition (SR.GSM_Solitaire.justUnhidedCard.selfTransform, SR.GSM_Solitaire.justUnhidedCard.selfTransform.localEulerAngles, new Vector3 (0, 0, 0), SR.GSM_Solitaire.cardAnimSpeed, "Rotation", true, "Linear", 0, null, null, null);
			}

			// Collects the cards stacked on the moved card without rescaling, so they travel back
			// with it.
			SR.GSM_Solitaire.recordedCard.GrabAllBelowCards (false);
			if (!SR.GSM_Solitaire.recordedSlot.closedDeckSlot) {
				SR.SlotManager.InsertCardIntoSlot (SR.GSM_Solitaire.recordedCard, SR.GSM_Solitaire.recordedSlot, true);
			}
			else {
				if (SR.GSM_Solitaire.noOfCardsToDraw == 1) {
					SR.SlotManager.InsertCardIntoSlot (SR.GSM_Solitaire.recordedCard, SR.GSM_Solitaire.recordedSlot, true);
				}
				// In draw-3 mode the recorded card is not reinserted directly; the coroutine
				// returns up to three open cards instead.
				if (SR.GSM_Solitaire.noOfCardsToDraw == 3) {
					StartCoroutine ("Send3CardsToClosedDeckWhenPressedUndoInDraw3CardMode");
				}
			}
			SR.GSM_Solitaire.recordedCard.ReleaseAllGrabbedCards (SR.GSM_Solitaire.cardAnimSpeed, false);
			SR.GSF_Solitaire.InstantiatePoint (-150, SR.GSM_Solitaire.recordedSlot.selfTransform.position, new Color (0.46f, 0, 0.207f), SR.GSM_Solitaire.cardAnimSpeed);
			// Only one step can be undone: clearing the record makes the next Undo take the else
			// branch.
			SR.GSM_Solitaire.recordedCard = null;
			SR.GSF_Solitaire.UndoBtnSprite.color = new Color (1, 1, 1, 0.5f);
			SR.sounds_script.play ("common/undo");
		}
		else {
			print ("You Did'nt Made A Move Yet");
		}
	}


	/// <summary>
	/// The 0.3 s wait and the 0.25 s sound delay stagger the returning cards. It stops early once
	/// the open deck runs out.
	/// </summary>
	public IEnumerator Send3CardsToClosedDeckWhenPressedUndoInDraw3CardMode () {
		yield return new WaitForSeconds (0.3f);
		for (int a = 0; a < 3; a++) {
			if (SR.GSM_Solitaire.openDeckSlot.lastChildCard != null) {
				StartCoroutine (PlaySoundWithDelay ("Solitaire/solitaire_tapdeck", 0.25f));
				SR.SlotManager.InsertCardIntoSlot (SR.GSM_Solitaire.openDeckSlot.lastChildCard, SR.GSM_Solitaire.closedDeckSlot, true);
				yield return new WaitForSeconds (0.2f);
			}
			else {
				yield break;
			}
		}
	}


	public IEnumerator PlaySoundWithDelay (string soundName, float delay) {
		yield return new WaitForSeconds (delay);
		SR.sounds_script.play (soundName);
	}


	/// <summary>
	/// Game over requires both decks empty and no card at exactly Y = 0. Setting gameComplete keeps
	/// the game-over sequence from starting twice.
	/// </summary>
	public void CheckForGameOver () {
		if (!SR.GSM_Solitaire.gameComplete) {
			if (SR.GSM_Solitaire.openDeckSlot.allChildCards.Count != 0 || SR.GSM_Solitaire.closedDeckSlot.allChildCards.Count != 0) {
				return;
			}
			for (int a = 0; a < 52; a++) {
				if (SR.GSM_Solitaire.allCards[a].selfTransform.localEulerAngles.y == 0) {
					return;
				}
			}
			SR.GSF_Solitaire.GameoverAnimtionRunning = true;
			SR.GSF_Solitaire.StartCoroutine (SR.GSF_Solitaire.GameOver ());
			SR.GSM_Solitaire.gameComplete = true;
			SR.GSM_Solitaire.cardsCanBeTouched = false;
			print ("GameComplete");
		}
	}

}
