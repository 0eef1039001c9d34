/*
 * Acts as a central registry of references to the game's manager and utility components, which
 * other scripts reach by finding the Scripts_Reference object. It does no work of its own, so each
 * field is filled only by assignment from outside.
 */
using UnityEngine;

public class SR : MonoBehaviour {
	
	public GM GM;
	public GF GF_script;
	public CF CF;
	public GSF GSF_script;

	public sounds sounds_script;
	public save_and_load save_and_load_script;
	public GUI_Manager GUI_Manager_script;
	public GUI_btn_receiver GUI_btn_receiver_script;

	public notification notification;

	public string_utilities string_utilities;

	public tk2dCamera tk2dCamera;

	public GSF_Solitaire GSF_Solitaire;
	public CardSpawner CardSpawner;

	public GSF_SolitaireGui GSF_SolitaireGui;
	public GSM_Solitaire GSM_Solitaire;

	public CardManager CardManager;
	public SlotManager SlotManager;
	public GUIPanelManager guiPanelsManager;

	public Pool newPool;

	// Use this for initialization
	void Start () {
	
	}
	

	

}
