/*
 * Keeps the checkers scene's shared managers in one place for other scripts, fades the blackout
 * sprite out over one second at start, and can fade it back in before loading the home scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SR_checkers : MonoBehaviour
{
	
public Pool pool;
public AudioController audioController;
public checkersGameplay gamePlay;
public checkersStatsManager statsManager;
public GUIPanelManager guiPanelManager;
public tk2dSprite blackoutSprite;

private bool loadRequested;

void Start () 
{	
	AnimationsLibrary.ins.fadeOut(blackoutSprite,1,false, AnimationsLibrary.ins.easeOut, null);
}


public void goBackToHome()
{
	// The flag makes later calls return at once, so only one fade and one scene load can start.
	if( loadRequested ) return;
	loadRequested = true;
	AnimationsLibrary.ins.fadeIn(blackoutSprite,1, AnimationsLibrary.ins.easeIn, () => { SceneManager.LoadScene("home"); });
}
	
}
