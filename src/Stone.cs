/*
 * Drives one checkers piece: its colour, king state, board cell, selection light and removal.
 * updatePosition keeps the board's cell references and the stone's own row and column in step.
 * setStone resets a stone's state for a new use, and kill hands it back to the pool, with an
 * optional particle effect first. Sounds and particles come from the scene references in SRS.
 */
using UnityEngine;
using System.Collections;

public class Stone : MonoBehaviour
{
	public SR_checkers SRS;

public checkersGameplay.stoneType type; // The type of stone: white or black
public bool isKing;
public bool isGhost;
public bool isAKillerGhost;
public Stone stoneGettingKilled;

public int row;
public int column;

public tk2dSprite sprite;
public tk2dSpriteAnimator animator;
public GameObject blackStone;
public GameObject whiteStone;
public GameObject crown;
public ParticleSystem particles;

public tk2dSlicedSprite selectionLight;

public Color blacksColor;
public Color whitesColor;
public Color kingsColor;

public Vector3 initScale;

public bool isMad;



void Start () 
{
}


/// <summary>
/// Shows only the child object for the given colour and hides the crown. All flags are cleared so
/// nothing a previous use left is carried over. A type other than black or white leaves the visible
/// children unchanged.
/// </summary>
public void setStone(checkersGameplay.stoneType _type, bool _ghost=false, bool _invisible=false)
{
	type = _type;
	
	if(type == checkersGameplay.stoneType.black)
	{
		blackStone.SetActive(true);
		whiteStone.SetActive(false);
		crown.SetActive(false);
	}
	else if(type == checkersGameplay.stoneType.white)
	{
		blackStone.SetActive(false);
		whiteStone.SetActive(true);
		crown.SetActive(false);
	}

	// OFF
	isMad = false;
	isKing = false;
	isGhost = false;
	isAKillerGhost = false;
}


public void updatePosition(int _row, int _column, bool animateToo=false, bool animateJump = false)
{
	// The old cell is read through row and column before they are overwritten. It is cleared only
	// if it still points at this stone, so a stone that has already moved into that cell is not
	// wiped.
	if( SRS.gamePlay.board.Rows[ row ].boxes[ column ].stone == this )
	{
		SRS.gamePlay.board.Rows[ row ].boxes[ column ].stone = null;
	}

	SRS.gamePlay.board.Rows[ _row ].boxes[ _column ].stone = GetComponent<Stone>();

	row = _row;
	column = _column;

	if( animateToo )
	{
		// Position Animation
		if( animateJump ) AnimationsLibrary.ins.move( transform, transform.localPosition, SRS.gamePlay.board.Rows[_row].boxes[_column].position, 0.25f, true, null, 0 );
		else AnimationsLibrary.ins.move( transform, transform.localPosition, SRS.gamePlay.board.Rows[_row].boxes[_column].position, 0.3f, true, null, 0 );
	}
	else
	{
		transform.localPosition = SRS.gamePlay.board.Rows[_row].boxes[_column].position;
	}
}


private IEnumerator fly()
{
	transform.localPosition -= new Vector3(0,0,1f);

	yield return new WaitForSeconds(1f);

	transform.localPosition = SRS.gamePlay.board.Rows[ row ].boxes[ column ].position;
}


public void checkIfKing()
{
	// Black stones crown on reaching row 7 and white ones on row 0, so black advances toward
	// higher row numbers.
	if(type == checkersGameplay.stoneType.black && row == 7)
		setAsKing();
	
	if(type == checkersGameplay.stoneType.white && row == 0)
		setAsKing();
}


public void setAsKing()
{
	// This return keeps a second call from replaying the crown particles and sound.
	if(isKing) return;

	crown.SetActive(true);

	// Ghost stones get the crown and the king flag but no particles or sound.
	if( !isGhost )
	{
		if( particles != null )
		{
			// Particles
			particles.startColor = kingsColor;
			particles.Play();
		}


		// PRO
		PoolObject instance = SRS.pool.spawn("Particles", transform.position, null, true, new Vector3(), null);
		instance.particleSystemAttached.startColor = kingsColor;
	}

	isKing = true;

	if( isGhost ) return;
	SRS.audioController.playSfx( SRS.audioController.lib.checkersKing ); // <-sfx
}


public void goMad()
{
}


/// <summary>
/// Pulses the sprite to 115% of its scale and back, in 5 steps of 0.05 s each way. The steps use
/// i/5 = 0 to 0.8, so a scale of 1 peaks at 1.12 and never reaches 1.15 exactly. The loop has no
/// exit and runs until the coroutine is stopped.
/// </summary>
private IEnumerator goMad_c()
{
	isMad = true;

	// Parameters
	int t = 5;

	// Scale
	Vector3 initScale = sprite.scale;
	Vector3 finalScale = initScale * 1.15f;


	while(true)
	{
		for( int i=0; i<t; i++)
		{
			sprite.scale = Vector3.Lerp( initScale, finalScale, i*1f/t );	
			yield return new WaitForSeconds(0.05f);
		}

		for( int i=0; i<t; i++)
		{
			sprite.scale = Vector3.Lerp( finalScale, initScale,  i*1f/t );
			yield return new WaitForSeconds(0.05f);
		}

		yield return null;
	}
}


public void calmDown()
{
}


// highlight the stone
public void highLight(bool active)
{
	if( selectionLight != null )
	{
		// The current alpha is saved so that swapping the RGB to the side's colour keeps the
		// light's transparency.
		float keepAlpha = selectionLight.color.a;

		selectionLight.color = (type == checkersGameplay.stoneType.black) ? blacksColor : whitesColor;
		selectionLight.color = new Color( selectionLight.color.r, selectionLight.color.g, selectionLight.color.b, keepAlpha );
		selectionLight.gameObject.SetActive( active );
	}
}


public void kill(bool fade = false)
{
	StartCoroutine(killInStyle(fade)); 
}


private IEnumerator killInStyle(bool fade)
{
	// The cell is cleared only if it still holds this stone, because another stone may already
	// have moved into it.
	if(SRS.gamePlay.board.Rows[ row ].boxes[ column ].stone == this)
	{
		SRS.gamePlay.board.Rows[ row ].boxes[ column ].stone = null;
	}

	if( !fade ) 
	{
		SRS.pool.despawn(transform);  
	}
	else 
	{		
		// Non-ghost stones are hidden under the quarantine parent and wait one second so their
		// particles can play before going back to the pool. Ghost stones are despawned at once.
		if( !isGhost )
		{
			// Stand by
			transform.parent = SRS.gamePlay.quarantinedParent;

			// Hide and particles
			blackStone.SetActive(false);
			whiteStone.SetActive(false);
			crown.SetActive(false);

			if( particles != null )
			{
				particles.startColor = (type == checkersGameplay.stoneType.black) ? blacksColor : whitesColor;
				particles.Play();
			}


			// PRO
			PoolObject instance = SRS.pool.spawn("Particles", transform.position, null, true, new Vector3(), null);
			instance.particleSystemAttached.startColor = (type == checkersGameplay.stoneType.black) ? blacksColor : whitesColor;

			// Wait long enough
			yield return new WaitForSeconds(1);
		}

		// get back to pool
		SRS.pool.despawn(transform);
	}
}


} // S end
