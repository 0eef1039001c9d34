/*
 * Deals and resets a solitaire layout in Unity. Dealing runs as a coroutine: it resets score and
 * bonus state on SR.GSF_Solitaire, then moves 28 random cards from OffScreenDeck into a
 * seven-column triangle, with only each column's last card face up, and then drops the rest into
 * the deck slot. PlaceCard is the shared step that reparents a card into a slot, copies the slot's
 * role flags and works out its stacked position. HideCard and UnHideCard flip cards by rotating
 * them and toggling the two face renderers on timers. A separate coroutine counts the bonus down
 * each frame until it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class CardSpawner : MonoBehaviour
{
    public SR SR;
    /// <summary>
    /// Column that receives the next dealt card; dealing moves it across 0 to 6 and wraps it to
    /// ColumnFilledTill.
    /// </summary>
    public int ActiveColumn;
    /// <summary>
    /// Number of deal passes finished so far, which is also the first column of the current pass.
    /// </summary>
    public int ColumnFilledTill;
    /// <summary>
    /// Reused by the deal loop for the card currently being placed.
    /// </summary>
    public Card CardScript;

    void Start()
    {
        // A reference assigned in the Inspector is kept; otherwise the object named
        // "Scripts_Reference" must exist, or GetComponent is called on null.
        if (SR == null)
        {
            SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
        }
    }

    void Update()
    {
        // The K key triggers a redeal.
        if (Input.GetKeyUp("k"))
        {
            SpawnCards();
        }
    }

    public void SpawnCards()
    {
        StartCoroutine("SpawnCardsCoroutine");
    }

    /// <summary>
    /// Each card is placed with a 0.1s animation and the loop waits 0.025s between cards, so the
    /// deal plays out over frames while GameStartAnimtionRunning is true.
    /// </summary>
    public IEnumerator SpawnCardsCoroutine()
    {
        // Hides these objects in the first slot row; they are faded back in at the end of the
        // deal.
        SR.GSF_Solitaire.Slots.GetChild(0).GetChild(1).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);

        for (int k = 1; k < 6; k++)
        {
            SR.GSF_Solitaire.Slots.GetChild(0).GetChild(k).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
            if (k != 1)
            {
                SR.GSF_Solitaire.Slots.GetChild(0).GetChild(k).GetChild(1).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(false);
            }
        }

        SR.sounds_script.solitaire_deal.Play();

        ActiveColumn = 0;
        ColumnFilledTill = 0;
        SR.GSF_Solitaire.NoOfHiddenCards = 0;
        SR.GSF_Solitaire.Score = 0;
        // Stops any running countdown before Bonus is reset; the stop by name matches
        // BonusReducer, which also starts it by name.
        StopCoroutine("BonusReducerCoroutine");
        SR.GSF_Solitaire.Bonus = 50000;
        SR.GSF_Solitaire.BonusTextMesh.text = "50,000";
        SR.GSF_Solitaire.ScoreTextMesh.text = "0";
        SR.GSF_Solitaire.BonusReducerMultiplier = 1;
        SR.GSF_Solitaire.BonusTextMeshDropShadow.text = "50,000";
        SR.GSF_Solitaire.ScoreTextMeshDropShadow.text = "0";

        SR.GSF_Solitaire.RecordedCardScript = null;

        SR.GSF_Solitaire.UndoBtnSprite.color = new Color(1, 1, 1, 0.5f);

        SR.GSF_Solitaire.GameStartAnimtionRunning = true;

        SR.GSF_Solitaire.ShuffleDeckBtn.SetActive(true);

        SR.GSF_Solitaire.OnScreenDeck.localPosition = new Vector3(0, 0, 0);
        SR.GSF_Solitaire.HiddenDeck.localPosition = new Vector3(0, 0, 0);

        for (int k = 0; k < 28; k++)
        {
            // Picks a random remaining card. Each placed card is reparented out of OffScreenDeck,
            // so it can't be picked twice.
            CardScript = SR.GSF_Solitaire.OffScreenDeck.GetChild(UnityEngine.Random.Range(0, SR.GSF_Solitaire.OffScreenDeck.childCount)).GetComponent<Card>();

            CardScript.SelfTransform.position = SR.GSF_Solitaire.OnScreenDeck_1.position;

            PlaceCard(CardScript, 1, ActiveColumn, true, "", 0.1f);

            // These are the first index of each pass (passes of 7, 6, 5, 4, 3, 2 and 1 cards). The
            // first card of a pass is the last card its column receives, so it is dealt face up.
            if(k == 0 || k == 7 || k == 13 || k == 18 || k == 22 || k == 25 || k == 27)
            {
                UnHideCard(CardScript, 0.25f);
            }
            else
            {
                HideCard(CardScript, true, false);
            }

            ActiveColumn++;
            // Wrapping past column 6 starts the next pass one column further right. For example,
            // after k=6 the pass count becomes 1 and k=7 goes to column 1, so column c ends up
            // holding c+1 cards.
            if (ActiveColumn == 7)
            {
                ColumnFilledTill++;
                ActiveColumn = ColumnFilledTill;
            }
            yield return new WaitForSeconds(0.025f);
        }

        // Every card not dealt to the tableau goes straight into the deck slot, without animation.
        CardsToHiddenDeck();

        for (int k = 1; k < 6; k++)
        {
            SR.GF_script.opacityIncrease(SR.GSF_Solitaire.Slots.GetChild(0).GetChild(k).GetChild(1).GetChild(0).GetChild(1).gameObject,3);
            if (k != 1)
            {
                SR.GF_script.opacityIncrease(SR.GSF_Solitaire.Slots.GetChild(0).GetChild(k).GetChild(1).GetChild(0).GetChild(1).GetChild(0).gameObject,3);
            }
        }
        // Activates these objects in all seven tableau columns of the second slot row.
        for (int k = 0; k < 7; k++)
        {
            SR.GSF_Solitaire.Slots.GetChild(1).GetChild(k).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
            SR.GSF_Solitaire.Slots.GetChild(1).GetChild(k).GetChild(1).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(true);
        }

        // The flag is held a little longer after the last deal so late flips and placements can
        // finish.
        yield return new WaitForSeconds(0.5f);

        SR.GSF_Solitaire.GameStartAnimtionRunning = false;

        // Acts on the top card of HiddenDeck, so HiddenDeck must hold at least one card here.
        SR.GSF_Solitaire.HiddenDeck.GetChild(SR.GSF_Solitaire.HiddenDeck.childCount - 1).GetComponent<Card>().FingerOnCardFalse(true);
    }

    public void BonusReducer()
    {
        StartCoroutine("BonusReducerCoroutine");
    }
    public void BonusReducerStop()
    {
        StopCoroutine("BonusReducerCoroutine");
    }
    /// <summary>
    /// Reduces Bonus by 100 per second times BonusReducerMultiplier, updating the text every frame.
    /// </summary>
    public IEnumerator BonusReducerCoroutine()
    {
        int RoundedBonus = 0;        
        while (SR.GSF_Solitaire.Bonus > 0)
        {
            if(SR.GSF_Solitaire.Bonus < 0)
            {
                SR.GSF_Solitaire.Bonus = 0;
            }
            SR.GSF_Solitaire.Bonus -= 100 * Time.deltaTime * SR.GSF_Solitaire.BonusReducerMultiplier;
            RoundedBonus = Mathf.FloorToInt(SR.GSF_Solitaire.Bonus);            
            // Integer division rounds down to a multiple of 10. For example, 49987.6 floors to
            // 49987 and shows as 49980.
            RoundedBonus = RoundedBonus / 10 * 10;

            SR.GSF_Solitaire.BonusTextMesh.text = SR.GF_script.FormattedNumber(RoundedBonus);
            SR.GSF_Solitaire.BonusTextMeshDropShadow.text = SR.GSF_Solitaire.BonusTextMesh.text;

            yield return null;
        }
        // The last frame's subtraction can overshoot below zero, so Bonus is clamped before the
        // final text is written.
        if(SR.GSF_Solitaire.Bonus < 0)
        {
            SR.GSF_Solitaire.Bonus = 0;
        }
        SR.GSF_Solitaire.BonusTextMesh.text = "" + Mathf.FloorToInt(SR.GSF_Solitaire.Bonus);
    }

    /// <summary>
    /// Face-down means the rotation ends at 0 (or 360) with only the hidden-side renderer enabled.
    /// </summary>
    public void HideCard(Card CardScript, bool IncreaseHiddenCardsCount, bool FlipAnimation, float WaitBeforePlayingFlipAnimation = 0)
    {
        CardScript.Hidden = true;

        if (FlipAnimation)
        {
            // Spins 180 to 360 over 0.3s; the renderers swap at 0.2s, part way through the turn.
            SR.GF_script.animate_position(CardScript.SelfTransform, new Vector3(0, 180, 0), new Vector3(0, 360, 0), 0.3f, WaitBeforePlayingFlipAnimation, "linear", "rotation", "", "w", "w");
            MeshRendererOnOff(CardScript.HiddenSideMeshRenderer, 0.2f, true);
            MeshRendererOnOff(CardScript.RevealedSideMeshRenderer, 0.2f, false);
        }
        else
        {
            // Without animation the card snaps to rotation 0 and the renderers are toggled with no
            // wait.
            CardScript.SelfTransform.eulerAngles = new Vector3(0, 0, 0);
            MeshRendererOnOff(CardScript.HiddenSideMeshRenderer, 0, true);
            MeshRendererOnOff(CardScript.RevealedSideMeshRenderer, 0, false);
        }

        // Callers that only flip a card, without adding a new hidden card, pass false so
        // NoOfHiddenCards isn't counted twice.
        if (IncreaseHiddenCardsCount)
        {
            SR.GSF_Solitaire.NoOfHiddenCards++;
        }
    }

    public void MeshRendererOnOff(MeshRenderer MeshRendererObject, float WaitTime, bool Value)
    {
        StartCoroutine(MeshRendererOnOffCoroutine(MeshRendererObject, WaitTime, Value));
    }

    /// <summary>
    /// Lets renderer changes line up with a flip animation that is already running.
    /// </summary>
    public IEnumerator MeshRendererOnOffCoroutine(MeshRenderer MeshRendererObject, float WaitTime, bool Value)
    {
        yield return new WaitForSeconds(WaitTime);
        MeshRendererObject.enabled = Value;
    }

    public void UnHideCard(Card CardScript, float WaitBeforePlayingFlipAnimation)
    {
        // With a delay the card is first set to rotation 0, so it stays face-down while it waits
        // to flip.
        if(WaitBeforePlayingFlipAnimation > 0)
        {
            CardScript.SelfTransform.eulerAngles = new Vector3(0, 0, 0);
        }
        
        
        SR.GF_script.animate_position(CardScript.SelfTransform, new Vector3(0, 0, 0), new Vector3(0, 180, 0), 0.3f, WaitBeforePlayingFlipAnimation, "linear", "rotation", "", "w", "w");

        CardScript.Hidden = false;

        // The revealed face turns on when the flip starts, and the hidden face turns off when it
        // ends, 0.3s later.
        MeshRendererOnOff(CardScript.HiddenSideMeshRenderer, WaitBeforePlayingFlipAnimation + 0.3f, false);
        MeshRendererOnOff(CardScript.RevealedSideMeshRenderer, WaitBeforePlayingFlipAnimation, true);
    }

    public void CardsToHiddenDeck()
    {
        // Each PlaceCard call reparents the chosen card into slot row 0 column 0, which lowers
        // childCount, so the loop ends once OffScreenDeck is empty.
        while(SR.GSF_Solitaire.OffScreenDeck.childCount > 0)
        {
            Card CardScript = SR.GSF_Solitaire.OffScreenDeck.GetChild(UnityEngine.Random.Range(0, SR.GSF_Solitaire.OffScreenDeck.childCount)).GetComponent<Card>();
            CardScript.SelfTransform.eulerAngles = new Vector3(0, 0, 0);
            CardScript.RevealedSideMeshRenderer.enabled = false;

            PlaceCard(CardScript, 0, 0, false);            
        }
    }

    public void CheckForShuffleCardVisibility()
    {
        // Acts only when the deck slot holds two or fewer Card-tagged children; otherwise the
        // button is left as it is.
        if(CalculateChildcount(SR.GSF_Solitaire.Slots.GetChild(0).GetChild(0).GetChild(1)) <= 2)
        {
            if(CalculateChildcount(SR.GSF_Solitaire.Slots.GetChild(0).GetChild(1).GetChild(1)) == 1)
            {
                SR.GSF_Solitaire.ShuffleDeckBtn.SetActive(false);
            }
            else
            {
                SR.GSF_Solitaire.ShuffleDeckBtn.SetActive(true);
            }            
        }
    }

    public void PlaceCard(Card CardScript, int RowToPlaceOn, int ColumnToPlaceOn, bool PlacingAnimation, string FunctionToRunOnAnimationComplete = "", float CardAnimationSpeed = 0.3f)
    {  
        // Child 1 of a slot holds its cards. Its child 0 must carry a Card component, because
        // PlaceCard reads the slot's role flags from it.
        var SlotCardHolder = SR.GSF_Solitaire.Slots.GetChild(RowToPlaceOn).GetChild(ColumnToPlaceOn).GetChild(1);

        CardScript.RowIndex = RowToPlaceOn;
        CardScript.ColumnIndex = ColumnToPlaceOn;

        // Animated placement counts only Card-tagged children, while instant placement uses the
        // raw child count. Either count is taken before reparenting, so the card's own transform
        // is not included.
        if (PlacingAnimation)
        {
            CardScript.HeiarchyIndex = CalculateChildcount(SlotCardHolder);
        }
        else
        {
            CardScript.HeiarchyIndex = SlotCardHolder.childCount;
        }

        CardScript.SelfTransform.parent = SlotCardHolder;

        Vector3 CardPosition = new Vector3(0, 0, 0);

        CardScript.AcePlace = false;
        CardScript.DeckCard = false;
        CardScript.HiddenDeck = false;

        Card FirstChildCard = SlotCardHolder.GetChild(0).GetComponent<Card>();

        // In ace, deck and hidden-deck slots cards sit in one pile, separated only by depth, and
        // take on the slot's role. A card placed in the hidden deck is also marked Hidden.
        if (FirstChildCard.AcePlace || FirstChildCard.DeckCard || FirstChildCard.HiddenDeck)
        {
            CardPosition = new Vector3(0, 0, -1 * CardScript.HeiarchyIndex);

            if (FirstChildCard.AcePlace)
            {
                CardScript.AcePlace = true;
            }
            if (FirstChildCard.DeckCard)
            {
                CardScript.DeckCard = true;
            }
            if (FirstChildCard.HiddenDeck)
            {
                CardScript.HiddenDeck = true;
                CardScript.Hidden = true;
            }            
        }
        else
        {
            // Tableau cards step down 0.4 per index, and each hidden card beneath them shrinks
            // that step by 0.3. For example, with HeiarchyIndex 3 and two hidden cards below, y =
            // -0.8 + 0.6 = -0.2.
            float YcardOffset = -0.4f * (CardScript.HeiarchyIndex - 1);

            // The loop starts at 1 to skip the slot's base child and stops before the last child,
            // which is the card just reparented.
            for (int i = 1; i < CardScript.SelfTransform.parent.childCount - 1; i++)
            {
                if (CardScript.SelfTransform.parent.GetChild(i).tag == "Card" && CardScript.SelfTransform.parent.GetChild(i).GetComponent<Card>().Hidden)
                {
                    YcardOffset += 0.3f;
                }
            }

            CardPosition = new Vector3(0, YcardOffset, -1 * CardScript.HeiarchyIndex);
        }

        CheckForShuffleCardVisibility();

        if (PlacingAnimation)
        {
            if (SR.GSF_Solitaire.GameoverAnimtionRunning)
            {
                FunctionToRunOnAnimationComplete = "PlaceCardErrorCorrection";
            }
            // Animates from the card's current world position, pushed 50 units back in z, to the
            // computed local position.
            SR.GF_script.animate_position(CardScript.SelfTransform, CardScript.SelfTransform.position - new Vector3(0,0,50), CardPosition, CardAnimationSpeed, 0, "linear", "position", FunctionToRunOnAnimationComplete, "w", "l");

            // Only default-speed placements get the delayed snap; the faster deal placements at
            // 0.1s do not.
            if (!SR.GSF_Solitaire.GameoverAnimtionRunning && CardAnimationSpeed == 0.3f)
            {
                StartCoroutine(PlaceObjectErrorCorrection(CardScript, CardAnimationSpeed + 0.1f, CardPosition));
            }            
        }
        else
        {
            // The revealed-side scale is set here right away; animated placements set it later in
            // PlaceObjectErrorCorrection.
            CardScript.SelfTransform.localPosition = CardPosition;
            CardScript.revealedSideSprite.scale = new Vector3(-0.64f, 0.64f, 0);
        }
    }
    /// <summary>
    /// Sets the card's final local position and scale once the animation has had time to finish.
    /// For tableau cards it also holds CardAnimating true until then, 0.1s longer than WaitTime.
    /// </summary>
    public IEnumerator PlaceObjectErrorCorrection(Card CardScript, float WaitTime, Vector3 Position)
    {
        if (CardScript.RowIndex == 1)
        {
            SR.GSF_Solitaire.CardAnimating = true;
        }
        yield return new WaitForSeconds(WaitTime);
        CardScript.SelfTransform.localPosition = Position;
        yield return new WaitForSeconds(0.1f);
        if (CardScript.RowIndex == 1)
        {
            SR.GSF_Solitaire.CardAnimating = false;
        }
        CardScript.SelfTransform.GetChild(1).localScale = new Vector3(1, 1, 1);
        CardScript.revealedSideSprite.scale = new Vector3(-0.64f, 0.64f, 0);
    }
    /// <summary>
    /// Used as the animation callback during the game-over animation; it sets the card to a pile
    /// position at depth -HeiarchyIndex with no y offset.
    /// </summary>
    public void PlaceCardErrorCorrection(Transform cardLocal)
    {
        Card CardScript = cardLocal.GetComponent<Card>();
        CardScript.SelfTransform.localPosition = new Vector3(0f, 0f, -1 * CardScript.HeiarchyIndex);
    }

    //Modes in Position animation
    //w = world | l = local

    public int CalculateChildcount(Transform RootTransform)
    {
        // Counts only direct children tagged "Card", so base or marker objects in a slot are left
        // out.
        int ChildCount = 0;
        for (int k = 0; k < RootTransform.childCount; k++)
        {
            if (RootTransform.GetChild(k).tag == "Card")
            {
                ChildCount++;
            }
        }
        return ChildCount;
    }
}
