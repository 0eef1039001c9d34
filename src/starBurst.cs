/*
 * Plays star particle bursts built from child groups of this object, each group holding star
 * children. burst and gameOverBurst start one animateStar coroutine per star. Each coroutine shows
 * the star briefly at a random offset, drifts it, and hides it again. stop halts every coroutine
 * and resets any visible star.
 */
using UnityEngine;
using System.Collections;

public class starBurst : MonoBehaviour
{
	public SR SR;

	public Color[] colors;

	private bool Stopped;

	public bool PlayOnActive = false;

	public float animationLength = 0.5f;
	public float animationRange = 0.15f;
	public int lifeOfStar = 3;


	private void OnEnable()
	{
		if( PlayOnActive ) gameOverBurst( Vector3.zero );
	}


	private void OnDisable()
	{
		if( PlayOnActive ) stop();
	}

	public void burst( int _type, Vector3 _position )
	{

		// Bursts of any type but 0 first stop and reset every running star. Only group 0 gets
		// random colours.
		if( _type != 0 ) stop();

		Stopped = false;

		Transform burstGroup = transform.GetChild(_type);

		burstGroup.localPosition = _position;
		bool withColor = false;
		if( _type == 0 ) withColor = true;


		for(int i=0; i<burstGroup.childCount; i++)
		{
			if( Stopped ) return;

			Transform star = transform.GetChild(_type).GetChild(i);

			StartCoroutine( animateStar( star, withColor, 1, 0.4f ) );
		}
	}


	public void gameOverBurst( Vector3 _position )
	{

		Stopped = false;

		Transform burstGroup = transform.GetChild(0);
		burstGroup.localPosition = _position;

		for(int i=0; i<burstGroup.childCount; i++)
		{
			if( Stopped ) return;

			Transform star = burstGroup.GetChild(i);

			// Each star plays lifeOfStar times in a row, and every repeat is recoloured.
			StartCoroutine( animateStar( star,true, lifeOfStar, 0 ) );
		}
	}


	IEnumerator animateStar( Transform star, bool withColor=false, int life=1, float wait=0.4f )
	{
			// The delay is a random part of up to half animationLength, plus wait.
			yield return new WaitForSeconds( Random.Range(0f,animationLength/2f) + wait );

			if( withColor )star.GetComponent<tk2dSprite>().color = colors[ Random.Range(0,colors.Length) ];

			star.localPosition = new Vector3(  Random.Range( -animationRange,animationRange) , Random.Range(-animationRange,animationRange), 0 ) ;

				// The lifetime falls between half and all of animationLength. At 0.4 s the loop
				// runs 36 steps of 0.033 s, so the star is visible for about 1.2 s.
				float lifeTime = animationLength - Random.Range(0f, animationLength/2f);


			star.gameObject.SetActive(true);
				for(int i=0; i< lifeTime*90; i++)
				{
					// Each step moves the star by 0.75% of its offset, in its own space, so it
					// drifts along its starting offset.
					star.Translate( star.localPosition * 0.0075f , Space.Self );
					yield return new WaitForSeconds( 0.033f );
				}
			star.gameObject.SetActive(false);

			star.localPosition = Vector3.zero;

			life --;

			if( life > 0 ) StartCoroutine( animateStar( star,true, life, 0 ) );
	}

	public void stop()
	{
		Stopped = true;

		// Stopped also halts any burst loop still starting coroutines.
		StopAllCoroutines();

		for(int j=0; j<transform.childCount; j++)
		{
			for(int i=0; i<transform.GetChild(j).childCount; i++)
			{
				if( transform.GetChild(j).GetChild(i).gameObject.activeSelf )
				{
					transform.GetChild(j).GetChild(i).localPosition = Vector3.zero;
					transform.GetChild(j).GetChild(i).gameObject.SetActive(false);
				}
			}
		}
	}
}
