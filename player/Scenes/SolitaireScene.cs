// The solitaire scene: "Scripts_Reference" with SR and every component it names, "3_GUI_MANAGER"
// with the camera and GUI_Manager, the Slots tree, 52 cards (CardNew, or Card for the old engine),
// the screens and buttons GUI_btn_receiver and GSF_SolitaireGui use, the pool prefabs and panels.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the solitaire scene for either card engine and hooks each tag button up to its handler
/// once everything exists.
/// </summary>
public static class SolitaireScene
{
	/// <summary>
	/// Suit index 0 to 3 is hearts, diamonds, clubs, spades. The first two are the red suits.
	/// </summary>
	static readonly string[] Ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
	static readonly string[] Suits = { "H", "D", "C", "S" };
	static readonly string[] SuitNames = { "hearts", "diamonds", "clubs", "spades" };

	/// <summary>
	/// Set at the start of Build and read by every helper, so the helpers only work after it.
	/// </summary>
	static SR sr;
	/// <summary>
	/// Collects every GUI_tag_btn made during a build so each can be given its variables at the
	/// end. It is cleared on each build, so a reload starts empty.
	/// </summary>
	static readonly List<GUI_tag_btn> buttons = new List<GUI_tag_btn>();

	/// <summary>
	/// The order of steps matters. Slots runs before Cards because the old engine parents cards to
	/// the OffScreenDeck made in Slots. Hud runs before Screens because Screens finds "GamePanel"
	/// by name.
	/// </summary>
	public static void Build(bool oldSystem)
	{
		buttons.Clear();

		// This object, not Build.Camera, carries the main camera. It is tagged so Camera.main
		// finds it at z -100.
		GameObject guiManager = global::Build.Obj("3_GUI_MANAGER", null, 0, 0, -100);
		guiManager.tag = "MainCamera";
		guiManager.AddComponent<Camera>();
		guiManager.AddComponent<tk2dCamera>();
		GUI_Manager gui = guiManager.AddComponent<GUI_Manager>();
		global::Build.EventSystem();

		GameObject scripts = global::Build.Obj("Scripts_Reference");
		sr = scripts.AddComponent<SR>();
		sr.GUI_Manager_script = gui;
		sr.tk2dCamera = guiManager.GetComponent<tk2dCamera>();
		sr.GF_script = scripts.AddComponent<GF>();
		sr.GUI_btn_receiver_script = scripts.AddComponent<GUI_btn_receiver>();
		sr.GUI_btn_receiver_script.Solitaire = true;
		sr.notification = scripts.AddComponent<notification>();
		sr.string_utilities = scripts.AddComponent<string_utilities>();
		sr.GSF_Solitaire = scripts.AddComponent<GSF_Solitaire>();
		sr.CardSpawner = scripts.AddComponent<CardSpawner>();
		sr.GSF_SolitaireGui = scripts.AddComponent<GSF_SolitaireGui>();
		sr.GSM_Solitaire = scripts.AddComponent<GSM_Solitaire>();
		sr.CardManager = scripts.AddComponent<CardManager>();
		sr.SlotManager = scripts.AddComponent<SlotManager>();
		sr.guiPanelsManager = scripts.AddComponent<GUIPanelManager>();
		scripts.AddComponent<AnimationsLibrary>();
		sr.sounds_script = Sounds();
		sr.newPool = Pool();

		GSM_Solitaire gsm = sr.GSM_Solitaire;
		// The two flags are always set opposite, so each script sees a consistent engine choice.
		gsm.newSystem = !oldSystem;
		gsm.oldSystem = oldSystem;
		// One card per draw until a play button picks another count. Play again reuses the current
		// value.
		gsm.noOfCardsToDraw = 1;
		gsm.cardAnimSpeed = 0.3f;

		GSF_Solitaire gsf = sr.GSF_Solitaire;
		gsf.pointsAddedColor = new Color(0, 0.42f, 0.02f);
		gsf.pointsSubtractedColor = new Color(0.46f, 0, 0.207f);
		// The bonus of 50000 matches the "50,000" the HUD starts with.
		gsf.Bonus = 50000;
		gsf.BonusReducerMultiplier = 1;
		// At z -90 the blackout lies in front of every screen (-38 to -56), just short of the
		// camera at -100.
		gsf.blackoutSprite = global::Build.Sprite("Blackout", null, "blackout", 0, 0, -90);
		gsf.blackoutSprite.color = Color.black;

		Slots(oldSystem);
		Cards(oldSystem);
		Hud();
		HomeMenu();
		Screens();

		// Runs only after every button and its children exist.
		foreach (GUI_tag_btn button in buttons) button.assign_variables();
	}

