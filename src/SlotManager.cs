/*
 * Moves a card into a slot and keeps each slot's child list, top-card pointer and lastCard flags
 * consistent, along with the single undo record. InsertCardIntoSlot starts a coroutine that
 * detaches the card from its old slot and reparents it. It then picks a final local position by
 * slot kind and plays flips, points, sounds and trail particles for the move. Finally it appends
 * the card, records the move for undo and checks for game over. All shared state and services are
 * reached through SR, which Start looks up by object name when it is not already set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotManager : MonoBehaviour
{

    /// <summary>
    /// Every method here reads game state, animation, sound and pooling through this reference, so
    /// it must be set before a card is inserted.
    /// </summary>
    public SR SR;
    // Use this for initialization
    public void AssignVariables()
    {
        SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
    }

    void Start()
    {
        // Looks SR up only when it was not already assigned.
        if (SR == null)
        {
            AssignVariables();
        }
    }

    public void InsertCardIntoSlot(CardNew CardNew, Slot Slot, bool animateCard)
    {
        StartCoroutine(InsertCardIntoSlotCoroutine(CardNew, Slot, animateCard));
    }
    IEnumerator InsertCardIntoSlotCoroutine(CardNew CardNew, Slot Slot, bool animateCard)
    {
        // Read before RemoveCardFromPresentSlot clears activeSlot; it is null for a card that had
        // no slot, which the later checks treat as a first placement.
        Slot previousSlot = CardNew.activeSlot;

        // A move to a different slot clears justUnhidedCard; a first placement or a drop back into
        // the same slot leaves it.
        if (!DetermineWhetherCardWasPlacedInTheSameSlot(previousSlot, Slot))
        {
            SR.GSM_Solitaire.justUnhidedCard = null
;
        }
        RemoveCardFromPresentSlot(CardNew);

        CardNew.activeSlot = Slot;
        CardNew.selfTransform.parent = Slot.selfTransform;
        float animTime = SR.GSM_Solitaire.cardAnimSpeed;

        if (!animateCard) { animTime = 0; }
        // Puts the card at local z -3, well in front of stacked cards, whose depths are small
        // negatives, before it travels.
        CardNew.selfTransform.localPosition = new Vector3(CardNew.selfTransform.localPosition.x, CardNew.selfTransform.localPosition.y, -3);
        // Depth steps 0.05 per card already in the slot, e.g. 3 cards put the new one at z -0.15;
        // the count is read before the card is added, so it takes the next place.
        Vector3 CardNewFinalposition = new Vector3(0, 0, -Slot.allChildCards.Count * 0.05f);

        // When animated, the main move targets z -1.25, and a separate position call gets the
        // stacked depth with animTime as its last argument.
        if (Slot.closedDeckSlot)
        {
            if(animTime>0)
            {
                CardNewFinalposition = new Vector3(0, 0, -1.25f);

                SR.GF_script.AnimatePosition(CardNew.selfTransform, CardNew.selfTransform.localPosition, new Vector3(0, 0, -Slot.allChildCards.Count * 0.05f), 0.0f, "Position", true, "EaseIn", animTime);
            }
            
            // Rotation 0 on y is the face-down angle that UnhideCardIfAny and
            // DetermineY_PositionOfCardForKingSlot test for.
            CardNew.hiddenSide.enabled = true;
            SR.GF_script.AnimatePosition(CardNew.selfTransform, CardNew.selfTransform.localEulerAngles, new Vector3(0, 0, 0), animTime, "Rotation", true, "Linear");
        }


        if (Slot.openDeckSlot)
        {
            if (animTime > 0)
            {
                CardNewFinalposition = new Vector3(0, 0, -1.25f);
                SR.GF_script.AnimatePosition(CardNew.selfTransform, CardNew.selfTransform.localPosition, new Vector3(0, 0, -Slot.allChildCards.Count * 0.05f), 0.0f, "Position", true, "Linear", animTime);
               
            }
            // Only a card drawn from the closed deck turns to 180 degrees, the face-up angle, and
            // gets the HideCardBack callback.
            if (previousSlot != null && previousSlot.closedDeckSlot)
            {
                SR.GF_script.AnimatePosition(CardNew.selfTransform, CardNew.selfTransform.localEulerAngles, new Vector3(0, 180, 0), animTime, "Rotation", true, "Linear", 0, "HideCardBack");
            }
        }

        if (Slot.kingsSlot)
        {
            // Tableau stacks fan downward, and their depth steps 0.1 per card instead of 0.05.
            CardNewFinalposition = new Vector3(0, DetermineY_PositionOfCardForKingSlot(Slot), -Slot.allChildCards.Count * 0.1f);
            StartCoroutine(UnhideCardIfAny(CardNew, previousSlot, animTime));

            if (previousSlot != null)
            {
                // A tableau slot emptied by this move shows its placeholder image again.
                if (previousSlot.kingsSlot && previousSlot.lastChildCard == null)
                {
                    previousSlot.slotImage.SetActive(true);
                }
                // Scoring by source: open deck to tableau gives +50, foundation back to tableau
                // gives -150 with the penalty sound, and tableau to another tableau gives only
                // sound and trail.
                if (previousSlot.openDeckSlot)
                {
                    SR.GSF_Solitaire.InstantiatePoint(50, Slot.selfTransform.position, new Color(0, 0.42f, 0.02f), SR.GSM_Solitaire.cardAnimSpeed);
                    SR.sounds_script.solitaire_match.Play();
                    trailParticle(CardNew.selfTransform);
                }

                if (previousSlot.acesSlot)
                {
                    SR.GSF_Solitaire.InstantiatePoint(-150, Slot.selfTransform.position, new Color(0.46f, 0, 0.207f), 0);
                    SR.sounds_script.solitaire_penalty.Play();
                    trailParticle(CardNew.selfTransform);
                }

                if(previousSlot!=Slot && previousSlot.kingsSlot)
                {
                    SR.sounds_script.solitaire_match.Play();
                    trailParticle(CardNew.selfTransform);
                }
            }
        }


        if (Slot.acesSlot)
        {
            StartCoroutine(UnhideCardIfAny(CardNew, previousSlot, animTime));

            // Nothing plays for a first placement or a move between foundation slots; otherwise
            // the card scores +150 from the open deck or +100 from the tableau, and the foundation
            // sound plays.
            if (previousSlot != null && !previousSlot.acesSlot)
            {
                if (previousSlot.openDeckSlot)
                {
                    SR.GSF_Solitaire.InstantiatePoint(150, Slot.selfTransform.position, new Color(0, 0.42f, 0.02f), SR.GSM_Solitaire.cardAnimSpeed);
                    trailParticle(CardNew.selfTransform);
                }
                if (previousSlot.kingsSlot)
                {
                    SR.GSF_Solitaire.InstantiatePoint(100, Slot.selfTransform.position, new Color(0, 0.42f, 0.02f), SR.GSM_Solitaire.cardAnimSpeed);
                    trailParticle(CardNew.selfTransform);
                }
                SR.sounds_script.solitaire_aspot.Play();

            }
        }



        CardNew.activeSlot.allChildCards.Add(CardNew);
        if (CardNew.activeSlot.lastChildCard != null)
        {
            // Clears the old top card's flag, so only one card per slot has lastCard set.
            CardNew.activeSlot.lastChildCard.lastCard = false;
        }
        CardNew.activeSlot.lastChildCard = CardNew;
        CardNew.activeSlot.lastChildCard.lastCard = true;

        // With animateCard false, animTime is 0 and the card jumps straight to its place.
        if (animTime > 0)
        {
            CardNew.positionScriptAnims = SR.GF_script.AnimatePosition(CardNew.selfTransform, CardNew.selfTransform.localPosition, CardNewFinalposition, animTime, "Position", true, "Linear", 0);
        }
        else
        {
            CardNew.selfTransform.localPosition = CardNewFinalposition;
        }

        // Undo is recorded after the slot lists change, so CheckForGameOver sees the new layout.
        RecordCardAndSlot(CardNew, previousSlot);
        SR.CardManager.CheckForGameOver();


        // The whole body runs on the first frame; this is its only yield.
        yield return null;
    }

    void trailParticle(Transform parent)
    {
        // The pooled trail is parented to the card so it follows the move, and lives 0.3.
        Transform Particles = SR.newPool.spawn("TrailParticle", parent.position, parent).selfTransform;
        Particles.GetComponent<particleBridge>().life= 0.3f;
    }


    /// <summary>
    /// Keeps one-step undo: each qualifying move overwrites the last one. First placements,
    /// open-deck cards returning to the closed deck, drops into the same slot and deals from the
    /// closed deck onto the tableau are not recorded.
    /// </summary>
    public void RecordCardAndSlot(CardNew CardNew, Slot previousSlot)
    {
        if (previousSlot == null)
        {
            return;
        }
        if (previousSlot.openDeckSlot && CardNew.activeSlot.closedDeckSlot)
        {
            return;
        }

        if (previousSlot == CardNew.activeSlot)
        {
            return;
        }
        if (previousSlot.closedDeckSlot && CardNew.activeSlot.kingsSlot)
        {
            return;
        }

        SR.GSM_Solitaire.recordedCard = CardNew;
        SR.GSM_Solitaire.recordedSlot = previousSlot;
        // Shows the undo button at full opacity once there is something to undo.
        SR.GSF_Solitaire.UndoBtnSprite.color = new Color(1, 1, 1, 1);
    }


    /// <summary>
    /// A null previous slot counts as the same slot, so a first placement is not treated as a move.
    /// </summary>
    public bool DetermineWhetherCardWasPlacedInTheSameSlot(Slot previousSlot, Slot activeSlot)
    {
        if (previousSlot == null)
        {
            return true;
        }
        if (previousSlot == activeSlot)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// After a card leaves a tableau slot, flips that slot's new top card if it is still face-down
    /// (y exactly 0) and awards 50 points. Once animTime has passed, it runs CheckForGameOver
    /// again.
    /// </summary>
    public IEnumerator UnhideCardIfAny(CardNew CardNew, Slot previousSlot, float animTime)
    {
        if (!DetermineWhetherCardWasPlacedInTheSameSlot(previousSlot, CardNew.activeSlot))
        {
            if (previousSlot != null && previousSlot.kingsSlot)
            {
                if (previousSlot.lastChildCard != null)
                {
                    if (previousSlot.lastChildCard.selfTransform.localEulerAngles.y == 0)
                    {
                        SR.GSM_Solitaire.justUnhidedCard = previousSlot.lastChildCard;
                        // The flip starts after half of animTime.
                        previousSlot.lastChildCard.rotateScriptAnims = SR.GF_script.AnimatePosition(previousSlot.lastChildCard.selfTransform, previousSlot.lastChildCard.selfTransform.localEulerAngles, new Vector3(0, 180, 0), animTime, "Rotation", true, "Linear", animTime / 2, "HideCardBack");
                        SR.GSF_Solitaire.InstantiatePoint(50, previousSlot.selfTransform.position, new Color(0, 0.42f, 0.02f), SR.GSM_Solitaire.cardAnimSpeed);

                        yield return new WaitForSeconds(animTime);
                        SR.CardManager.CheckForGameOver();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaves the old slot consistent: its top becomes the list's last element, or null when the
    /// list is empty. A card with no slot is left untouched.
    /// </summary>
    public void RemoveCardFromPresentSlot(CardNew CardNew)
    {
        if (CardNew.activeSlot != null)
        {
            CardNew.activeSlot.allChildCards.Remove(CardNew);

            if (CardNew.activeSlot.allChildCards.Count > 0)
            {
                CardNew.activeSlot.lastChildCard = CardNew.activeSlot.allChildCards[CardNew.activeSlot.allChildCards.Count - 1];
                CardNew.activeSlot.lastChildCard.lastCard = true;
            }
            else
            {
                CardNew.activeSlot.lastChildCard = null;
            }
            CardNew.activeSlot = null;
        }
    }

    /// <summary>
    /// Sums a downward offset per card already in the slot: 0.4 for face-up cards (y 180) and 0.3
    /// otherwise; e.g. two face-down cards and one face-up card give -1.0.
    /// </summary>
    float DetermineY_PositionOfCardForKingSlot(Slot kingSlot)
    {
        float YPosition = 0;

        for (int i = 0; i < kingSlot.allChildCards.Count; i++)
        {
            if (Mathf.FloorToInt(kingSlot.allChildCards[i].selfTransform.localEulerAngles.y) == 180)
            {
                YPosition -= 0.4f;
            }
            else
            {
                YPosition -= 0.3f;
            }
        }

        return YPosition;
    }

    /// <summary>
    /// Waits one card animation, spawns the card's named animation under the slot, moved 0.7 down
    /// and 4 toward negative z, restarts it, and despawns it 0.9 seconds later.
    /// </summary>
    IEnumerator InstantiateParticles(string cardName, Slot Slot)
    {
        yield return new WaitForSeconds(SR.GSM_Solitaire.cardAnimSpeed);
        Transform Particles = SR.GF_script.instantiate(cardName + "Anim", new Vector3(0, 0, 0), Slot.selfTransform, "Solitaire");
        Particles.GetComponent<tk2dSpriteAnimator>().Stop();
        Particles.GetComponent<tk2dSpriteAnimator>().Play();
        Particles.localPosition = new Vector3(0, 0, 0);
        Particles.Translate(0, -0.7f, -4);

        yield return new WaitForSeconds(0.9f);
        SR.GF_script.despawn(Particles, "Solitaire");
    }
}
