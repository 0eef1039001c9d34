/*
 * Holds scene references and player and mode settings as public fields for other components to
 * read, and runs full-screen fades by changing the alpha of transition_plane's black color. Start
 * looks up the object named Scripts_Reference and takes its SR component, but only when SR was not
 * assigned. FadeIn and FadeOut each start a coroutine that moves alpha by speed times the frame
 * time until it passes 1 or 0.
 */
using UnityEngine;
using System.Collections;

public class GM : MonoBehaviour {

	public SR SR;
	public bool FirstTimePlaying;
	public bool script_anims_active;
	public bool ShowTutorialOnStart;
	public Transform pool_manager, gui_manager,
					player,Guns_helper,
					environments,
					notifications, tutorials, tutorial_coach, joypads,
					train;
	public Camera gui_cam, game_cam;
	public Transform GameCamTransform, SkyBoxCam;

	public Transform active_coach;
	public Transform[] active_coachs = new Transform[5];
	public GameObject JumpToNextCoachBtn;

	public tk2dTiledSprite transition_plane;

	public string kneeStandingEnemyName = "empty";

	public Transform Aim, sniper_aim, OilTankModeAim;

	public Transform helicopter;

	//Player Abilities
	public int KillCount = 3;
	public float AimSensitivity = 5f;

	public bool BulletFiredByPlayer;

	public Transform temp;

	public Transform PlayerControls, videos;

	public float PlayerDetectDistance;


	public GameObject HideModeSwipeBtn;
	public bool HideAndShootModeActive;
	public bool HideAndShootModeCoverTaken;
	public int ClearedTill;

	// Use this for initialization
	void Start () {

		// The lookup needs an active object named Scripts_Reference in the scene.
		if (SR == null) {
			SR  = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// speed is in alpha units per second, so 1 gives a one-second fade; a speed of zero or less
	/// keeps the coroutine looping forever.
	/// </summary>
	public void FadeIn (float speed) {
		StartCoroutine(FadeInCoroutine (speed));
	}

	private IEnumerator FadeInCoroutine (float speed) {

		float alpha = 0;
		transition_plane.gameObject.SetActive(true);
		
		// The last step can overshoot 1 by up to one frame's worth of speed, and the plane stays
		// active afterwards so the screen remains covered.
		while(alpha<1) {
			
			alpha+=speed*Time.deltaTime;
			transition_plane.color = new Color(0,0,0, alpha);
			yield return null;
		}
		
	}

	public void FadeOut (float speed) {
		
		StartCoroutine(FadeOutCoroutine(speed));
		
	}
	
	private IEnumerator FadeOutCoroutine (float speed) {
		
		float alpha = 1;
		
		transition_plane.gameObject.SetActive(true);


		while(alpha>0) {
			
			alpha-=speed*Time.deltaTime;
			transition_plane.color = new Color(0,0,0, alpha);
			yield return null;
		}
		
		// Hiding the plane once alpha reaches zero or below stops it from covering the view.
		transition_plane.gameObject.SetActive(false);


	}

}
