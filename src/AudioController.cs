/*
 * Holds one AudioSource and the checkers clips set in the editor; PlayOneShot lets a new clip
 * overlap any sound already playing.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
	[System.Serializable]
	public class Library
	{
		public AudioClip checkersKing;
		public AudioClip checkersTick;
		public AudioClip checkersDing;
	}

	public AudioSource source;
	public Library lib = new Library();

	public void playSfx (AudioClip clip)
	{
		source.PlayOneShot(clip);
	}
}
