/*
 * A place cards sit on, flagged by kind, with its child cards. Start fills SR and the cached
 * transform only when SR is unassigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slot : MonoBehaviour {
	public SR SR;
	
	public string type;
	public bool closedDeckSlot, openDeckSlot, acesSlot, kingsSlot;

	public GameObject slotImage;
	
	public List<CardNew> allChildCards = new List<CardNew>();
	public CardNew lastChildCard;

	[HideInInspector] public Transform selfTransform;

	public void AssignVariables() {
		SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		selfTransform = this.transform;
	}

	void Start () {
		if(SR == null) {
			AssignVariables();
		}
	}
}
