/*
 * Plays the solitaire scene through Play commands ("tap", "drag", "wait", "key") on a deal seeded
 * with 13, and checks slots, face-up state, score and statistics through GSM_Solitaire and
 * GSF_Solitaire. The static accessors look up Scripts_Reference on every use, so they read the
 * scene that is live at that moment. Several tests keep a finished Play's DataFolder and open a
 * new Play on it to show that stats, options and sound settings are saved and loaded again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The seeded deal (seed 13), columns top to bottom, + face up:
// 2D+ | 9S- 3C+ | KC- KS- JC+ | 4D- 2S- 10D- AS+ | KH- 5C- 9H- 4S- AH+ | 6D- 7H- 10H- QD- JD- 3H+ | AC- 5D- QH- 8D- 10C- 6S- 6H+
// open deck 7C, closed deck top 2H.
public class SolitaireTests
{
	static SR SR { get { return GameObject.Find("Scripts_Reference").GetComponent<SR>(); } }
	static GSM_Solitaire Gsm { get { return SR.GSM_Solitaire; } }
	static GSF_Solitaire Gsf { get { return SR.GSF_Solitaire; } }

	static Play Deal(string drawButton = "BtnPlaySolitaire1", string folder = null)
	{
		// The seed is set before the play button deals, so every test gets the deal described
		// above. The button chooses the draw mode, and the two modes keep separate statistics.
		return new Play(folder).Start("solitaire").Seed(13).Do("wait 0.1", "tap " + drawButton, "wait 2");
	}

	static string Cards(Slot slot) { return string.Join(" ", slot.allChildCards.Select(c => c.name)); }

	/// <summary>
	/// A card counts as face up when its local y rotation floors to 180 degrees, and the tests flip
	/// cards by setting that rotation directly.
	/// </summary>
	static bool FaceUp(CardNew card) { return Mathf.FloorToInt(card.selfTransform.localEulerAngles.y) == 180; }

	static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }

	[Fact]
	public void NewGameDealsSevenColumnsAndDrawsFromTheClosedDeck()
	{
		using var play = Deal("BtnPlaySolitaire3");

		Assert.False(SR.GSF_SolitaireGui.HomeMenu.activeSelf);
		for (int i = 0; i < 7; i++)
		{
			Slot column = Gsm.kingSlots[i];
			// Column i holds i + 1 cards, and the Where/Select pair yields a single true: exactly
			// one card is face up, and it is the column's last.
			Assert.Equal(i + 1, column.allChildCards.Count);
			Assert.Equal(new[] { true }, column.allChildCards.Where(FaceUp).Select(c => c == column.lastChildCard));
		}
		// The columns take 28 cards, which leaves 24 in the deck; the three-card draw moves three
		// of them to the open deck, leaving 21.
		Assert.Equal(21, Gsm.closedDeckSlot.allChildCards.Count);
		Assert.Equal(3, Gsm.openDeckSlot.allChildCards.Count(FaceUp));
		Assert.Equal(("0", "50,000"), (Text("Score"), Text("Bonus")));

		string firstDeal = Cards(Gsm.kingSlots[6]);
		// Dealing again reshuffles, so the seventh column's cards change while the counts stay the
		// same.
		play.Do("tap BtnNotificationSolitaire", "tap BtnDealSolitaire", "wait 2");
		Assert.NotEqual(firstDeal, Cards(Gsm.kingSlots[6]));
		Assert.Equal(7, Gsm.kingSlots[6].allChildCards.Count);
		Assert.Equal(3, Gsm.openDeckSlot.allChildCards.Count);
	}

	[Fact]
	public void ClosedDeckDrawsAndShuffleTurnsTheOpenDeckBack()
	{
		// In the one-card mode the opening draw leaves only 7C open, and sending both aces home
		// scores 300.
		using var play = Deal("BtnPlaySolitaire1").Do("tap AS", "wait 0.5", "tap AH", "wait 0.5");
		Assert.Equal(300, Gsf.Score);

		play.Do("tap ClosedDeck", "wait 0.5");
		Assert.Equal("7C 2H", Cards(Gsm.openDeckSlot));
		// Once 7C and 2H are open, 22 closed cards remain, so 22 more taps empty the closed deck
		// onto the open one.
		for (int i = 0; i < 22; i++) play.Do("tap ClosedDeck", "wait 0.3");
		play.Do("wait 0.5");
		Assert.Empty(Gsm.closedDeckSlot.allChildCards);
		Assert.Equal(24, Gsm.openDeckSlot.allChildCards.Count(FaceUp));

		// The shuffle turns the whole open pile back, with 7C, the first card drawn, as its last
		// child, and the score then reads 100.
		play.Do("tap BtnShuffleDeck", "wait 1.5");
		Assert.Equal(24, Gsm.closedDeckSlot.allChildCards.Count);
		Assert.Empty(Gsm.openDeckSlot.allChildCards);
		Assert.Equal("7C", Gsm.closedDeckSlot.lastChildCard.name);
		Assert.Equal(100, Gsf.Score);
	}

	[Fact]
	public void DragsAndTapsMoveCardsWhereTheyFitAndScore()
	{
		using var play = Deal();

		// 3H leaves column 5 for 4S in column 4, which turns JD face up. A single move is enough
		// for the game to count as both played and lost, and the bonus has begun to shrink.
		play.Do("tap AH", "wait 1", "drag 3H 4S", "wait 1");
		Assert.Equal("AH", Cards(Gsm.aceSlots[0]));
		Assert.Equal("KH 5C 9H 4S 3H", Cards(Gsm.kingSlots[4]));
		Assert.True(FaceUp(Gsm.kingSlots[5].lastChildCard));
		Assert.Equal((200, 1, 1), (Gsf.Score, Gsf.GamesPlayed, Gsf.Losses));
		Assert.True(Gsf.Bonus < 50000);

		// JC cannot go on 6H, so column 2 keeps it. 2D onto 3C and 2H drawn and sent home take the
		// score from 200 to 350.
		play.Do("drag 2D 3C", "wait 1", "drag JC 6H", "wait 1", "tap ClosedDeck", "wait 0.5", "tap 2H", "wait 1");
		Assert.Equal("9S 3C 2D", Cards(Gsm.kingSlots[1]));
		Assert.Equal("KC KS JC", Cards(Gsm.kingSlots[2]));
		Assert.Equal("AH 2H", Cards(Gsm.aceSlots[0]));
		Assert.Equal(350, Gsf.Score);

		// Plants 10S and 9D face up on JD, and a face-up QS in column 0, which the 2D move
		// emptied. This lets JD be dragged together with the two cards on it.
		foreach ((string name, int column) in new[] { ("10S", 5), ("9D", 5), ("QS", 0) })
		{
			CardNew card = Gsm.allCards.Find(c => c.name == name);
			SR.SlotManager.InsertCardIntoSlot(card, Gsm.kingSlots[column], false);
			card.selfTransform.localEulerAngles = new Vector3(0, 180, 0);
		}
		play.Do("drag JD QS", "wait 1");
		// The whole run moves onto QS, and QD, now last in column 5, turns face up.
		Assert.Equal(("QS JD 10S 9D", "6D 7H 10H QD"), (Cards(Gsm.kingSlots[0]), Cards(Gsm.kingSlots[5])));
		Assert.True(FaceUp(Gsm.kingSlots[5].lastChildCard));
	}

	[Fact]
	public void UndoPutsTheLastMoveBackAndTurnsTheCardBack()
	{
		// After the undo, 3H is back on JD, JD is face down again and the score falls from 200 to
		// 50.
		using var play = Deal().Do("tap AH", "wait 1", "drag 3H 4S", "wait 1", "tap BtnUndoSolitaire", "wait 1");

		Assert.Equal("6D 7H 10H QD JD 3H", Cards(Gsm.kingSlots[5]));
		Assert.False(FaceUp(Gsm.kingSlots[5].allChildCards[4]));
		Assert.Equal("4S", Gsm.kingSlots[4].lastChildCard.name);
		Assert.Equal(50, Gsf.Score);

		// A second undo straight away prints the no-move message, even though the AH move came
		// earlier, so only the last move can be undone here.
		play.Do("tap BtnUndoSolitaire");
		Assert.Contains("You Did'nt Made A Move Yet", play.Printed);
	}

	// Lays every card but the king of spades home, then taps it home too.
	static Play Win(Play play)
	{
		foreach (CardNew card in Gsm.allCards.OrderBy(c => c.cardIndex).ToList())
		{
			// The suit index follows the order hearts, diamonds, clubs, spades. Cards with
			// cardIndex below 13 go to their suit's ace slot in index order; the rest go to
			// columns 0 to 2 by suit, or to the open deck for spades.
			int suit = "hearts diamonds clubs spades".Split(' ').ToList().IndexOf(card.cardType);
			Slot slot = card.cardIndex < 13 ? Gsm.aceSlots[suit] : suit < 3 ? Gsm.kingSlots[suit] : Gsm.openDeckSlot;
			SR.SlotManager.InsertCardIntoSlot(card, slot, false);
		}
		Gsm.allCards.ForEach(c => c.selfTransform.localEulerAngles = new Vector3(0, 180, 0));
		return play.Do("tap KS", "wait 2");
	}

	[Fact]
	public void LastCardHomeFinishesTheGameAndCountsTheWin()
	{
		string folder;
		using (var play = Win(Deal()))
		{
			Assert.All(Gsm.aceSlots, s => Assert.Equal(13, s.allChildCards.Count));
			Assert.True(SR.GSF_SolitaireGui.GameoverScreen.activeSelf);
			// The win counts as one game played, one won and none lost, with a streak of one. The
			// score of 3,600 becomes this mode's best, while the other mode's best stays 0.
			Assert.Equal((1, 1, 0, 1, 1), (Gsf.GamesPlayed, Gsf.Wins, Gsf.Losses, Gsf.CurrentStreak, Gsf.BestStreak));
			Assert.Equal((3600, 3600, 0), (Gsf.Score, Gsf.BestScore, Gsf.BestScoreSecondMode));
			Assert.Equal(("3,600", "3,600"), (Text("GameoverScore"), Text("GameoverBest")));
			Assert.Contains("GameComplete", play.Printed);
			Assert.Contains("achievement: ACHIEVEMENT_ID_SOLITAIRE_BEGINNER", play.Printed);

			// Playing again deals a fresh seventh column, and the stats screen shows the best
			// score, which the restart below reads back from the same folder.
			play.Do("tap BtnPlayAgain", "wait 2", "tap BtnStatsSolitaire");
			Assert.Equal(7, Gsm.kingSlots[6].allChildCards.Count);
			Assert.True(SR.GSF_SolitaireGui.StatsScreen.activeSelf && !SR.GSF_SolitaireGui.GameoverScreen.activeSelf);
			Assert.Equal("3,600", Text("Bestscore"));
			folder = play.DataFolder;
		}
		using (Deal(folder: folder).Do("tap BtnStatsSolitaire"))
			Assert.Equal("3,600", Text("Bestscore"));
	}

	[Fact]
	public void StatsShowTheDrawModesFiguresAndResetKeepsThemInTheSaveFile()
	{
		string folder;
		// One move followed by closing saves a played, lost game for the one-card mode.
		using (var play = Deal().Do("tap AS", "wait 1"))
			folder = play.DataFolder;

		using (var play = Deal(folder: folder).Do("tap BtnStatsSolitaire"))
		{
			Assert.Equal(new[] { "1", "0", "1", "0 %" }, new[] { "Gamesplayed", "Gameswon", "Gameslost", "WinPercent" }.Select(Text));
			// The three-card mode has its own figures, so it shows 0 games played.
			play.Do("tap BtnResumeStats", "tap BtnQuitGameNotification", "tap BtnPlaySolitaire3", "wait 2", "tap BtnStatsSolitaire");
			Assert.Equal("0", Text("Gamesplayed"));
			// Resetting the one-card stats takes them to 0, and the next start on the same folder
			// still shows 0 played and 0 lost.
			play.Do("tap BtnResumeStats", "tap BtnQuitGameNotification", "tap BtnPlaySolitaire1", "wait 2", "tap BtnStatsSolitaire", "tap BtnResetStatsNotification", "tap BtnResetStatsSolitaire");
			Assert.Equal("0", Text("Gamesplayed"));
		}
		using (Deal(folder: folder).Do("tap BtnStatsSolitaire"))
			Assert.Equal(new[] { "0", "0" }, new[] { "Gamesplayed", "Gameslost" }.Select(Text));
	}

	static void AssertOptions(string back, string front, float dealRowX, bool bonusShown)
	{
		Assert.All(SR.GSF_SolitaireGui.CardsBack, b => Assert.Equal(back, b.CurrentSpriteName));
		Assert.Equal(front, SR.GSF_SolitaireGui.CardsFront[14].CurrentSpriteName);
		Assert.Equal(dealRowX, Gsf.Slots.GetChild(0).localPosition.x);
		Assert.Equal(bonusShown, Gsf.BonusTextMesh.gameObject.activeSelf);
	}

	[Fact]
	public void OptionsChangeTheCardsAndDealAndComeBackAtTheNextStart()
	{
		string folder;
		using (var play = Deal())
		{
			AssertOptions("card_1", "card_1_1_1", 15, true);
			// Picks back 3, front 2 and the left deal layout, which moves the first slot from x 15
			// to 0, and hides the bonus.
			play.Do("tap BtnOptionsSolitaire", "tap Back3", "tap Front2", "tap BtnLeftDealSolitaire", "tap BtnShowBonusSolitaire", "tap BtnResumeOptions");
			AssertOptions("card_3", "card_2_1_1", 0, false);
			folder = play.DataFolder;
		}
		// Starting without dealing already shows the saved choices.
		using (new Play(folder).Start("solitaire").Do("wait 0.1"))
			AssertOptions("card_3", "card_2_1_1", 0, false);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so this tells whether a screen is open.
	/// </summary>
	static bool Shown(string screen) { return GameObject.Find(screen) != null; }

	[Fact]
	public void ScreensOpenAndCloseAndTheBackButtonLeavesForHome()
	{
		// After a win, Escape and a newly seeded deal leave neither the game over screen nor the
		// home menu open.
		using var play = Win(Deal()).Do("key Escape").Seed(13).Do("tap BtnPlaySolitaire1", "wait 2");
		Assert.True(!Shown("GameoverScreen") && !Shown("HomeMenu"));
		Assert.Equal(7, Gsm.kingSlots[6].allChildCards.Count);

		play.Do("tap BtnPauseSolitaire");
		Assert.True(Shown("PauseScreen") && Gsf.BonusReducerMultiplier == 0);
		play.Do("key Escape", "tap BtnNotificationSolitaire");
		Assert.True(!Shown("PauseScreen") && Shown("Notification"));
		play.Do("key Escape", "tap AS", "wait 1", "tap BtnQuitGameNotification");
		Assert.True(!Shown("Notification") && Shown("QuitGameNotification"));
		play.Do("tap BtnQuitGameNotificationClose", "tap BtnQuitGameNotification", "tap BtnHomeMenuQuit");
		Assert.True(!Shown("QuitGameNotification") && Shown("HomeMenu"));

		play.Do("tap BtnScoreBox", "wait 0.5");
		Assert.True(Shown("ScoreBox") && !Shown("MainMenu"));
		play.Do("tap Btn3CardDrawScores");
		Assert.True(Shown("ThreeCardDrawScores") && !Shown("OneCardDrawScores"));
		play.Do("tap BtnScoreBoxClose", "wait 0.5");
		Assert.True(!Shown("ScoreBox") && Shown("MainMenu"));

		// Escape from the home menu loads the home scene after a short delay.
		play.Do("key Escape", "wait 1.2");
		Assert.Equal("home", Engine.ActiveScene);
	}

	[Fact]
	public void SoundAndMusicSwitchesMuteAndStopAndAreKept()
	{
		string folder;
		// Tapping the on buttons turns sound and music off, and tapping music off straight after
		// turns music back on, so music_1 plays.
		using (var play = Deal().Do("tap BtnOptionsSolitaire", "tap BtnSoundEffectsOn", "tap BtnMusicEffectsOn", "tap BtnMusicEffectsOff", "wait 0.5"))
		{
			Assert.True(SR.sounds_script.solitaire_aspot.mute);
			Assert.True(SR.sounds_script.music_1.isPlaying);
			Assert.Contains("sound: music_1", play.Printed);
			// Turning music off again stops music_1, and with sound muted, moving AS prints no
			// card sound.
			play.Do("tap BtnMusicEffectsOn", "wait 1", "tap BtnResumeOptions", "tap AS", "wait 0.5");
			Assert.False(SR.sounds_script.music_1.isPlaying);
			Assert.DoesNotContain("sound: solitaire_aspot", play.Printed);
			folder = play.DataFolder;
		}
		using (var play = Deal(folder: folder))
		{
			// Both settings are loaded at the next start: effects stay muted, the music-off button
			// is shown and music does not start.
			Assert.True(SR.sounds_script.solitaire_deal.mute && SR.GSF_SolitaireGui.MusicEffectsOffBtn.activeSelf);
			Assert.DoesNotContain("sound: music_1", play.Printed);
		}
	}
}
