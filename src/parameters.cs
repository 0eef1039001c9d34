/*
 * Holds values set in the Inspector, with no behaviour: a card, a card-front sprite collection,
 * solitaire deal and bonus buttons, and spare int and bool slots.
 */
using UnityEngine;

public class parameters : MonoBehaviour {

	public Card Card;
	public tk2dSpriteCollectionData CardFrontSpriteCollection;

	public GameObject BtnLeftDealSolitaire;
	public GameObject BtnRightDealSolitaire;
	public GameObject BtnShowBonusSolitaire;
	public GameObject BtnHideBonusSolitaire;

	public int PhotoIndexSTD;
	public int VariationIndexSTD;
	public int int_value, int_value_1;
	public bool bool_value;


}
