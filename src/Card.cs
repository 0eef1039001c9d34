/*
 * Handles one solitaire card's touch input and placement rules through the shared SR scripts.
 * Finger down grabs a face-up card together with the cards on it. Finger up either draws from the
 * hidden deck or drops the card where Fits allows, and otherwise animates it back. Each drop or
 * automatic placement goes through MoveOnto, which records the move, places the card, shows points
 * and checks for game over.
 */
using UnityEngine;

public class Card : MonoBehaviour
{
	public SR SR;

	//Suit: 0 Hearts, 1 Diamonds, 2 Clubs, 3 Spades (the first two are red)
	public int CardColorIndex;
	//Rank: 1 Ace ... 13 King
	public int CardTypeIndex;

	public bool Hidden;
	public bool AcePlace;
	public bool DeckCard;
	public bool HiddenDeck;
	public bool Animating;

	public int RowIndex;
	public int ColumnIndex;
	/// <summary>
	/// Sibling index in its pile: parent.childCount - 1 marks the top card, and Fits reads 0 as the
	/// pile's empty base.
	/// </summary>
	public int HeiarchyIndex;

	public Card CollidedCardScript;

	[HideInInspector] public Transform SelfTransform;
	[HideInInspector] public Transform ChildCards;
	[HideInInspector] public Transform CardScaleAnimHelper;
	[HideInInspector] public MeshRenderer HiddenSideMeshRenderer;
	[HideInInspector] public MeshRenderer RevealedSideMeshRenderer;
	[HideInInspector] public tk2dSprite revealedSideSprite;

	private bool Grabbed;
	private Vector3 RecordedPosition;
	private RaycastHit hit;

	void Start ()
	{
		if (SR == null)
		{
			SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}
		SelfTransform = transform;
		// Children are read by position: 0 is the hidden face, 1 the revealed face and its sprite,
		// and 2 the holder of the cards stacked on this one.
		HiddenSideMeshRenderer = SelfTransform.GetChild(0).GetComponent<MeshRenderer>();
		RevealedSideMeshRenderer = SelfTransform.GetChild(1).GetComponent<MeshRenderer>();
		revealedSideSprite = SelfTransform.GetChild(1).GetComponent<tk2dSprite>();
		ChildCards = SelfTransform.GetChild(2);
	}

	//Finger down: a face-up card takes the cards lying on it along
	public void FingerOnCardTrue ()
	{
		if (Hidden || HiddenDeck || SR.GSF_Solitaire.GameoverAnimtionRunning || SR.GSF_Solitaire.GameStartAnimtionRunning || SR.GSF_Solitaire.CardAnimating)
		{
			return;
		}
		// From the deck, only the top card can be picked up.
		if (DeckCard && HeiarchyIndex != SelfTransform.parent.childCount - 1)
		{
			return;
		}

		SR.GSF_Solitaire.CountGameAsPlayed();

		Grabbed = true;
		RecordedPosition = SelfTransform.localPosition;
		SR.GSF_Solitaire.DisableColliders(this);
		SR.GSF_Solitaire.GrabAllBelowCards(this, false);
	}

	//Finger up: the hidden deck's top card is drawn, a grabbed card is dropped where it fits or goes back
	public void FingerOnCardFalse (bool TakeAction)
	{
		if (HiddenDeck)
		{
			if (TakeAction && HeiarchyIndex == SelfTransform.parent.childCount - 1)
			{
				SR.GSF_Solitaire.RecordMove(this);
				SR.CardSpawner.PlaceCard(this, 0, 1, true, string.Empty, 0.3f);
				SR.CardSpawner.UnHideCard(this, 0);
				SR.GSF_Solitaire.AdjustOnscreenDeckAndHiddenDeck();
			}
			return;
		}
		if (!Grabbed)
		{
			return;
		}
		Grabbed = false;

		Card DroppedOn = null;
		// The ray starts one unit further along +z and looks along +z for up to 200 units, so the
		// first collider past the card names the target.
		Vector3 RayOrigin = SelfTransform.position + new Vector3(0, 0, 1);
		if (TakeAction && Physics.Raycast(RayOrigin, Vector3.forward, out hit, 200))
		{
			DroppedOn = hit.collider.transform.parent.GetComponent<Card>();
		}

		if (DroppedOn != null && Fits(DroppedOn))
		{
			MoveOnto(DroppedOn);
		}
		else
		{
			CollidedCardScript = this;
			SR.GF_script.animate_position(SelfTransform, SelfTransform.localPosition, RecordedPosition, 0.3f, 0, "linear", "position", "RearrangeAllGrabCards");
		}
	}

