/*
 * Drives the checkers scene with player commands and checks the board, the ghost hints, the turn,
 * the stats and what was printed. Tap turns a row and column into a screen tap. At reads the stone
 * on a square and gives null when it is empty. Position clears the table and sets up a chosen
 * position, so each rule can be tested on its own.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static checkersGameplay.stoneType;

public class CheckersTests
{
	/// <summary>Taps the board square at row, column (column 0 at x 160, row 0 at y 380, 40 pixels a square).</summary>
	static string Tap(int row, int column) { return "tap " + (160 + 40 * column) + " " + (380 - 40 * row); }

	static checkersGameplay Game { get { return GameObject.Find("Scripts_Reference").GetComponent<checkersGameplay>(); } }

	static Stone At(int row, int column) { return Game.board.Rows[row].boxes[column].stone; }

	/// <summary>Takes the stones off (only the black ones when keepWhite) and spawns the listed ones,
	/// each "b" or "w" with its row and column, as spawnPlayers does.</summary>
	static void Position(string stones, bool keepWhite = false)
	{
		// Each token has three characters: colour, row digit and column digit, so "w61" puts a
		// white stone at row 6, column 1. The stone is spawned at the origin under stonesParent
		// and then given its colour and square.
		checkersGameplay game = Game;
		foreach (Stone stone in game.stonesParent.GetComponentsInChildren<Stone>())
			if (!keepWhite || stone.type == black) stone.kill();
		foreach (string s in stones.Split(' '))
		{
			Stone stone = game.SRS.pool.spawn("stone", Vector3.zero, game.stonesParent).selfTransform.GetComponent<Stone>();
			stone.setStone(s[0] == 'b' ? black : white);
			stone.updatePosition(s[1] - '0', s[2] - '0');
		}
	}

	static string[] Seen(string prefix) { return Commands.Show().Where(l => l.StartsWith(prefix)).OrderBy(l => l).ToArray(); }

	[Fact]
	public void C1_TappedStoneShowsItsMovesAndTheComputerAnswersTheMove()
	{
		using var play = new Play().Start("checkers").Do("wait 1.1", Tap(5, 1));
		// The white stone at 5,1 offers the two row-4 squares at columns 0 and 2, which are x 160
		// and 240 and y 380 - 40·4 = 220.
		Assert.Equal(new[] { "WhiteGhost: sprite ghost_white at 160,220", "WhiteGhost: sprite ghost_white at 240,220" }, Seen("WhiteGhost"));

		play.Do(Tap(4, 2), "wait 2");
		Assert.Equal(white, At(4, 2).type);
		Assert.Null(At(5, 1));
		// Exactly one stone now stands in row 3: the computer's answer, after which it is white's
		// turn again.
		Assert.Single(Enumerable.Range(0, 8), c => At(3, c) != null);
		Assert.Equal(white, Game.whosTurn);
		Assert.Empty(Seen("WhiteGhost"));
	}

	static string[] StatsTexts(Play play)
	{
		return new[] { "GamesPlayed", "GamesWon", "GamesLost", "WinPercent", "CurrentStreak", "BestStreak" }.Select(n => play.Find<tk2dTextMesh>(n).text).ToArray();
	}

	[Fact]
	public void C2_StatsShowTheGamesKeptAcrossRunsAndReset()
	{
		string folder;
		using (var play = new Play().Start("checkers").Do("wait 1.1", Tap(5, 1), Tap(4, 2), "wait 2", "tap Replay", "tap Quit", "tap Stats"))
		{
			// Replaying the unfinished game counted it as one game played and lost.
			Assert.Equal(new[] { "1", "0", "1", "0 %", "0", "0" }, StatsTexts(play));
			folder = play.DataFolder;
		}
		using (var play = new Play(folder).Start("checkers").Do("wait 1.1", "tap Quit", "tap Stats"))
		{
			Assert.Equal(new[] { "1", "0", "1", "0 %", "0", "0" }, StatsTexts(play));
			play.Do("tap ResetStats");
			Assert.Equal(new[] { "0", "0", "0", "0 %", "0", "0" }, StatsTexts(play));
			play.Do("tap StatsBack");
			Assert.Single(Seen("NewGame:"));
		}
	}

	[Fact]
	public void C3_ReplayQuitComputerFirstAndBackToHome()
	{
		using (var play = new Play().Start("checkers").Do("wait 1.1", Tap(5, 1), Tap(4, 2), "wait 2", "tap Replay", "wait 0.5"))
		{
			Assert.Equal(24, Game.stonesParent.childCount);
			Assert.Equal(white, At(5, 1).type);
			Assert.Null(At(4, 2));

			play.Do("tap Quit");
			Assert.Equal(0, Game.stonesParent.childCount);
			play.Do("tap BlackFirst", "tap NewGame", "wait 1.5");
			Assert.Single(Enumerable.Range(0, 8), c => At(3, c) != null);
			Assert.Equal(white, Game.whosTurn);

			play.Do("tap Quit", "tap Home", "wait 1.1");
			Assert.Equal("home", Engine.ActiveScene);
		}
		using (new Play().Start("checkers").Do("wait 1.1", "key Escape", "wait 1.1"))
			Assert.Equal("home", Engine.ActiveScene);
	}

	[Fact]
	public void CaptureTakesTheStoneAndAFurtherCaptureOffersEndTurn()
	{
		using (var play = new Play().Start("checkers").Do("wait 1.1"))
		{
			// White at 6,1 jumps black at 5,2 and lands on 4,3, from where a second jump over 3,4
			// to 2,5 is open. That ghost sits at x 160 + 40·5 = 360, y 380 - 40·2 = 300.
			Position("w61 b52 b34 b07");
			play.Do(Tap(6, 1), Tap(4, 3));
			Assert.Null(At(5, 2));
			Assert.True(Game.endTurnBtn.activeSelf);
			Assert.Equal(new[] { "WhiteGhost: sprite ghost_white at 360,300" }, Seen("WhiteGhost"));

			// Taking the second jump ends the turn. The computer then moves its last stone from
			// 0,7 to 1,6, and the taken stones don't stay under quarantinedParent.
			play.Do(Tap(2, 5), "wait 2");
			Assert.Null(At(3, 4));
			Assert.False(Game.endTurnBtn.activeSelf);
			Assert.Equal(black, At(1, 6).type);
			Assert.Equal(white, Game.whosTurn);
			Assert.Equal(2, Game.stonesParent.childCount);
			Assert.Equal(0, Game.quarantinedParent.childCount);
		}
		using (var play = new Play().Start("checkers").Do("wait 1.1"))
		{
			Position("w61 b52 b34 b07");
			// Ending the turn after one jump leaves white on 4,3, where black at 3,4 jumps it to
			// 5,2. White has no stone left, so black wins and a loss is recorded.
			play.Do(Tap(6, 1), Tap(4, 3), "tap EndTurn", "wait 2");
			Assert.Null(At(4, 3));
			Assert.Equal(black, At(5, 2).type);
			Assert.Contains("Game Over! Winner: Black", play.Printed);
			Assert.Equal("You Lost", play.Find<tk2dTextMesh>("GameOverMessage").text);
			Assert.Equal(1, Game.SRS.statsManager.gamesLost);
		}
	}

	[Fact]
	public void FarRowCrownsAndTheKingAlsoMovesBack()
	{
		using var play = new Play().Start("checkers").Do("wait 1.1");
		Position("w11 b36");
		// Reaching row 0 crowns the stone, and the crown sprite shows at row 0, column 2 (x 240, y
		// 380).
		play.Do(Tap(1, 1), Tap(0, 2), "wait 2");
		Assert.Contains("sound: checkersKing", play.Printed);
		Assert.Equal(new[] { "StoneCrown: sprite crown at 240,380" }, Seen("StoneCrown"));

		// Tapped again, the king offers row 1 at columns 1 and 3, which is a backward move for
		// white.
		play.Do(Tap(0, 2));
		Assert.Equal(new[] { "WhiteGhost: sprite ghost_white at 200,340", "WhiteGhost: sprite ghost_white at 280,340" }, Seen("WhiteGhost"));
	}

	[Fact]
	public void BlackBlockedOrTakenLosesAndEachWinCountsOnce()
	{
		using var play = new Play().Start("checkers").Do("wait 1.1");
		// Black at 6,1 could only step to 7,0 or 7,2, both held by white, and has no row beyond
		// them to jump into. So after white's move it is blocked and loses.
		Position("w70 w72 w54 b61");
		play.Do(Tap(5, 4), Tap(4, 5), "wait 0.5");
		Assert.Contains("Game Over! Winner: White", play.Printed);
		Assert.Equal("You Won", play.Find<tk2dTextMesh>("GameOverMessage").text);

		play.Do("tap PlayAgain", "wait 0.5");
		Position("b42", keepWhite: true);
		// After Play Again, the new white stones stay and one black is placed at 4,2. White at 5,1
		// then jumps it, taking black's last stone.
		play.Do(Tap(5, 1), Tap(3, 3), "wait 0.5");
		checkersStatsManager stats = Game.SRS.statsManager;
		Assert.Equal((2, 2, 0, 2, 2), (stats.gamesPLayed, stats.gamesWon, stats.gamesLost, stats.currentStreak, stats.bestStreak));
		Assert.Single(Regex.Matches(play.Printed, "achievement: ACHIEVEMENT_ID_ROOKIE 100"));
		Assert.Contains("achievement: ACHIEVEMENT_ID_PRO 100", play.Printed);
		Assert.DoesNotContain("ACHIEVEMENT_ID_MID_LEVEL", play.Printed);
	}
}
