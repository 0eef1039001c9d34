/*
 * Holds shared solitaire state that the other scripts read and write: the draw count, the flag
 * choosing the CardManager or CardSpawner path, the card lists, the ace and king slots, and the
 * deck slots. It also runs in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class GSM_Solitaire : MonoBehaviour {
	public SR SR;

	public int noOfCardsToDraw;
	public bool gameComplete;
	public bool cardsCanBeTouched;

	/// <summary>
	/// GSF_SolitaireGui reads this flag to choose between the CardManager and CardSpawner paths.
	/// </summary>
	public bool newSystem; //if this is false use Old system
	public bool oldSystem;
	public bool makeChangesAccordingToTheSystem;
	
	public Transform allCardsParent;
	public float cardAnimSpeed;

	public List<CardNew> allCards = new List<CardNew>();

	public List<CardNew> allCardsFixedArrangement = new List<CardNew>();

	public List<Slot> aceSlots = new List<Slot>();
	public List<Slot> kingSlots = new List<Slot>();
	public CardNew justUnhidedCard;

	public CardNew recordedCard;
	public Slot recordedSlot;
	public Slot closedDeckSlot;
	public Slot openDeckSlot;

	public void AssignVariables() {
		SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
	}

	void Update () {
	}

}
