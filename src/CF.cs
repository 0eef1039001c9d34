/*
 * Finds the scene's SR by name when none is assigned and starts a one-second coroutine. The video
 * button turns off the first video object and turns on the second.
 */
using UnityEngine;
using System.Collections;

public class CF : MonoBehaviour {
	
	public SR SR;
	
	void Start () {
		if(SR == null){
			SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}
		HideSplashScreen();	
	}
	
	void Update () {
	}
	
	public void HideSplashScreen(){
		StartCoroutine("HideSplashScreenCoroutine");
	}
	
	public IEnumerator HideSplashScreenCoroutine(){
		yield return new WaitForSeconds (1);
	}
	
	public void BtnStartGame(){
	}
	
	public void BtnPlayCageVideo(){
		SR.GM.videos.GetChild(0).gameObject.SetActive(false);
		SR.GM.videos.GetChild(1).gameObject.SetActive(true);
	}
}