	//Moves the card to a foundation it fits on; says whether it did
	public bool CheckForAutomaticCardPlace ()
	{
		// Children 2 to 5 of the first slot group are the four foundations; child 1 of each holds
		// the pile, whose last child is its top card.
		for (int i = 2; i < 6; i++)
		{
			Transform AceSlot = SR.GSF_Solitaire.Slots.GetChild(0).GetChild(i).GetChild(1);
			Card TopCard = AceSlot.GetChild(AceSlot.childCount - 1).GetComponent<Card>();

			if (Fits(TopCard))
			{
				MoveOnto(TopCard);
				return true;
			}
		}
		return false;
	}

	bool Fits (Card Target)
	{
		bool EmptySlot = Target.HeiarchyIndex == 0;

		if (Target.Hidden || Target.DeckCard || Target.HiddenDeck || Target == this)
		{
			return false;
		}
		if (Target.HeiarchyIndex != Target.SelfTransform.parent.childCount - 1)
		{
			return false;
		}
		if (Target.AcePlace)
		{
			// Only a single card, with nothing on it, can go to a foundation.
			if (ChildCards.childCount > 0)
			{
				return false;
			}
			// An empty foundation takes an Ace; otherwise it takes the same suit one rank higher,
			// so the 3 of Clubs goes on the 2 of Clubs.
			return EmptySlot ? CardTypeIndex == 1 : Target.CardColorIndex == CardColorIndex && CardTypeIndex == Target.CardTypeIndex + 1;
		}
		if (EmptySlot)
		{
			return CardTypeIndex == 13;
		}
		// On the tableau a card needs one rank lower and the other colour. For example, the 7 of
		// Hearts (0, red) fits on the 8 of Spades (3, black), because 0 < 2 differs from 3 < 2.
		return CardTypeIndex == Target.CardTypeIndex - 1 && (CardColorIndex < 2) != (Target.CardColorIndex < 2);
	}

	void MoveOnto (Card Target)
	{
		// The source flags are saved before PlaceCard, and the scoring below reads AcePlace
		// afterwards as the destination.
		bool FromDeck = DeckCard;
		bool FromAces = AcePlace;

		SR.GSF_Solitaire.RecordMove(this);
		SR.GSF_Solitaire.CheckForHiddenCard(this);

		CollidedCardScript = Target;
		SR.CardSpawner.PlaceCard(this, Target.RowIndex, Target.ColumnIndex, true, "RearrangeAllGrabCards", 0.3f);

		// Deck to foundation scores 150, tableau to foundation 100, deck to tableau 50 and
		// foundation to tableau -150; other moves score nothing.
		int Points = 0;
		if (AcePlace && FromDeck) Points = 150;
		if (AcePlace && !FromDeck && !FromAces) Points = 100;
		if (!AcePlace && FromDeck) Points = 50;
		if (!AcePlace && FromAces) Points = -150;

		if (Points != 0)
		{
			SR.GSF_Solitaire.InstantiatePoint(Points, Target.SelfTransform.position, Points > 0 ? new Color(0, 0.42f, 0.02f) : new Color(0.46f, 0, 0.207f));
		}

		SR.GSF_Solitaire.CheckForGameOver();
	}
}
