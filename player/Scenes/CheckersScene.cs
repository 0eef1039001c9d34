// The checkers scene: SR_checkers on Scripts_Reference with the pool (stone, ghost stone and
// particle prefabs), audio, gameplay, stats and panel manager it names; the board left of centre
// (one unit a square: row r, column c at screen pixel 160 + 40c, 380 - 40r; white below, moving
// up); the panels first screen (0), game (1), game over (2) and stats (3), with the buttons a
// scene's onClick wiring would give them.
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the scene objects in code and fills every field the game scripts read, in an order where
/// each referenced object already exists.
/// </summary>
public static class CheckersScene
{
	/// <summary>
	/// After building, only the game screen stays active. The first, game-over and stats panels are
	/// hidden at the end of this method.
	/// </summary>
	public static void Build()
	{
		// Inside this class, a bare Build would bind to the Build method, so global:: reaches the
		// helper class.
		global::Build.Camera();
		global::Build.EventSystem();
		global::Build.Obj("AnimationsLibrary").AddComponent<AnimationsLibrary>();

		GameObject scripts = global::Build.Obj("Scripts_Reference");
		SR_checkers srs = scripts.AddComponent<SR_checkers>();
		srs.pool = scripts.AddComponent<Pool>();
		srs.audioController = scripts.AddComponent<AudioController>();
		srs.audioController.source = scripts.AddComponent<AudioSource>();
		// The clips are empty AudioClips that carry only a name.
		srs.audioController.lib.checkersKing = new AudioClip { name = "checkersKing" };
		srs.audioController.lib.checkersTick = new AudioClip { name = "checkersTick" };
		srs.audioController.lib.checkersDing = new AudioClip { name = "checkersDing" };
		checkersGameplay game = srs.gamePlay = scripts.AddComponent<checkersGameplay>();
		srs.statsManager = scripts.AddComponent<checkersStatsManager>();
		srs.guiPanelManager = scripts.AddComponent<GUIPanelManager>();
		srs.blackoutSprite = global::Build.Sprite("Blackout", null, "blackout", 0, 0, -50);
		srs.blackoutSprite.color = Color.black;
		// The view is 800 x 480 pixels at 40 a unit, which is 20 x 12 units, so this scale covers
		// the whole screen.
		srs.blackoutSprite.scale = new Vector3(20, 12, 1);

		game.SRS = srs;
		game.boardScaleFactor = 1;
		// White moves first until the WhiteFirst or BlackFirst buttons call changeMove with 0 or
		// 1.
		game.movingFirst = checkersGameplay.stoneType.white;
		// Unity deserializes fb with its eight rows; the constructor alone leaves them null.
		for (int i = 0; i < game.fb.rows.Length; i++) game.fb.rows[i] = new checkersGameplay.fakeBoard.row();
		game.semiTransparentColor = new Color(1, 1, 1, 0.5f);
		game.semiTransparentRedColor = new Color(1, 0, 0, 0.5f);
		game.redColor = Color.red;
		// At 40 pixels a unit around the screen centre (400,240), x -6 maps to 400 - 240 = 160 and
		// y 3.5 maps to 240 + 140 = 380. That puts row 0, column 0 at pixel 160,380.
		Transform board = global::Build.Obj("Board", null, -6, 3.5f).transform;
		// All four parents are children of the board, so stones, ghosts and dummies share its
		// offset.
		game.stonesParent = global::Build.Obj("Stones", board).transform;
		game.ghostsParent = global::Build.Obj("Ghosts", board).transform;
		game.quarantinedParent = global::Build.Obj("Quarantined", board).transform;
		game.dummiesParent = global::Build.Obj("Dummies", board).transform;

		srs.pool.prefabs = new[] { StonePrefab("stone", "Stone", srs), StonePrefab("ghostStone", "Ghost", srs), ParticlesPrefab(srs.pool) };

		GameObject first = global::Build.Obj("FirstScreen");
		global::Build.Text("FirstTitle", first.transform, "Checkers", 0, 4);
		// The game is started first and the panel is switched to 1 (the game screen) afterwards,
		// inside one click.
		game.newGameButton = global::Build.Button("NewGame", first.transform, "New Game", 0, 2, () => { game.play(); srs.guiPanelManager.switchPanel(1); }).gameObject;
		global::Build.Button("WhiteFirst", first.transform, "You move first", -3.5f, 0.5f, () => game.changeMove(0));
		global::Build.Button("BlackFirst", first.transform, "Computer first", 3.5f, 0.5f, () => game.changeMove(1));
		game.statsButton = global::Build.Button("Stats", first.transform, "Stats", 0, -1, () => { game.stats(); srs.guiPanelManager.switchPanel(3); }).gameObject;
		global::Build.Button("Home", first.transform, "Home", 0, -2.5f, srs.goBackToHome);

		GameObject screen = global::Build.Obj("GameScreen");
		// End Turn starts hidden; the game shows it when needed.
		game.endTurnBtn = global::Build.Button("EndTurn", screen.transform, "End Turn", 6, 3, game.endTurn).gameObject;
		game.endTurnBtn.SetActive(false);
		global::Build.Button("Replay", screen.transform, "Replay", 6, 1.5f, game.replay);
		global::Build.Button("Quit", screen.transform, "Quit", 6, 0, () => { game.quit(); srs.guiPanelManager.switchPanel(0); });
		game.blackOverlay = global::Build.Sprite("BlackOverlay", screen.transform, "blackout", 0, 0, -1).gameObject;
		game.blackOverlay.SetActive(false);

		// At z -1, the game-over panel lies nearer the camera than the board at z 0, so Show lists
		// it first.
		GameObject over = global::Build.Obj("GameOverScreen", null, 0, 0, -1);
		game.gameOverMsgTxtMesh = global::Build.Text("GameOverMessage", over.transform, "", 6, 4);
		game.gameOverParticle = global::Build.Obj("GameOverParticle", over.transform, 6, 4).AddComponent<ParticleSystem>();
		global::Build.Button("PlayAgain", over.transform, "Play again", 6, 1.5f, () => { game.replay(); srs.guiPanelManager.switchPanel(1); });
		global::Build.Button("Menu", over.transform, "Menu", 6, 0, () => { game.quit(); srs.guiPanelManager.switchPanel(0); });

		GameObject stats = global::Build.Obj("StatsScreen");
		checkersStatsManager manager = srs.statsManager;
		// Each stats row has a label at x -3 and a value starting as "0" at x 3. The rows run from
		// y 4 down to -1, one unit apart.
		manager.gamesPlayedMesh = StatsLine("GamesPlayed", "Games played", stats.transform, 4);
		manager.gamesWonMesh = StatsLine("GamesWon", "Won", stats.transform, 3);
		manager.gamesLostMesh = StatsLine("GamesLost", "Lost", stats.transform, 2);
		manager.winPercentMesh = StatsLine("WinPercent", "Win %", stats.transform, 1);
		manager.currentStreakMesh = StatsLine("CurrentStreak", "Current streak", stats.transform, 0);
		manager.bestStreakMesh = StatsLine("BestStreak", "Best streak", stats.transform, -1);
		global::Build.Button("ResetStats", stats.transform, "Reset", -2, -3, game.resetStats);
		global::Build.Button("StatsBack", stats.transform, "Back", 2, -3, () => srs.guiPanelManager.switchPanel(0));

		game.firstScreen = first;
		game.gameScreen = screen;
		game.gameOverScreen = over;
		// The array order fixes the indices that switchPanel receives: 0 first screen, 1 game, 2
		// game over, 3 stats.
		srs.guiPanelManager.panels = new[] { first, screen, over, stats };
		first.SetActive(false);
		over.SetActive(false);
		stats.SetActive(false);
	}