	static sounds Sounds()
	{
		GameObject go = global::Build.Obj("Sounds");
		sounds sounds = go.AddComponent<sounds>();
		// The name list is empty; each sound is instead its own field, holding a source on a child
		// named after the clip.
		sounds.soundClipNames = new string[0];
		sounds.best_score = Source(go, "best_score");
		sounds.gameover_mm = Source(go, "gameover_mm");
		sounds.time_bonus = Source(go, "time_bonus");
		sounds.music_1 = Source(go, "music_1");
		sounds.music_2 = Source(go, "music_2");
		sounds.music_3 = Source(go, "music_3");
		sounds.music_4 = Source(go, "music_4");
		sounds.slides_out = Source(go, "slides_out");
		sounds.slides_in = Source(go, "slides_in");
		sounds.solitaire_aspot = Source(go, "solitaire_aspot");
		sounds.solitaire_deal = Source(go, "solitaire_deal");
		sounds.solitaire_match = Source(go, "solitaire_match");
		sounds.solitaire_penalty = Source(go, "solitaire_penalty");
		return sounds;
	}

	static AudioSource Source(GameObject parent, string clip)
	{
		AudioSource source = global::Build.Obj(clip, parent.transform).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	static Pool Pool()
	{
		GameObject go = global::Build.Obj("Pool");
		Pool pool = go.AddComponent<Pool>();

		GameObject point = global::Build.Obj("Point", go.transform);
		point.AddComponent<PoolObject>();
		// The point text sits at z -20, in front of the cards. Its black shadow is offset 0.05
		// right and down and 0.01 behind it.
		tk2dTextMesh text = global::Build.Text("PointText", point.transform, "", 0, 0, -20);
		global::Build.Text("PointShadow", text.transform, "", 0.05f, -0.05f, 0.01f).color = Color.black;

		GameObject trail = global::Build.Obj("TrailParticle", go.transform);
		trail.AddComponent<ParticleSystem>();
		trail.AddComponent<PoolObject>();
		trail.AddComponent<particleBridge>().pool = pool;

		// The prefabs are deactivated only after their children are built, so they never show.
		point.SetActive(false);
		trail.SetActive(false);
		pool.prefabs = new[] { point, trail };
		return pool;
	}

	// Row 0: closed deck, open deck, four foundations; row 1: seven columns. Each slot's child 1
	// holds the cards; its first child is the empty slot's placeholder, with the light at child 1.
	static void Slots(bool oldSystem)
	{
		GSF_Solitaire gsf = sr.GSF_Solitaire;
		GSM_Solitaire gsm = sr.GSM_Solitaire;
		// The slot rows start at (-7.5, 4.2), and all slot positions are relative to this point.
		Transform slots = global::Build.Obj("Slots", null, -7.5f, 4.2f).transform;
		gsf.Slots = slots;
		Transform row0 = global::Build.Obj("Row0", slots).transform;
		Transform row1 = global::Build.Obj("Row1", slots, 0, -3).transform;
		string[] topNames = { "ClosedDeck", "OpenDeck", "Foundation1", "Foundation2", "Foundation3", "Foundation4" };
		for (int c = 0; c < 6; c++)
		{
			// Foundations skip one slot width. The x positions are 0 and 2.5 for the two decks,
			// then 7.5, 10, 12.5 and 15, which line up over columns 4 to 7 (x = c * 2.5).
			Transform holder = Slot(row0, topNames[c], c * 2.5f + (c >= 2 ? 2.5f : 0), 0, c, oldSystem);
			// The old engine keeps its slot roles on the placeholder's Card, so it gets no Slot
			// component and no GSM lists.
			if (oldSystem)
			{
				Card placeholder = holder.GetChild(0).GetComponent<Card>();
				placeholder.HiddenDeck = c == 0;
				placeholder.DeckCard = c == 1;
				placeholder.AcePlace = c >= 2;
				continue;
			}
			Slot slot = holder.GetComponent<Slot>();
			slot.closedDeckSlot = c == 0;
			slot.openDeckSlot = c == 1;
			slot.acesSlot = c >= 2;
			if (c == 0) gsm.closedDeckSlot = slot;
			if (c == 1) gsm.openDeckSlot = slot;
			// The ace slots are added in column order, c = 2 to 5.
			if (c >= 2) gsm.aceSlots.Add(slot);
		}
		for (int c = 0; c < 7; c++)
		{
			Transform holder = Slot(row1, "Column" + (c + 1), c * 2.5f, 1, c, oldSystem);
			if (oldSystem) continue;
			Slot slot = holder.GetComponent<Slot>();
			// Every column takes a king when empty.
			slot.kingsSlot = true;
			gsm.kingSlots.Add(slot);
		}

		// slots.GetChild(0).GetChild(0) is the ClosedDeck slot inside Row0, so the shuffle button
		// lies over the closed deck.
		gsf.ShuffleDeckBtn = TagButton("BtnShuffleDeck", slots.GetChild(0).GetChild(0), "BtnShuffleDeck", "Shuffle", 0, 0, 0.3f).gameObject;
		// The button's collider is enlarged to card size, 1.8 x 2.5, so a tap anywhere on the
		// empty deck reaches it.
		gsf.ShuffleDeckBtn.transform.GetChild(0).GetComponent<BoxCollider>().size = new Vector3(1.8f, 2.5f, 0.1f);
		// Child 1 of each slot is its card holder (child 0 is the frame). OnScreenDeck_1 is the
		// open-deck slot itself.
		gsf.HiddenDeck = row0.GetChild(0).GetChild(1);
		gsf.OnScreenDeck = row0.GetChild(1).GetChild(1);
		gsf.OnScreenDeck_1 = row0.GetChild(1);
		// At x -200 it lies far outside the 20-unit-wide view, so cards parked there never show.
		gsf.OffScreenDeck = global::Build.Obj("OffScreenDeck", null, -200, 0).transform;
	}

	static Transform Slot(Transform row, string name, float x, int rowIndex, int column, bool oldSystem)
	{
		// The layout is: slot, then Frame (child 0) and holder (child 1). The holder contains the
		// placeholder at z 0.5, which contains the image (child 0) and the light (child 1), with a
		// glow under the light. The holder is returned.
		Transform slot = global::Build.Obj(name, row, x).transform;
		global::Build.Obj(name + "Frame", slot);
		Transform holder = global::Build.Obj(name + "Cards", slot).transform;
		GameObject placeholder = global::Build.Obj(name + "Place", holder, 0, 0, 0.5f);
		GameObject image = global::Build.Sprite(name + "Image", placeholder.transform, "slot_empty").gameObject;
		tk2dSprite light = global::Build.Sprite(name + "Light", placeholder.transform, "slot_light", 0, 0, -0.1f);
		global::Build.Sprite(name + "Glow", light.transform, "slot_glow");
		// For the old engine, the placeholder is a tagged Card with a ChildCards child and its
		// grid indices, and the image takes the collider. For the new engine, the placeholder
		// takes the collider and the holder gets a Slot.
		if (oldSystem)
		{
			global::Build.Obj(name + "ChildCards", placeholder.transform);
			placeholder.tag = "Card";
			Card card = placeholder.AddComponent<Card>();
			card.RowIndex = rowIndex;
			card.ColumnIndex = column;
			global::Build.Box(image, 1.8f, 2.5f);
		}
		else
		{
			global::Build.Box(placeholder, 1.8f, 2.5f);
			holder.gameObject.AddComponent<Slot>().slotImage = image;
		}
		return holder;
	}

	// The cards, named by rank and suit (QH): child 0 the back (collider and GUI_TAGS), child 1
	// the face (turned 180 degrees), and for the old engine child 2 holding the grabbed cards.
	static void Cards(bool oldSystem)
	{
		GSF_SolitaireGui gui = sr.GSF_SolitaireGui;
		gui.CardsFront = new tk2dSprite[52];
		gui.CardsBack = new tk2dSprite[52];
		sr.GSF_Solitaire.CardsScripts = new Card[52];
		// Old cards start in OffScreenDeck. New cards go to their own AllCards parent, also at x
		// -200.
		Transform parent = oldSystem ? sr.GSF_Solitaire.OffScreenDeck : global::Build.Obj("AllCards", null, -200, 0).transform;
		sr.GSM_Solitaire.allCardsParent = parent;
		for (int i = 0; i < 52; i++)
		{
			// For example, i = 24 gives suit 1 and rank 12, so the card is "QD" with face sprite
			// "card_1_1_11".
			int suit = i / 13, rank = i % 13 + 1;
			string name = Ranks[rank - 1] + Suits[suit];
			GameObject card = global::Build.Obj(name, parent, suit * 3, -rank * 3);
			card.tag = "Card";
			tk2dSprite back = global::Build.Sprite(name + "Back", card.transform, "card_1");
			back.gameObject.AddComponent<GUI_TAGS>();
			// The back carries the collider on the GUI layer, so touches reach the card through
			// its back.
			global::Build.Box(back.gameObject, 1.8f, 2.5f, global::Build.GuiLayer);
			tk2dSprite front = global::Build.Sprite(name + "Face", card.transform, "card_1_" + suit + "_" + (rank - 1));
			// Because Show treats a y turn between 90 and 270 as facing away, a fresh card lists
			// only its back.
			front.transform.localEulerAngles = new Vector3(0, 180, 0);
			gui.CardsBack[i] = back;
			gui.CardsFront[i] = front;
			if (oldSystem)
			{
				OldCard(card, suit, rank, i);
				continue;
			}
			CardNew cardNew = card.AddComponent<CardNew>();
			// cardIndex is the rank, 1 for an ace through 13 for a king.
			cardNew.cardIndex = rank;
			cardNew.cardColor = suit < 2 ? "red" : "black";
			cardNew.cardType = SuitNames[suit];
			// Both lists get the cards in the same order: hearts A to K, then diamonds, clubs,
			// spades.
			sr.GSM_Solitaire.allCards.Add(cardNew);
			sr.GSM_Solitaire.allCardsFixedArrangement.Add(cardNew);
		}
	}

	static void OldCard(GameObject card, int suit, int rank, int i)
	{
		global::Build.Obj(card.name + "ChildCards", card.transform);
		// The colour index is the suit (0 to 3) and the type index is the rank (1 to 13).
		// ChildCards ends up as child 2, after the back and the face.
		Card script = card.AddComponent<Card>();
		script.CardColorIndex = suit;
		script.CardTypeIndex = rank;
		sr.GSF_Solitaire.CardsScripts[i] = script;
		GUI_tag_btn btn = card.AddComponent<GUI_tag_btn>();
		btn.name = "FingerOnCardTrue";
		btn.second_name = "FingerOnCardFalse";
		btn.operate_on = GUI_tag_btn.operate_on_enum.Finger_Down_Up;
		card.AddComponent<parameters>().Card = script;
		card.AddComponent<GUI_drag>();
		buttons.Add(btn);
	}

	// The game panel: score, bonus and the game's buttons, in strips beside the columns.
	static void Hud()
	{
		GSF_Solitaire gsf = sr.GSF_Solitaire;
		// At z -5 the panel lies in front of the cards. Its name is looked up later, so it must
		// stay "GamePanel".
		Transform hud = global::Build.Obj("GamePanel", null, 0, 0, -5).transform;
		gsf.ScoreTextMesh = global::Build.Text("Score", hud, "0", -3, 5.7f);
		// The score shadow is a separate object, while the bonus shadow is a child of the bonus
		// text. Both sit 0.1 behind their text.
		gsf.ScoreTextMeshDropShadow = global::Build.Text("ScoreShadow", hud, "0", -2.95f, 5.65f, 0.1f);
		gsf.BonusTextMesh = global::Build.Text("Bonus", hud, "50,000", 3, 5.7f);
		gsf.BonusTextMeshDropShadow = global::Build.Text("BonusShadow", gsf.BonusTextMesh.transform, "50,000", 0.05f, -0.05f, 0.1f);
		gsf.ScoreTextMeshDropShadow.color = gsf.BonusTextMeshDropShadow.color = Color.black;
		gsf.UndoBtnSprite = FaceOf(TagButton("BtnUndoSolitaire", hud, "BtnUndoSolitaire", "Undo", -9.2f, -1));
		TagButton("BtnPauseSolitaire", hud, "BtnPauseSolitaire", "Pause", -9.2f, 1);
		TagButton("BtnOptionsSolitaire", hud, "BtnOptionsSolitaire", "Options", -9.2f, -3);
		TagButton("BtnStatsSolitaire", hud, "BtnStatsSolitaire", "Stats", 9.2f, 1);
		TagButton("BtnNotificationSolitaire", hud, "BtnNotificationSolitaire", "New deal", 9.2f, -1);
		gsf.exitBtn = TagButton("BtnQuitGameNotification", hud, "BtnQuitGameNotification", "Quit", 9.2f, -3).transform;
	}

	static tk2dSprite FaceOf(Component button)
	{
		// Child 0 of a TagButton root is its face sprite.
		return button.transform.GetChild(0).GetComponent<tk2dSprite>();
	}

	static tk2dTextMesh LabelOf(Component button)
	{
		// The first text mesh under a button is its label.
		return button.GetComponentsInChildren<tk2dTextMesh>()[0];
	}

	// The home menu: child 1 the main menu, child 2 the score box.
	static void HomeMenu()
	{
		GSF_SolitaireGui gui = sr.GSF_SolitaireGui;
		Transform menu = Screen("HomeMenu", -40, true).transform;
		gui.HomeMenu = menu.gameObject;

		// The home menu's children are the background (0), this main menu (1) and the score box
		// (2).
		Transform main = global::Build.Obj("MainMenu", menu, 0, 0, -1).transform;
		main.gameObject.tag = "fadeObjects";
		gui.objectOnetk2dSprite = global::Build.Sprite("Logo", main, "logo", 0, 4);
		gui.objectOneTextMesh = global::Build.Text("Title", main, "Solitaire", 0, 2.5f);
		// Both play buttons share one handler and differ only by index, 1 or 3.
		GUI_tag_btn drawOne = TagButton("BtnPlaySolitaire1", main, "BtnPlaySolitaire", "Draw one", -3, 0, index: 1);
		GUI_tag_btn drawThree = TagButton("BtnPlaySolitaire3", main, "BtnPlaySolitaire", "Draw three", 3, 0, index: 3);
		gui.objectTwotk2dSprite = FaceOf(drawOne);
		gui.objectTwoTextMesh = LabelOf(drawOne);
		gui.objectThreetk2dSprite = FaceOf(drawThree);
		gui.objectThreeTextMesh = LabelOf(drawThree);
		global::Build.Button("BtnScoreBox", main, "Scores", -3, -3, gui.BtnScoreBoxSolitaire, -0.2f);
		gui.objectFourTextMesh = LabelOf(global::Build.Button("BtnGoBackToHome", main, "Home", 3, -3, gui.BtnGoBackToHome, -0.2f));

		Transform scores = global::Build.Obj("ScoreBox", menu, 0, 0, -1).transform;
		scores.gameObject.tag = "fadeObjects";
		gui.oneCardDrawTxt = global::Build.Text("OneCardDrawScores", scores, "Draw one: best scores", 0, 1);
		// Both score texts share one position, and the draw-three text is stored in
		// twoCardDrawTxt.
		gui.twoCardDrawTxt = global::Build.Text("ThreeCardDrawScores", scores, "Draw three: best scores", 0, 1);
		gui.btn1CardDrawArrow = FaceOf(TagButton("Btn1CardDrawScores", scores, "Btn1CardDrawScores", "Draw one", -3, 3));
		gui.btn3CardDrawArrow = FaceOf(TagButton("Btn3CardDrawScores", scores, "Btn3CardDrawScores", "Draw three", 3, 3));
		global::Build.Button("BtnScoreBoxClose", scores, "Close", 0, -3, gui.BtnScoreBoxCloseSolitaire, -0.2f);
		scores.gameObject.SetActive(false);
	}

	static void Screens()
	{
		GSF_SolitaireGui gui = sr.GSF_SolitaireGui;
		GSF_Solitaire gsf = sr.GSF_Solitaire;

		// Each screen has its own z; a more negative z is nearer the camera, so the dialogs at -52
		// to -56 draw over pause, options and stats.
		Transform pause = Screen("PauseScreen", -44).transform;
		gui.PauseScreen = pause.gameObject;
		TagButton("BtnResumePause", pause, "BtnResumeSolitaire", "Resume", 0, 2);
		TagButton("BtnOptionsPause", pause, "BtnOptionsSolitaire", "Options", 0, 0);
		TagButton("BtnQuitPause", pause, "BtnQuitGameNotification", "Quit", 0, -2);

		Transform options = Screen("OptionsScreen", -46).transform;
		gui.OptionsScreen = options.gameObject;
		Transform faces = global::Build.Obj("CardFaces", global::Build.Obj("Appearance", options, 0, 0, -0.5f).transform).transform;
		Transform backs = global::Build.Obj("CardBacks", faces, 0, 3.5f).transform;
		Transform fronts = global::Build.Obj("CardFronts", faces, 0, 1.5f).transform;
		// Backs 1 to 9 sit at x -9 + i, which is -8 to 0. Back 10, "Random", sits at 1.5.
		for (int i = 1; i <= 10; i++) TagButton("Back" + i, backs, "BtnSelectCardAppearanceSolitaire", i == 10 ? "Random" : "Back " + i, i == 10 ? 1.5f : -9 + i, 0, index: i, type: "back", width: 0.9f);
		// All five front buttons share this one collection.
		var collection = new tk2dSpriteCollectionData { name = "CardFronts" };
		for (int i = 1; i <= 5; i++)
			TagButton("Front" + i, fronts, "BtnSelectCardAppearanceSolitaire", i == 5 ? "Random" : "Front " + i, i == 5 ? 1.5f : -9 + i, 0, index: i, type: "front", width: 0.9f)
				.gameObject.AddComponent<parameters>().CardFrontSpriteCollection = collection;
		gui.Check_1 = global::Build.Sprite("CheckBack", backs, "check").transform;
		gui.Check_2 = global::Build.Sprite("CheckFront", fronts, "check").transform;

		Transform choices = global::Build.Obj("Choices", options, 0, -1.5f, -0.5f).transform;
		gsf.LeftDealBtn = TagButton("BtnLeftDealSolitaire", choices, "BtnLeftDealSolitaire", "Left hand", -6, 0);
		// Left and Right share one position. Pair gives each button a parameters pointing at the
		// other.
		gsf.RightDealBtn = TagButton("BtnRightDealSolitaire", choices, "BtnRightDealSolitaire", "Right hand", -6, 0);
		Pair(gsf.LeftDealBtn, gsf.RightDealBtn, (p, o) => p.BtnRightDealSolitaire = o, (p, o) => p.BtnLeftDealSolitaire = o);
		gsf.ShowBonusBtn = TagButton("BtnShowBonusSolitaire", choices, "BtnShowBonusSolitaire", "Hide bonus", -2, 0);
		gsf.HideBonusBtn = TagButton("BtnHideBonusSolitaire", choices, "BtnHideBonusSolitaire", "Show bonus", -2, 0);
		Pair(gsf.ShowBonusBtn, gsf.HideBonusBtn, (p, o) => p.BtnHideBonusSolitaire = o, (p, o) => p.BtnShowBonusSolitaire = o);
		gui.SoundEffectsOnBtn = TagButton("BtnSoundEffectsOn", choices, "BtnSoundEffectsOn", "Sound on", 2, 0).gameObject;
		gui.SoundEffectsOffBtn = TagButton("BtnSoundEffectsOff", choices, "BtnSoundEffectsOff", "Sound off", 2, 0).gameObject;
		gui.MusicEffectsOnBtn = TagButton("BtnMusicEffectsOn", choices, "BtnMusicEffectsOn", "Music on", 6, 0).gameObject;
		gui.MusicEffectsOffBtn = TagButton("BtnMusicEffectsOff", choices, "BtnMusicEffectsOff", "Music off", 6, 0).gameObject;
		// Only the On buttons show at first.
		gui.SoundEffectsOffBtn.SetActive(false);
		gui.MusicEffectsOffBtn.SetActive(false);
		TagButton("BtnResumeOptions", choices, "BtnResumeSolitaire", "Close", 0, -3);

		Transform stats = Screen("StatsScreen", -48).transform;
		gui.StatsScreen = stats.gameObject;
		global::Build.Text("StatsTitle", stats, "Statistics", 0, 5, -0.5f);
		Transform figures = global::Build.Obj("Figures", stats, 2, 3, -0.5f).transform;
		// The object names drop spaces and replace % with Percent, giving "WinPercent". Rows are
		// 0.8 apart, so the seventh lands at y 3 - 4.8 = -1.8.
		string[] labels = { "Games played", "Games won", "Games lost", "Win %", "Current streak", "Best streak", "Best score" };
		for (int i = 0; i < labels.Length; i++)
		{
			global::Build.Text(labels[i].Replace(" ", "") + "Label", stats, labels[i], -2, 3 - i * 0.8f, -0.5f);
			global::Build.Text(labels[i].Replace(" ", "").Replace("%", "Percent"), figures, "0", 0, -i * 0.8f);
		}
		gui.StatsScreen1CardDrawtxt = global::Build.Text("StatsDrawOne", stats, "Draw one", 0, 4.2f, -0.5f).gameObject;
		gui.StatsScreen3CardDrawtxt = global::Build.Text("StatsDrawThree", stats, "Draw three", 0, 4.2f, -0.5f).gameObject;
		TagButton("BtnResetStatsNotification", stats, "BtnResetStatsNotification", "Reset", -3, -4.5f);
		TagButton("BtnResumeStats", stats, "BtnResumeSolitaire", "Close", 3, -4.5f);

		// A dialog's yes object may be named apart from its handler. The quit dialog's
		// "BtnHomeMenuQuit" calls "BtnHomeMenuSolitaire".
		gui.Notification = Dialog("Notification", -52, "Deal a new game?", "BtnDealSolitaire", "BtnDealSolitaire", "Deal", "BtnNotificationCloseSolitaire");
		gui.ResetStatsNotification = Dialog("ResetStatsNotification", -54, "Reset the statistics?", "BtnResetStatsSolitaire", "BtnResetStatsSolitaire", "Reset", "BtnResetStatsNotificationClose");
		gui.QuitGameNotification = Dialog("QuitGameNotification", -56, "Quit this game?", "BtnHomeMenuQuit", "BtnHomeMenuSolitaire", "Quit", "BtnQuitGameNotificationClose");

		Transform gameOver = Screen("GameoverScreen", -38).transform;
		gui.GameoverScreen = gameOver.gameObject;
		global::Build.Text("GameoverText", gameOver, "You won!", 0, 3, -0.5f);
		gsf.ScoreGameoverScreen = global::Build.Text("GameoverScore", gameOver, "", 0, 2, -0.5f);
		gsf.BestGameoverScreen = global::Build.Text("GameoverBest", gameOver, "", 0, 1, -0.5f);
		global::Build.Button("BtnPlayAgain", gameOver, "Play again", -3, -2, () => gui.btnPlaySolitare(sr.GSM_Solitaire.noOfCardsToDraw), -0.5f);
		// The return to the menu is followed by a switch to panel 2, the game panel in the array
		// below.
		global::Build.Button("BtnMenu", gameOver, "Menu", 3, -2, gui.BtnHomeMenuSolitaire, -0.5f).onClick.AddListener(() => sr.guiPanelsManager.switchPanel(2));

		// GameObject.Find sees only active objects, and GamePanel is still active here. The array
		// order sets the panel indices 0 to 4.
		sr.guiPanelsManager.panels = new[] { stats.gameObject, options.gameObject, GameObject.Find("GamePanel"), pause.gameObject, gameOver.gameObject };
		// Only HomeMenu and GamePanel stay active after building.
		foreach (GameObject screen in new[] { pause.gameObject, options.gameObject, stats.gameObject, gui.Notification, gui.ResetStatsNotification, gui.QuitGameNotification, gameOver.gameObject })
			screen.SetActive(false);
	}

	static void Pair(GUI_tag_btn one, GUI_tag_btn other, System.Action<parameters, GameObject> oneShows, System.Action<parameters, GameObject> otherShows)
	{
		// Each button's parameters holds the other button, in the field named by the matching
		// setter.
		oneShows(one.gameObject.AddComponent<parameters>(), other.gameObject);
		otherShows(other.gameObject.AddComponent<parameters>(), one.gameObject);
	}

	// A question with a button for yes (its object named yesName, calling yesHandler) and one to cancel.
	static GameObject Dialog(string name, float z, string question, string yesName, string yesHandler, string yesLabel, string cancelHandler)
	{
		Transform dialog = Screen(name, z).transform;
		global::Build.Text(name + "Text", dialog, question, 0, 2, -0.5f);
		TagButton(yesName, dialog, yesHandler, yesLabel, -3, -1);
		// The cancel button's object is named after its handler.
		TagButton(cancelHandler, dialog, cancelHandler, "Cancel", 3, -1);
		return dialog.gameObject;
	}

	// A screen covering the game: a background whose collider keeps touches from what lies behind.
	static GameObject Screen(string name, float z, bool active = false)
	{
		GameObject screen = global::Build.Obj(name, null, 0, 0, z);
		tk2dSprite background = global::Build.Sprite(name + "Background", screen.transform, "screen_background");
		// The 20 x 12 background matches the whole view, and its collider is on the GUI layer.
		global::Build.Box(background.gameObject, 20, 12, global::Build.GuiLayer);
		return screen;
	}

	// A button as GUI_btn_receiver expects it: GUI_tag_btn named after its handler, its child 0
	// holding GUI_TAGS, the sprite and a collider on layer 8, with a label under it.
	static GUI_tag_btn TagButton(string objectName, Transform parent, string handler, string label, float x, float y, float z = -0.5f, int index = 0, string type = null, float width = 2.2f)
	{
		GameObject root = global::Build.Obj(objectName, parent, x, y, z);
		GUI_tag_btn button = root.AddComponent<GUI_tag_btn>();
		button.name = handler;
		button.index = index;
		button.type = type;
		tk2dSprite face = global::Build.Sprite(objectName + "Face", root.transform, "button");
		face.gameObject.AddComponent<GUI_TAGS>();
		// The collider is 0.9 tall, and its width defaults to 2.2 unless the caller passes a
		// narrower one.
		global::Build.Box(face.gameObject, width, 0.9f, global::Build.GuiLayer);
		global::Build.Text(objectName + "Label", face.transform, label, 0, 0, -0.1f);
		// Registered so Build can call assign_variables on it once the scene is complete.
		buttons.Add(button);
		return button;
	}
}
