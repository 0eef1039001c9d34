/*
 * Holds language assets for other scripts: font data in two sizes and a dictionary, as raw text
 * and as a TextAsset, for English and for Spanish. It also has slots for the active fonts, a
 * season marker and a few UI references, and Awake fills SR from Scripts_Reference only when it is
 * unassigned.
 */
using UnityEngine;

public class GSF : MonoBehaviour {

	public SR SR;

	public tk2dFontData EnglishFont_512;
	public tk2dFontData EnglishFont_1024;
	public tk2dFontData SpanishFont_512;
	public tk2dFontData SpanishFont_1024;

	public tk2dFontData activeFont_512;
	public tk2dFontData activeFont_1024;

	public string EnglishDictionary;
	public string SpanishDictionary;

	public TextAsset EnglishDictionaryTxtAsset;
	public TextAsset SpanishDictionaryTxtAsset;

	public bool facebookUIRunning;

	
	/// <summary>
	/// Starts as none, the enum's first member, unless it is set in the Inspector.
	/// </summary>
	public Season CurrentSeason;
	
	public enum Season {none, thanksGiving, christmas};



	public GameObject rateGameNotification, rateGameNotification1;

	public tk2dCamera mainCamera;



	// Use this for initialization
	void Awake () {
	
		if (SR == null) {
			SR  = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
