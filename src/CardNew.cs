/*
 * Represents one draggable playing card: its slot, rank (cardIndex), cardColor, cardType and the
 * cards it is carrying. finger_touched starts a drag, Update follows the matching touch or, in the
 * editor, the mouse, and finger_lifted raycasts to find a card or empty column under the card.
 * PlaceCard then picks the destination. GrabAllBelowCards reparents the cards stacked above into
 * childCards so they move as one, and ReleaseAllGrabbedCards later inserts them into whatever slot
 * this card ended in. Legality comes from SR.CardManager and every slot change goes through
 * SR.SlotManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CardNew: MonoBehaviour {

	public SR SR;

	public Slot activeSlot;
	public List <CardNew> childCards = new List<CardNew> ();
	public bool hidden;
	public int cardIndex;
	public string cardColor;
	public string cardType;
	public bool lastCard;
	public ScriptAnims positionScriptAnims;
	public ScriptAnims scalingScriptAnims;
	public ScriptAnims rotateScriptAnims;

	[HideInInspector]
	public Transform selfTransform;
	[HideInInspector]
	public GameObject selfGameObject;
	[HideInInspector]
	public Transform revealedSide;
	[HideInInspector]
	public MeshRenderer hiddenSide;

	private bool mouseHeldDown;
	private int fingerID;
	private Transform childTransform;
	private Vector3 fingerRecordedPosition;
	[HideInInspector]
	public Vector3 FingerLiftedPosition;
	private Vector3 childTransformRecordedPosition;
	private Card Card;
	private Touch touch;
	private float temp_x;
	private float temp_y;
	private RaycastHit hit;
	private int layerMask = 1 << 8;

	/// <summary>
	/// Expects child 0 to be the back, with a MeshRenderer and GUI_TAGS, and child 1 to be the
	/// revealed face.
	/// </summary>
	public void AssignVariables () {
		SR = GameObject.Find ("Scripts_Reference").GetComponent<SR> ();
		selfTransform = transform;
		hiddenSide = selfTransform.GetChild (0).GetComponent<MeshRenderer> ();
		revealedSide = selfTransform.GetChild (1);
		childTransform = selfTransform.GetChild (0);
		childTransform.GetComponent<GUI_TAGS> ().solitaireCard = true;
	}

	void Start () {
		if (SR == null) {
			AssignVariables ();
		}
		// Runs even when SR was already set, so the transform caches are filled either way.
		selfTransform = transform;
		childTransform = selfTransform.GetChild (0);
		childTransform.GetComponent<GUI_TAGS> ().solitaireCard = true;
	}




	void Update () {
		if (mouseHeldDown) {
			for (int a = 0; a < Input.touchCount; a++) {
				touch = Input.touches[a];
				// Only the finger that began the drag moves the card; other touches are ignored.
				if (touch.fingerId == fingerID) {
					if (touch.phase == TouchPhase.Moved) {
						finger_moved (touch.position);
					}
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						finger_lifted (touch.position);
					}
				}
			}
			// In the editor the mouse drives the card every frame while it is held.
			if (Application.isEditor) {
				finger_moved (Input.mousePosition);
				if (Input.GetMouseButtonUp (0)) {
					finger_lifted (Input.mousePosition);
				}
			}
		}
	}


	public void finger_touched (int fingerID_local, Vector3 fingerPosition) {
		if (SR.GSM_Solitaire.cardsCanBeTouched) {
			if (activeSlot == null) {
				return;
			}
			// A card that is already carrying grabbed cards, or is still animating its position,
			// cannot start a new drag.
			if (childCards.Count > 0) {
				return;
			}
			if (positionScriptAnims != null) {
				return;
			}
			// Tapping a closed-deck card triggers a draw; the rotation check below then decides
			// whether a drag also starts.
			if (activeSlot.closedDeckSlot) {
				SR.CardManager.StartCoroutine (SR.CardManager.OpenNewCardBtn ());
			}
			if (Mathf.FloorToInt (selfTransform.localEulerAngles.y) != 180) {
				return;
			}
			// From the open deck and the ace slots only the top card may be picked up.
			if (activeSlot.openDeckSlot || activeSlot.acesSlot) {
				if (!lastCard) {
					return;
				}
			}
			if (activeSlot.kingsSlot && activeSlot.lastChildCard.positionScriptAnims != null) {
				return;
			}
			// Lifting a king hides its column's empty-slot image.
			if (activeSlot.kingsSlot && cardIndex == 13) {
				activeSlot.slotImage.SetActive (false);
			}
			SR.GSF_Solitaire.CountGameAsPlayed ();
			mouseHeldDown = true;
			fingerID = fingerID_local;
			fingerRecordedPosition = fingerPosition;
			childTransformRecordedPosition = selfTransform.localPosition;
			GrabAllBelowCards ();
		}
	}


	private void finger_moved (Vector3 fingerPosition) {
		// Screen movement is divided by 40·(width/800) pixels per unit, so at 800 px wide 40 px of
		// finger travel moves the card 1 unit, and at 1600 px it takes 80 px. z = -30 lifts the
		// card above the table.
		temp_x = childTransformRecordedPosition.x + (fingerPosition.x - fingerRecordedPosition.x) / (40 * (Screen.width / 800f));
		temp_y = childTransformRecordedPosition.y + (fingerPosition.y - fingerRecordedPosition.y) / (40 * (Screen.height / 480f));
		selfTransform.localPosition = new Vector3 (temp_x, temp_y, -30);
	}

	/// <summary>
	/// A tap with an immediate release, so the card skips dragging and goes straight to PlaceCard's
	/// automatic choices.
	/// </summary>
	public void vr_interacted () {
		finger_touched (0, Vector3.zero);
		finger_lifted (Vector3.zero);
	}



	private void finger_lifted (Vector3 FingerPosition) {
		if (mouseHeldDown) {
			mouseHeldDown = false;
			FingerLiftedPosition = FingerPosition;
			CardNew ClosestCard = null;
			Slot ClosestSlot = null;
			// Casts 200 units along +z from a point 1 unit further along +z than the card. The hit
			// collider's parent is the card or slot that owns it.
			Vector3 rayOrigin = new Vector3 (selfTransform.position.x, selfTransform.position.y, selfTransform.position.z + 1);
			if (Physics.Raycast (rayOrigin, Vector3.forward, out hit, 200)) {
				ClosestCard = hit.collider.transform.parent.GetComponent<CardNew> ();
				// An empty slot is only looked for when the dragged card is a king, so PlaceCard
				// gets a slot only in that case.
				if (ClosestCard == null && cardIndex == 13) {
					ClosestSlot = hit.collider.transform.parent.GetComponent<Slot> ();
				}
			}
			Debug.DrawLine (transform.position, hit.point, Color.red, 5);
			PlaceCard (ClosestCard, ClosestSlot);
		}
	}


	/// <summary>
	/// Tries, in order: the slot of the card dropped on, if legal; an empty column for a king;
	/// then, unless the card comes from an ace slot, the first accepting ace slot and then the
	/// first accepting king slot. Otherwise the card snaps back to its own slot with no delay.
	/// </summary>
	public void PlaceCard (CardNew collidedCard, Slot collidedSlot) {
		if (collidedCard != null && collidedCard.childCards.Count == 0 && collidedCard.lastCard) {
			if (Mathf.FloorToInt (collidedCard.selfTransform.localEulerAngles.y) == 180 && SR.CardManager.CheckWhetherCardCanFitIntoSlot (this, collidedCard.activeSlot)) {
				SR.SlotManager.InsertCardIntoSlot (this, collidedCard.activeSlot, true);
				ReleaseAllGrabbedCards (SR.GSM_Solitaire.cardAnimSpeed);
				return;
			}
		}
		if (collidedSlot != null && collidedSlot.kingsSlot && collidedSlot.lastChildCard == null) {
			SR.SlotManager.InsertCardIntoSlot (this, collidedSlot, true);
			ReleaseAllGrabbedCards (SR.GSM_Solitaire.cardAnimSpeed);
			return;
		}
		if (!activeSlot.acesSlot) {
			Slot aceSlot = SR.CardManager.CheckWhetherCardCanFitIntoAnyAcesSlot (this);
			if (aceSlot != null) {
				SR.SlotManager.InsertCardIntoSlot (this, aceSlot, true);
				ReleaseAllGrabbedCards (SR.GSM_Solitaire.cardAnimSpeed);
				return;
			}
			else {
				Slot kingSlot = SR.CardManager.CheckWhetherCardCanFitIntoAnyKingsSlot (this);
				if (kingSlot != null) {
					SR.SlotManager.InsertCardIntoSlot (this, kingSlot, true);
					ReleaseAllGrabbedCards (SR.GSM_Solitaire.cardAnimSpeed);
					return;
				}
			}
		}
		SR.SlotManager.InsertCardIntoSlot (this, activeSlot, false);
		ReleaseAllGrabbedCards (0);
		SR.sounds_script.play ("Solitaire/solitaire_back");
	}




	/// <summary>
	/// Needs this card to be in activeSlot. It repeatedly takes the slot's top card until this card
	/// is on top. Example: for column [5,4,3] grabbing 5, childCards becomes [3,4].
	/// </summary>
	public void GrabAllBelowCards (bool scaleWhilegrabbing = true) {
		if (scaleWhilegrabbing) {
			ScaleCard (1.25f);
		}
		while (activeSlot.lastChildCard != this) {
			if (scaleWhilegrabbing) {
				activeSlot.lastChildCard.ScaleCard (1.25f);
			}
			activeSlot.lastChildCard.selfTransform.parent = selfTransform;
			childCards.Add (activeSlot.lastChildCard);
			SR.SlotManager.RemoveCardFromPresentSlot (activeSlot.lastChildCard);
		}
	}




	public void ReleaseAllGrabbedCards (float waitBeforeReleasing, bool scaleWhileReleasing = true) {
		StartCoroutine (ReleaseAllGrabbedCardsCoroutine (waitBeforeReleasing, scaleWhileReleasing));
	}


	/// <summary>
	/// Scaling back happens at once; the reinsertion waits for the card's own move animation.
	/// </summary>
	private IEnumerator ReleaseAllGrabbedCardsCoroutine (float waitBeforeReleasing, bool scaleWhileReleasing) {
		if (scaleWhileReleasing) {
			ScaleCard (1);
			for (int a = 0; a < childCards.Count; a++) {
				childCards[a].ScaleCard (1);
			}
		}
		yield return new WaitForSeconds (waitBeforeReleasing);
		// Takes from the end, so [3,4] is reinserted as 4 then 3, rebuilding 5,4,3 in the card's
		// current activeSlot.
		while (childCards.Count > 0) {
			CardNew childCard = childCards[childCards.Count - 1];
			childCards.Remove (childCard);
			SR.SlotManager.InsertCardIntoSlot (childCard, activeSlot, false);
		}
	}




	public void HideCardBack () {
		hiddenSide.enabled = false;
	}


	/// <summary>
	/// Cancels any running scale animation first, then starts a 0.15 s scale of the face only.
	/// </summary>
	public void ScaleCard (float scaleToAmount) {
		if (scalingScriptAnims != null) {
			if (scalingScriptAnims.selfGameObject.activeInHierarchy) {
				SR.GF_script.despawn (scalingScriptAnims.selfTransform, "common");
			}
		}
		Vector3 VectorToAnimate = new Vector3 (scaleToAmount, scaleToAmount, scaleToAmount);
		scalingScriptAnims = SR.GF_script.AnimatePosition (revealedSide, revealedSide.localScale, VectorToAnimate, 0.15f, "Scale", true, "Linear", 0, null, null, null);
	}
}
