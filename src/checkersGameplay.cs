/*
 * Runs an 8x8 checkers match between two local players, or against a computer side that always
 * plays black. setUpGame builds the board grid and spawns pooled stones. Taps go through
 * stoneTapped into guessMoves, which either shows ghost stones for a selected stone's moves or,
 * when a ghost is tapped, carries out that move and any capture. switchingTurn flips whosTurn,
 * checks for game over and, in single-player, starts the ninjaThinks, ninjaMoves, ninjaTapsSlowly,
 * ninjaKillsInStyle chain, which plays black's move through the same guessMoves path.
 * playingStone, killers, cantTap and the candidate lists carry state between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine.UI;

public class checkersGameplay : MonoBehaviour {

	public SR_checkers SRS;

	/// <summary>
	/// Scene-side board: Rows[row].boxes[column] holds each square's local position and the Stone
	/// on it, or null when the square is empty.
	/// </summary>
	[Serializable]
	public class gameBoard
	{	public boardRow[] Rows = new boardRow[0];	}
	[Serializable]
	public class boardRow
	{	public boardbox[] boxes = new boardbox[0];	}
	[Serializable]
	public class boardbox
	{
		public Stone stone;
		public Vector3 position;
	}
	/// <summary>
	/// Integer copy of the board used by ninjaTries, with 0 for empty, 1 for white and 2 for black;
	/// stonePos and ghostPos record the black move that produced a copy.
	/// </summary>
	[Serializable]
	public class fakeBoard
	{
		public row[] rows;
		public v2 stonePos, ghostPos;
		[Serializable]
		public class row
		{
			public int[] columns;
			public row(){
				columns = new int[8];
			}
		}

		/// <summary>
		/// Allocates only the outer array of eight rows; each row object has to be created
		/// separately, as ninjaTries does for its copies.
		/// </summary>
		public fakeBoard(){
			rows = new row[8];
		}
	}

	public gameBoard board;
	public Transform stonesParent, ghostsParent, quarantinedParent;

	/// <summary>
	/// Side of one square in local units. Box (i,j) sits at (j*factor, -i*factor), so row 0 is the
	/// top; with 0.2, box (2,3) is at (0.6, -0.4, 0).
	/// </summary>
	public float boardScaleFactor = 0.2f;

	public enum stoneType  	{ black, white	}
	/// <summary>
	/// setUpGame copies movingFirst into whosTurn, so a change made through changeMove takes effect
	/// from the next setup.
	/// </summary>
	public stoneType whosTurn, movingFirst;

	public bool gameIsMultiplayer;
	public Stone playingStone;
	public GameObject endTurnBtn;
	/// <summary>
	/// Stones of the side to move that can capture, as gathered by lookForKillers; while the list
	/// is non-empty, stoneTapped accepts only these stones or ghosts.
	/// </summary>
	public List<Stone> killers = new List<Stone>();
	public GameObject gameScreen, firstScreen, statsButton, newGameButton;
	public tk2dTextMesh gameOverMsgTxtMesh;
	public GameObject gameOverScreen;
	public ParticleSystem gameOverParticle;
	/// <summary>
	/// Set on the first turn switch so a game is counted once; replay reads it to record a started
	/// game as a loss.
	/// </summary>
	public bool played;

	public bool standAlone;

	public struct v2 { 	public int x, y; public v2(int _x,int _y){ x = _x; y = _y; }	}
	/// <summary>
	/// Candidate lists for the computer: awesomeStones can capture, normalStones can make a plain
	/// move, and safeNormalStones pairs by index with safeGhosts for plain moves that leave no
	/// immediate white jump.
	/// </summary>
	public List<Stone> awesomeStones = new List<Stone>(), normalStones = new List<Stone>(), stupidStones = new List<Stone>(), safeNormalStones = new List<Stone>();
	public List<index2d> safeGhosts = new List<index2d>();
	public fakeBoard fb = new fakeBoard();
	public List<fakeBoard> possibleBoards = new List<fakeBoard>();
	public List<int> uselessBoradIndexes = new List<int>();
	public GameObject blackOverlay;

	public Transform  dummiesParent;

	void Start () {	play();		}

	[Serializable]
	public struct index2d {	public int x, y;	}

	/// <summary>
	/// Lays out the children of dummiesParent as grid rows with the same spacing as the board
	/// boxes: row i at y = -i*factor, child j at x = j*factor, each scaled to one square.
	/// </summary>
	public void setupDummies(){
		for (int i = 0; i < dummiesParent.childCount; i++) {
			dummiesParent.GetChild(i).localPosition = new Vector3(0, -i * boardScaleFactor, 0.2f);
			for (int j = 0; j < dummiesParent.GetChild(i).childCount; j++) {
				dummiesParent.GetChild(i).GetChild(j).localPosition = new Vector3(j * boardScaleFactor, 0, 0);
				dummiesParent.GetChild(i).GetChild(j).localScale = new Vector3(boardScaleFactor, boardScaleFactor, boardScaleFactor);
			}
		}
	}

	/// <summary>
	/// Resets the turn flags and builds a fresh empty board, then spawns stones. Stones from an
	/// earlier game are not removed here, which is why replay runs cleanUp first.
	/// </summary>
	public void setUpGame () {

		played = false;
		whosTurn = movingFirst;
		cantTap = false;
		board = new gameBoard();
		board.Rows = new boardRow[8];
		for (int i = 0; i < 8; i++)
		{
			board.Rows[i] = new boardRow();
			board.Rows[i].boxes = new boardbox[8];
			for (int j = 0; j < 8; j++) {
				board.Rows[i].boxes[j] = new boardbox();
				board.Rows[i].boxes[j].position = new Vector3(j * boardScaleFactor, -i * boardScaleFactor, 0);
			}
		}

		spawnPlayers ();
	}

	void spawnPlayers(){

		// Black takes rows 0-2 on the squares whose column parity matches the row's parity (row 0:
		// columns 0,2,4,6; row 1: 1,3,5,7), for 12 stones.
		for (int i = 0; i < 3; i++) {
			for (int j = i % 2; j < 8; j += 2) {
                Transform _tempTransform = SRS.pool.spawn("stone", board.Rows[i].boxes[j].position, stonesParent).selfTransform;
                Stone _tempStone = _tempTransform.GetComponent<Stone>();
				_tempStone.setStone(stoneType.black, false, false);
				_tempStone.updatePosition(i, j, false, false);
				board.Rows[i].boxes[j].stone = _tempStone;
			}
		}

		// White takes rows 5-7 with the same parity pattern, giving another 12 stones.
		for (int i = 5; i < 8; i++) {
			for (int j = i % 2; j < 8; j += 2) {
                Transform _tempTransform = SRS.pool.spawn("stone", board.Rows [i].boxes [j].position, stonesParent).selfTransform;
				Stone _tempStone = _tempTransform.GetComponent<Stone> ();
				_tempStone.setStone (stoneType.white, false, false);
				_tempStone.updatePosition (i, j, false, false);
				board.Rows [i].boxes [j].stone = _tempStone;
			}
		}

		// After a 0.1 s delay, the computer opens only when black moves first in single-player;
		// otherwise the human waits for input.
		StartCoroutine ("timeToPlayTheGame");
	}

	IEnumerator timeToPlayTheGame(){
		yield return new WaitForSeconds (0.1f);
		if (movingFirst == stoneType.black && !gameIsMultiplayer) {
			ninjaThinks();
		}
	}

	public bool cantTap = false;
	public bool p1m;
	/// <summary>
	/// Player tap entry. Taps are ignored while input is locked, on the other side's stone, on a
	/// non-killer while captures are recorded, and on stones under quarantinedParent; any other tap
	/// goes to guessMoves.
	/// </summary>
	public void stoneTapped (Stone _stoneTapped)
	{
		if (cantTap) { 
			return;			}
		if (_stoneTapped.type != whosTurn) {
			return;			}
		if (killers.Count > 0) 
		{
			if (!killers.Contains (_stoneTapped) && !_stoneTapped.isGhost) {
				return;				}
		}
		if (_stoneTapped.transform.parent == quarantinedParent) {
			return;			}

		guessMoves (_stoneTapped);
	}

	/// <summary>
	/// Core move routine. For a real stone it probes the diagonal neighbours (two forward, or four
	/// for a king) for captures and plain moves, optionally spawns ghosts, and returns whether any
	/// move exists. For a ghost it performs the move the ghost stands for. silentley probes without
	/// ghosts, ninjaGuessing fills the computer's lists, afterKill checks for a follow-up jump, and
	/// lookingForKillers records stones that can capture.
	/// </summary>
	bool guessMoves (Stone __stone, bool afterKill = false, bool silentley = false, bool ninjaGuessing = false, bool ninjaTapping = false, bool lookingForKillers = false) 
	{
		bool _accessibleMoveFound = false;
		index2d[] _iFree = new index2d[0];
		if (!__stone.isGhost) {
			// While the end-turn button is shown after a capture, selecting another stone is
			// refused and reported as having no move.
			if (endTurnBtn.activeSelf) {
				return false;				}
			bool _noMovesFound = true;
			// playingStone must be set before the capture pass, because letsPassThisStone measures
			// the jump direction from it.
			clearGhosts();
			playingStone = __stone;
			if (!__stone.isKing) 
			{
				_iFree = new index2d[2];
				// White moves toward row 0 and black toward row 7; a white stone at (5,2) checks
				// (4,1) and (4,3).
				if (__stone.type == stoneType.white)
				{
					_iFree [0].x = __stone.row - 1; _iFree [0].y = __stone.column - 1;
					_iFree [1].x = __stone.row - 1; _iFree [1].y = __stone.column + 1;
				}
				else if (__stone.type == stoneType.black)
				{
					_iFree [0].x = __stone.row + 1; _iFree [0].y = __stone.column - 1;
					_iFree [1].x = __stone.row + 1; _iFree [1].y = __stone.column + 1;
				}
			} else {
				_iFree = new index2d[4];

				_iFree[0].x = __stone.row - 1; _iFree[0].y = __stone.column - 1;
				_iFree[1].x = __stone.row - 1; _iFree[1].y = __stone.column + 1;
				_iFree[2].x = __stone.row + 1; _iFree[2].y = __stone.column - 1;
				_iFree[3].x = __stone.row + 1; _iFree[3].y = __stone.column + 1;
			}

			// Capture pass: an adjacent enemy with an empty square beyond it. Off-board indexes,
			// and empty neighbours whose null stone has no type, throw; the empty catch skips
			// those directions.
			for (int i = 0; i < _iFree.Length; i++)	
			{
				try
				{
					if (board.Rows[_iFree[i].x].boxes[_iFree[i].y].stone.type != __stone.type)
					{
						bool _passed = letsPassThisStone (board.Rows [_iFree [i].x].boxes [_iFree [i].y].stone, afterKill, silentley);
						if (_passed) {
							_noMovesFound = false;
							_accessibleMoveFound = true;
							if (ninjaGuessing) {
								awesomeStones.Add (__stone);							}
						}
					}
				}
				catch{}
			}

			// Plain moves are probed unless the computer is guessing and has already found a
			// capture for this stone. On human turns both passes run.
			if (_noMovesFound || !ninjaGuessing) {
				for (int i = 0; i < _iFree.Length; i++)	{
					try {
						if (board.Rows[_iFree[i].x].boxes[_iFree[i].y].stone == null) {

							// Plain-move ghosts are spawned only for an interactive selection, and
							// only when killers is empty.
							if (!afterKill && !silentley && !ninjaGuessing && killers.Count == 0) {
								generateGhost (_iFree [i].x, _iFree [i].y, __stone);
							}
							_accessibleMoveFound = true;
							if (ninjaGuessing) {
								normalStones.Add (__stone);						}
						}
					} catch {}
				}
			}

			// Despite its name, a true _playSfx mutes the tick. The tick sounds only when a human
			// selects a stone that has a move, and never on the computer's turn, during silent
			// probes or during follow-up checks.
			bool _playSfx = false;
			if (!gameIsMultiplayer) {
				if (whosTurn == stoneType.black) {
					_playSfx = true;
				}
			}
			if (__stone.isGhost) {
				_playSfx = true;
			}
			if (afterKill) {
				_playSfx = true;
			}
			if (silentley) {
				_playSfx = true;
			}
			if (!_playSfx) {
				if (_accessibleMoveFound || !_noMovesFound) {
                    SRS.audioController.playSfx(SRS.audioController.lib.checkersTick);
				}
			}

			// After a capture with no further jump, the turn passes. If another jump exists, the
			// computer continues through ninjaKills, while a human gets the end-turn button,
			// rotated 180 degrees on black's turn.
			if (afterKill && _noMovesFound) {
				switchTurn();
			}

			else if (afterKill && !_noMovesFound) {
				if (!gameIsMultiplayer && playingStone.type == stoneType.black) {
					ninjaKills(true);
				} else {
					endTurnBtn.SetActive(true);
					endTurnBtn.transform.localEulerAngles = new Vector3(0, 0, 0);
					if (whosTurn == stoneType.black) {
						endTurnBtn.transform.localEulerAngles = new Vector3(0, 0, 180);
					}
				}
			}
				
			if (lookingForKillers && !_noMovesFound) {
				killers.Add (__stone);			}
		} else {
			// Ghost branch: the ghost marks a destination for playingStone, which is moved there.
			if (endTurnBtn.activeSelf) {
				endTurnBtn.SetActive(false);			}
			playingStone.updatePosition (__stone.row, __stone.column, true, __stone.isAKillerGhost);
			Stone _tempStone = playingStone;
			// A killer ghost removes the jumped stone, then reruns guessMoves with afterKill. That
			// rerun spawns the next killer ghosts and keeps or switches the turn, and the killers
			// are cleared afterwards.
			if (__stone.isAKillerGhost) {
				__stone.stoneGettingKilled.kill (true);
				guessMoves (playingStone, true);
				calmAll ();

				// King promotion is checked only after the follow-up jump search has run.
				_tempStone.checkIfKing ();

                SRS.audioController.playSfx(SRS.audioController.lib.checkersDing);
			} else {
                // A plain move clears the remaining ghosts and ends the turn.
                SRS.audioController.playSfx(SRS.audioController.lib.checkersTick);
				clearGhosts ();			
				playingStone.checkIfKing ();			
				if (!ninjaGuessing) {
					switchTurn ();				}
			}
		}
		return _accessibleMoveFound;
	}

	/// <summary>
	/// Finds the landing square beyond an adjacent enemy by repeating the offset from playingStone:
	/// a stone at (5,2) jumping an enemy at (4,3) lands on (3,4). If that square is empty, it may
	/// spawn a killer ghost linked to the enemy and returns true. An off-board landing throws, and
	/// the caller's try/catch absorbs it.
	/// </summary>
	bool letsPassThisStone(Stone stoneToPass, bool _afterKill = false, bool _silently = false){
		
		int offsetHor = stoneToPass.row - playingStone.row;
		int offsetVer = stoneToPass.column - playingStone.column;
		index2d _newIndex;
		_newIndex.x = stoneToPass.row + offsetHor;
		_newIndex.y = stoneToPass.column + offsetVer;

		if (board.Rows [_newIndex.x].boxes [_newIndex.y].stone == null) 
		{
			if (!_silently) {
				generateGhost (_newIndex.x, _newIndex.y, playingStone, true, stoneToPass);			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Spawns a pooled ghost at the square for ghostOf's side, passing true as setStone's third
	/// argument only on the computer's single-player turn. Killer ghosts keep the stone they
	/// capture, and a king's ghost is shown as a king.
	/// </summary>
	void generateGhost (int _row, int _column, Stone ghostOf, bool isAKillerOne = false, Stone poorStone = null, bool invisible = false) {

        Transform _tempGhostTransform = SRS.pool.spawn("ghostStone", board.Rows[_row].boxes[_column].position, ghostsParent).selfTransform;
        Stone _tempStone = _tempGhostTransform.GetComponent<Stone> ();
		bool _showAlpha = false;
		if (!gameIsMultiplayer) {
			if (whosTurn == stoneType.black) {
				_showAlpha = true;			}
		}
		_tempStone.setStone (ghostOf.type, true, _showAlpha);
		_tempStone.isGhost = true;
		_tempStone.updatePosition (_row, _column, false, false);

		if (isAKillerOne) {
			_tempStone.isAKillerGhost = true;
			_tempStone.stoneGettingKilled = poorStone;		}	
		if (ghostOf.isKing) {
			_tempStone.setAsKing ();		}
	}

	/// <summary>
	/// Loops until ghostsParent is empty, so kill(false) has to detach each ghost from that parent
	/// for the loop to end.
	/// </summary>
	void clearGhosts () {
		while (ghostsParent.childCount > 0) {
			ghostsParent.GetChild (0).GetComponent<Stone> ().kill(false);
		}
	}

	public void switchTurn () {
		StartCoroutine ("switchingTurn");
	}
	/// <summary>
	/// Locks input, counts the game once in single-player, waits one frame and flips whosTurn
	/// before checking game over for the side now to move. If the game ends, cantTap stays true and
	/// the board stays frozen.
	/// </summary>
	IEnumerator switchingTurn () {
		cantTap = true;
		if (!played) {
			played = true;
			if (!gameIsMultiplayer) {
				SRS.statsManager.gamesPLayed++;			}
		}

		yield return null;
		if (whosTurn == stoneType.black) {
			whosTurn = stoneType.white;
		} else {
			whosTurn = stoneType.black;
		}

		if (!gameOverCheck ()) {
			if (!gameIsMultiplayer && whosTurn == stoneType.black) {
				ninjaThinks ();
			} else {
				cantTap = false;
			}
			indicateTurn (whosTurn);
		}
	}

	/// <summary>
	/// Called from the end-turn button to stop a capture chain: hides the button, discards the
	/// remaining jump ghosts and passes the turn.
	/// </summary>
	public void endTurn () {
		endTurnBtn.SetActive(false);
		clearGhosts();
		switchTurn();
	}

	/// <summary>
	/// Rebuilds killers for one side. Every stone is calmed first, then each stone of that side is
	/// probed silently with lookingForKillers, so only stones that have a capture are added and
	/// marked with goMad.
	/// </summary>
	void lookForKillers (stoneType inStones) {
		killers.Clear();
		for (int i = 0; i < stonesParent.childCount; i++) {
			Stone _tempStone =  stonesParent.GetChild(i).GetComponent<Stone>();
			if (_tempStone.isMad) {
				_tempStone.calmDown ();
			}
			if (_tempStone.type == inStones) {
				guessMoves (_tempStone, false, true, false, false, true);
			}
		}
		foreach(Stone _tempKiller in killers) {
			_tempKiller.goMad();		
		}
	}

	void calmAll () {
		foreach (Stone _tempStone in killers) {
			_tempStone.calmDown ();
		}
		killers.Clear();
	}

	public void ninjaThinks() {
		StartCoroutine("ninjaThinks_c");
	}

	/// <summary>
	/// Locks input, clears every candidate list and probes each black stone with ninjaGuessing. It
	/// yields one frame per child of stonesParent before choosing a move.
	/// </summary>
	IEnumerator ninjaThinks_c () {
		cantTap = true;
		awesomeStones.Clear(); normalStones.Clear(); stupidStones.Clear(); safeNormalStones.Clear(); safeGhosts.Clear();

		for (int i = 0; i < stonesParent.childCount; i++) 
		{
			Stone _tempStone =  stonesParent.GetChild(i).GetComponent<Stone>();
			if (_tempStone.type == stoneType.black) {
				guessMoves (_tempStone, false, true, true);			
			}
			yield return null;
		}
		ninjaMoves();
	}

	public Stone tappingStone, tappingGhost;
	/// <summary>
	/// Picks the stone to play. A random capturing stone comes first; with a single plain mover,
	/// that one is used. With several, ninjaTries looks for safe moves and one is drawn at random.
	/// The same _rand indexes both safe lists, so stone and ghost square stay paired, and ghostSet
	/// fixes that square.
	/// </summary>
	public void ninjaMoves () {
		ghostSet = false;
		tappingStone = null;
		if (awesomeStones.Count > 0)
		{
			tappingStone = awesomeStones [UnityEngine.Random.Range (0, awesomeStones.Count)];
		}
		else if (normalStones.Count == 1)
		{
			tappingStone = normalStones [0];
		}
		else if (normalStones.Count > 1)
		{
			ninjaTries();
			if (safeNormalStones.Count > 0) {
				//safe ones available

				int _rand = UnityEngine.Random.Range(0, safeNormalStones.Count);
				tappingStone = safeNormalStones [_rand];
				tappingGhostPos = safeGhosts [_rand];
				ghostSet = true;
			} else {
				tappingStone = normalStones [UnityEngine.Random.Range (0, normalStones.Count)];
			}
		}

		StartCoroutine(ninjaTapsSlowly(tappingStone));
	}

	bool goShow;
	/// <summary>
	/// Selects the chosen stone as if tapped, which spawns its ghosts, waits four frames, then has
	/// ninjaKillsInStyle tap one of them.
	/// </summary>
	IEnumerator ninjaTapsSlowly(Stone tappingStone){
		yield return null;

		guessMoves(tappingStone, false, false, false, true);
        
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        ninjaKills(true);
	}

	public void ninjaKills(bool dope = false) {
		StartCoroutine(ninjaKillsInStyle (dope));
	}

	public Color semiTransparentColor;
	public Color semiTransparentRedColor;
	public Color redColor;
	/// <summary>
	/// After an optional 0.4 s pause, picks the ghost to tap. Without a preset square it takes the
	/// last ghost child, replaced by the last killer ghost if there is one, so captures are
	/// preferred; with ghostSet it takes the ghost at tappingGhostPos.
	/// </summary>
	IEnumerator ninjaKillsInStyle(bool _dope){
		
		if (_dope) {
			yield return new WaitForSeconds(0.4f);		}
		
		tappingGhost = null;
		if (!ghostSet) {
			for (int i = 0; i < ghostsParent.childCount; i++)
			{
				tappingGhost = ghostsParent.GetChild(i).GetComponent<Stone>();
			}

			for (int i = 0; i < ghostsParent.childCount; i++) {
				Stone _tempStone =  ghostsParent.GetChild(i).GetComponent<Stone>();
				if (_tempStone.isAKillerGhost) {
					tappingGhost = _tempStone;				}
			}
		} else {
			for (int i = 0; i < ghostsParent.childCount; i++) {
				
				Stone tempGhost =  ghostsParent.GetChild(i).GetComponent<Stone>();
				if (tempGhost.row == tappingGhostPos.x && tempGhost.column == tappingGhostPos.y) {

					tappingGhost = tempGhost;
				}
			}
		}
		// Cleared so that a follow-up capture chain, which comes back here through ninjaKills,
		// picks killer ghosts rather than a stale square.
		ghostSet = false;

        guessMoves(tappingGhost);
	}

	public bool ghostSet;
	public index2d tappingGhostPos;

	/// <summary>
	/// Looks one move ahead for black's plain moves. It encodes the live board into fb, builds a
	/// copy for every empty forward diagonal (plus backward ones for kings), and marks a copy
	/// useless if any white stone could then jump a black stone into an empty square. Surviving
	/// copies give the safe stone and ghost pairs.
	/// </summary>
	public void ninjaTries() 
	{
		possibleBoards.Clear();
		uselessBoradIndexes.Clear();
		for (int i = 0; i < 8; i++)
		{	
			for (int j = 0; j < 8; j++)
			{
				if (board.Rows [i].boxes [j].stone == null) {
					fb.rows [i].columns [j] = 0;				}
				else if (board.Rows [i].boxes [j].stone.type == checkersGameplay.stoneType.black) {
					fb.rows [i].columns [j] = 2;				}
				else if (board.Rows [i].boxes [j].stone.type == checkersGameplay.stoneType.white) {
					fb.rows [i].columns [j] = 1;				}
			}
		}

		for (int i = 0; i < 8; i++)
		{	
			for (int j = 0; j < 8; j++)
			{
				if (fb.rows [i].columns [j] == 2)
				{
					List<v2> frees = new List<v2>();
					frees.Add(new v2((i + 1),(j - 1)));
					frees.Add(new v2((i + 1),(j + 1)));
					if (board.Rows [i].boxes [j].stone.isKing) {
						frees.Add(new v2((i - 1),(j - 1)));
						frees.Add(new v2((i - 1),(j + 1)));
					}

					for (int m = 0; m < frees.Count; m++) {
						int _x = frees [m].x;
						int _y = frees [m].y;
						// Only on-board targets that are empty in the encoded board produce a
						// candidate copy.
						if (_x >= 0 && _x < 8 && _y >= 0 && _y < 8 && fb.rows [_x].columns [_y] == 0) {

							fakeBoard _tempFb = new fakeBoard ();
							_tempFb.rows = new fakeBoard.row[8];
							for (int y = 0; y < 8; y++) {
								_tempFb.rows [y] = new fakeBoard.row ();
								_tempFb.rows [y].columns = new int[8];
								for (int x = 0; x < 8; x++) {
									_tempFb.rows [y].columns [x] = fb.rows [y].columns [x];
								}
							}

							// Each copy applies one move; for example, a black stone moving from
							// (2,1) to (3,2) leaves 0 at (2,1) and 2 at (3,2).
							_tempFb.rows [i].columns [j] = 0;
							_tempFb.rows [_x].columns [_y] = 2;
							_tempFb.stonePos = new v2 (i, j);
							_tempFb.ghostPos = new v2 (_x, _y);
							possibleBoards.Add (_tempFb);
						}
					}
				}
			}
		}

		for (int m = 0; m < possibleBoards.Count; m++) {
			// Once a board is marked, these repeated checks skip the rest of its squares, so it is
			// added to the list at most once.
			if (uselessBoradIndexes.Contains (m))
				continue;

			for (int i = 0; i < 8; i++) {
				if (uselessBoradIndexes.Contains (m))
					continue;
				
				for (int j = 0; j < 8; j++) {
					
					if (uselessBoradIndexes.Contains (m))
						continue;	

					if (possibleBoards [m].rows [i].columns [j] == 1) {
						try {
							// A white man at (5,4) with black on (4,3) and (3,2) empty marks the
							// board. Edge indexes that go out of range throw, and the catch counts
							// them as no threat.
							if (possibleBoards [m].rows [i - 1].columns [j - 1] == 2) {
								if (possibleBoards [m].rows [i - 2].columns [j - 2] == 0) {
									uselessBoradIndexes.Add (m);
									continue;
								}
							}
						} catch { }
						try {
							if (possibleBoards [m].rows [i - 1].columns [j + 1] == 2) {
								if (possibleBoards [m].rows [i - 2].columns [j + 2] == 0) {
									uselessBoradIndexes.Add (m);
									continue;
								}
							}
						} catch { }

						// Backward threats are tested only for white kings, read from the live
						// board, since the simulated move leaves white stones in place.
						if (board.Rows [i].boxes [j].stone.isKing) {
							try {
								if (possibleBoards [m].rows [i + 1].columns [j - 1] == 2) {
									if (possibleBoards [m].rows [i + 2].columns [j - 2] == 0) {
										uselessBoradIndexes.Add (m);
										continue;
									}
								}
							} catch { }
							try {
								if (possibleBoards [m].rows [i + 1].columns [j + 1] == 2) {
									if (possibleBoards [m].rows [i + 2].columns [j + 2] == 0) {
										uselessBoradIndexes.Add (m);
										continue;
									}
								}
							} catch { }
						}
					}
				}
			}
		}

		// When every board is marked, no safe pair is added, and ninjaMoves falls back to a random
		// plain mover.
		if (uselessBoradIndexes.Count != possibleBoards.Count) {
			for (int m = 0; m < possibleBoards.Count; m++) {

				if (!uselessBoradIndexes.Contains (m)) {
					safeNormalStones.Add (board.Rows [possibleBoards [m].stonePos.x].boxes [possibleBoards [m].stonePos.y].stone);
					safeGhosts.Add (new index2d () { x = possibleBoards [m].ghostPos.x, y = possibleBoards [m].ghostPos.y });
				}
			}
		}
	}

	/// <summary>
	/// Silently probes each stone of the side to move and stops at the first one that has a move.
	/// If none has a move, that side loses. The probes also reassign playingStone and clear ghosts.
	/// </summary>
	bool gameOverCheck () {
		for (int i = 0; i < stonesParent.childCount; i++) {
			Stone _tempStone =  stonesParent.GetChild(i).GetComponent<Stone>();
			if (_tempStone.type == whosTurn) {
				if (guessMoves (_tempStone, false, true)) {
					return false;				}
			}
		}
		gameOver (whosTurn);
		return true;
	}

	/// <summary>
	/// Stats are recorded only in single-player, where black is the computer: a white loss counts
	/// as a loss and a black loss as a win. The text and particle colour treat black's loss as a
	/// win in multiplayer too.
	/// </summary>
	public void gameOver (stoneType loserStone) {
		int whiteCount = 0;
		if (!gameIsMultiplayer) {
			if (loserStone == stoneType.white) {
				SRS.statsManager.updateStats(false);
			} else {
				SRS.statsManager.updateStats(true);
				if (SRS.statsManager.gamesWon == 1) {
					AchievementsBridge.Unlock("Checkers_FirstWin");
				}
				for (int i = 0; i < stonesParent.childCount; i++)
				{
					Stone _tempStone =  stonesParent.GetChild(i).GetComponent<Stone>();
					if (_tempStone.type == checkersGameplay.stoneType.white) {
						whiteCount++;					}
				}
				// These counts include the 12 starting white stones, so ending with all 12 unlocks
				// only Checkers_Brutality, while ending with 7 unlocks only Checkers_Mastermind.
				if (whiteCount >= 12) {
                    AchievementsBridge.Unlock("Checkers_Brutality");				
				} else if (whiteCount >= 6) {
                    AchievementsBridge.Unlock("Checkers_Mastermind");				}
			}
		}
		print ("Game Over! Winner: " + ((loserStone == stoneType.white) ? "Black" : "White"));
		gameOverMsgTxtMesh.text = (loserStone == stoneType.black) ? "You Won" : "You Lost";
		gameOverParticle.startColor = (loserStone == stoneType.black) ? Color.green : Color.red;
        SRS.guiPanelManager.switchPanel(2);
		// Reset so that replaying after a finished game does not record an extra loss.
		played = false;
	}

	/// <summary>
	/// Sets goShow, which play, replay and quit clear through stopGoShow.
	/// </summary>
	IEnumerator gameOver_c (stoneType _loserStone) {

		goShow = true;

		dismissAllPanels();

		yield return new WaitForSeconds(0.5f);
	}

	void stopGoShow () {		goShow = false;			}

	/// <summary>
	/// Empties all search state, calms the killers, returns every stone and ghost through
	/// kill(false), then drops board and playingStone; setUpGame has to run before play resumes.
	/// </summary>
	void cleanUp () {
		awesomeStones.Clear(); normalStones.Clear(); stupidStones.Clear(); safeNormalStones.Clear(); safeGhosts.Clear();
		possibleBoards.Clear();
		uselessBoradIndexes.Clear();
		calmAll();
		killEmAll();
		board = null;
		playingStone = null;
	}

	void indicateTurn (stoneType whosturn, bool setCollection = false) {
    }

	void OnApplicationPause () {
		if (gameScreen.activeSelf) {
			pause ();
		}
	}

	public void pause () {
	}

	public void play () {
		if (goShow) {
			stopGoShow ();		
		}
		setUpGame();
	}

	public void newGame () {
	}

	/// <summary>
	/// Leaving a single-player game that has already started counts as a loss before the board is
	/// rebuilt.
	/// </summary>
	public void replay () {
		if (goShow) {
			stopGoShow();		}
		cleanUp();
		if (!gameIsMultiplayer && played) {
			SRS.statsManager.updateStats(false);			}
		setUpGame();
	}

	public void quitAlert () {
		quit();
	}

	public void quitWithLoss () {
		quit();
	}

	public void quit () {
		if (goShow) {
			stopGoShow();		}
		cleanUp();
	}

	public void resume () {
	}

	public void resumePauseSceen () {
	}

	public void stats () {
		SRS.statsManager.renderStats();
	}

	public void resetStatsWarning () {
	}

	public void resetStats () {
		SRS.statsManager.resetStats();
		SRS.statsManager.renderStats();
	}

	void dismissAllPanels () {
	}

	void killEmAll () {
		while (stonesParent.childCount > 0) {
			stonesParent.GetChild (0).GetComponent<Stone> ().kill(false);
		}
		while (ghostsParent.childCount > 0) {
			ghostsParent.GetChild (0).GetComponent<Stone> ().kill(false);
		}
	}

	/// <summary>
	/// 0 lets white start; any other value lets black, the computer in single-player, start.
	/// </summary>
	public void changeMove (int i) {
		if (i == 0) {
			movingFirst  = stoneType.white;
		} else {
			movingFirst = stoneType.black;
		}
	}

	public void changeStones (bool doSwitchStones) {
    }
	void setPlayerStone (bool invertStones) {
	}
    void Update()
    {
        // Unity also reports the Android back button as Escape, so both return home through
        // SRS.goBackToHome.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backBtn();   
        }

    }
    void backBtn()
    {
        SRS.goBackToHome();
    }

	/// <summary>
	/// Joins six stored PlayerPrefs strings with dashes and prints them; a missing key reads as an
	/// empty string.
	/// </summary>
	public void sendLog()
	{

		string _moves = PlayerPrefs.GetString ("dk0") + "-" + PlayerPrefs.GetString ("dk1") + "-" + PlayerPrefs.GetString ("dk2") + "-" +
			PlayerPrefs.GetString ("dk3") + "-" + PlayerPrefs.GetString ("dk4") + "-" + PlayerPrefs.GetString ("dk5");
		print (_moves);
	}
}
