/*
 * Holds the game's audio sources and controls them in groups. SoundEffectsOnOff mutes or unmutes
 * the effect sources and sets the mute flag that play checks. MusicEffectsOnOff does the same for
 * the four music tracks. PlayBGMusic starts the track chosen in player prefs and fades it in, and
 * StopBGMusic fades out any track that is playing. The fade coroutines use each source's current
 * volume as the level to reach or leave, then restore it.
 */
using UnityEngine;
using System.Collections;

public class sounds : MonoBehaviour
{
	// Script references
	public SR SR;

	public AudioSource best_score;
	public AudioSource gameover_mm;
	public AudioSource time_bonus;

	// Holiday loops
	public AudioSource RelaxThanksGiving;
	public AudioSource RelaxChristmas;

	// General sounds
	public AudioSource music_1;
	public AudioSource music_2;
	public AudioSource music_3;
	public AudioSource music_4;
	public AudioSource slides_out;
	public AudioSource slides_in;

	// Solitaire hard1 sounds
	public AudioSource solitaire_aspot;
	public AudioSource solitaire_deal;
	public AudioSource solitaire_match;
	public AudioSource solitaire_penalty;


	//clips
	public bool mute = false;
	public bool runningInEditor = false;
	public string[] soundClipNames;
	public int[] soundClipIDs;

	// Use this for initialization
	void Start ()
	{
		// When the reference is not set in the inspector, it is found through the object named
		// Scripts_Reference.
		if( SR == null )
		{
			SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		}
	

		//create the sound IDs array
		soundClipIDs = new int[soundClipNames.Length];

	}

	public void play( string clipName )
	{
		if(runningInEditor == false && mute == false)
		{
			int i = 0;


			for (i=0; i<soundClipNames.Length; i++)
			{
				if( soundClipNames[i] == clipName )
				{

					break;
				}
			}
		}
	}


	/// <summary>
	/// 0 mutes and 1 unmutes. Any other value changes nothing. The music sources are left alone
	/// here.
	/// </summary>
	public void SoundEffectsOnOff( int OnOffStatus)
	{
			if(OnOffStatus == 0)
			{
				mute = true;
				if(best_score != null)
					best_score.mute = true;
				if(gameover_mm != null)
					gameover_mm.mute = true;
				if(time_bonus != null)
					time_bonus.mute = true;
				if(solitaire_aspot != null)
					solitaire_aspot.mute = true;
				if(solitaire_deal != null)
					solitaire_deal.mute = true;
				if(solitaire_match != null)
					solitaire_match.mute = true;
				if(solitaire_penalty != null)
					solitaire_penalty.mute = true;
				if(slides_in != null)
					slides_in.mute = true;	
				if(slides_out != null)
					slides_out.mute = true;	
			}

			if(OnOffStatus == 1)
			{
				mute = false;
				if(best_score != null)
					best_score.mute = false;
				if(gameover_mm != null)
					gameover_mm.mute = false;
				if(time_bonus != null)
					time_bonus.mute = false;
				if(solitaire_aspot != null)
					solitaire_aspot.mute = false;
				if(solitaire_deal != null)
					solitaire_deal.mute = false;
				if(solitaire_match != null)
					solitaire_match.mute = false;
				if(solitaire_penalty != null)
					solitaire_penalty.mute = false;
				if(slides_in != null)
					slides_in.mute = false;	
				if(slides_out != null)
					slides_out.mute = false;	
			}
	}

	/// <summary>
	/// Only the four music tracks are touched, and the mute flag is not changed.
	/// </summary>
	public void MusicEffectsOnOff( int OnOffStatus)
	{
			if(OnOffStatus == 0)
			{
				if(music_1 != null)
					music_1.mute = true;
				if(music_2 != null)
					music_2.mute = true;
				if(music_3 != null)
					music_3.mute = true;
				if(music_4 != null)
					music_4.mute = true;
			}

			if(OnOffStatus == 1)
			{
				if(music_1 != null)
					music_1.mute = false;
				if(music_2 != null)
					music_2.mute = false;
				if(music_3 != null)
					music_3.mute = false;
				if(music_4 != null)
					music_4.mute = false;
			}
	}


	public void PlayBGMusic(float speed = 3)
	{
		// GetInt returns 0 when the key is missing, so no track starts until a value from 1 to 4
		// is stored.
		int activeBgMusic = PlayerPrefs.GetInt("activeBgMusic");

		if(activeBgMusic<99)
		{
			if(activeBgMusic == 1)
			{
				music_1.Play();
				MusicFadeIn(music_1, speed);
			}


			if(activeBgMusic == 2)
			{
				music_2.Play();
				MusicFadeIn(music_2,speed);
			}


			if(activeBgMusic == 3)
			{
				music_3.Play();
				MusicFadeIn(music_3,speed);
			}


			if(activeBgMusic == 4)
			{
				music_4.Play();
				MusicFadeIn(music_4,speed);
			}
		}
	}


	public void StopBGMusic(float speed = 3)
	{
		// Each playing track gets its own fade-out coroutine, so several tracks can fade at once.
		if(music_1.isPlaying)
		{
			MusicFadeOut(music_1, speed);
		}

		if(music_2.isPlaying)
		{
			MusicFadeOut(music_2,speed);
		}

		if(music_3.isPlaying)
		{
			MusicFadeOut(music_3,speed);
		}

		if(music_4.isPlaying)
		{
			MusicFadeOut(music_4,speed);
		}
	}

	public void MusicFadeOut(AudioSource audioSource,float speed)
	{
		StartCoroutine(MusicFadeOutCoroutine(audioSource,speed));
	}

	IEnumerator MusicFadeOutCoroutine(AudioSource audioSource,float speed)
	{
			// The volume drops by speed per second. At speed 3 and volume 1, it reaches zero in
			// about a third of a second. The start volume is put back after Stop so the next
			// fade-in has the right target.
			float remainingAmount = audioSource.volume;
			float startedWithVolume = audioSource.volume;

			while (remainingAmount > 0)
			{
				remainingAmount -= speed * Time.deltaTime;
				audioSource.volume = remainingAmount;
				yield return null;
			}

			remainingAmount = 0;
			audioSource.volume = remainingAmount;
			audioSource.Stop();
			audioSource.volume = startedWithVolume;
	}

	public void MusicFadeIn(AudioSource audioSource,float speed)
	{
		StartCoroutine(MusicFadeInCoroutine(audioSource,speed));
	}


	IEnumerator MusicFadeInCoroutine(AudioSource audioSource,float speed)
	{
			// The volume set on the source is the target, and the fade climbs from 0. The last
			// frame can overshoot, so the target is set again after the loop. A target of 0 skips
			// the loop.
			float finalVolume = audioSource.volume;
			float currentVolume = 0;

			while (currentVolume < finalVolume)
			{
				currentVolume += speed * Time.deltaTime;
				audioSource.volume = currentVolume;
				yield return null;
			}

			audioSource.volume = finalVolume;
	}

}