	/// <summary>An inactive stone prefab: black, white and crown sprites the Stone switches, a
	/// collider and a Button handing the tapped stone to checkersGameplay.stoneTapped.</summary>
	static GameObject StonePrefab(string name, string art, SR_checkers srs)
	{
		GameObject go = global::Build.Obj(name);
		Stone stone = go.AddComponent<Stone>();
		stone.SRS = srs;
		stone.sprite = go.AddComponent<tk2dSprite>();
		// Sprite names are the art name in lower case, giving "stone", "stone_black" or
		// "ghost_white", for example.
		stone.sprite.SetSprite(art.ToLower());
		// The colour sprites sit 0.1 in front of the base, and the crown 0.2 in front, so the
		// crown draws over both.
		stone.blackStone = global::Build.Sprite("Black" + art, go.transform, art.ToLower() + "_black", 0, 0, -0.1f).gameObject;
		stone.whiteStone = global::Build.Sprite("White" + art, go.transform, art.ToLower() + "_white", 0, 0, -0.1f).gameObject;
		stone.crown = global::Build.Sprite(art + "Crown", go.transform, "crown", 0, 0, -0.2f).gameObject;
		stone.blacksColor = Color.black;
		stone.whitesColor = Color.white;
		stone.kingsColor = new Color(1, 0.8f, 0);
		go.AddComponent<PoolObject>();
		global::Build.Box(go, 1, 1);
		// The tapped stone is read from the event system's selected object when the click fires.
		// The listener therefore depends on the tap having selected that stone.
		go.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(() => srs.gamePlay.stoneTapped(EventSystem.current.currentSelectedGameObject.GetComponent<Stone>()));
		// Inactive, so the prefab itself never shows in Show or answers a tap.
		go.SetActive(false);
		return go;
	}

	static GameObject ParticlesPrefab(Pool pool)
	{
		GameObject go = global::Build.Obj("Particles");
		go.AddComponent<ParticleSystem>();
		go.AddComponent<PoolObject>();
		// The particle bridge is handed the same pool that owns this prefab.
		go.AddComponent<particleBridge>().pool = pool;
		go.SetActive(false);
		return go;
	}

	static tk2dTextMesh StatsLine(string name, string label, Transform parent, float y)
	{
		global::Build.Text(name + "Label", parent, label, -3, y);
		// Returns the value text, which is the one the stats manager updates; the label stays
		// fixed.
		return global::Build.Text(name, parent, "0", 3, y);
	}
}
