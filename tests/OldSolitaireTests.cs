/*
 * Plays the old solitaire engine from the seed-1 deal above and checks the slots, the decks, the
 * score and the stats. A holder's first child is not a card, so Cards starts at child 1 and the
 * counts subtract one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The old card engine, seed 1, columns top to bottom, + face up:
// KH+ | 6H- JS+ | KD- 5H- KS+ | 2S- 8C- JC- KC+ | 9C- 2H- 10C- AS- 9H+ | 10D- 2D- 3D- 10S- 9D- 10H+ | 6D- 5D- 6C- 4H- 5S- 4S- 4D+
// open deck 8H, hidden deck top 7S.
public class OldSolitaireTests
{
	static GSF_Solitaire Gsf { get { return GameObject.Find("Scripts_Reference").GetComponent<SR>().GSF_Solitaire; } }

	static Transform Slot(int row, int column) { return Gsf.Slots.GetChild(row).GetChild(column).GetChild(1); }

	static string Cards(Transform holder)
	{
		return string.Join(" ", Enumerable.Range(1, holder.childCount - 1).Select(i => holder.GetChild(i).name));
	}

	/// <summary>
	/// The seed is set before the deal button is tapped, so the deal is the one described above.
	/// </summary>
	static Play Deal() { return new Play().Start("solitaire", old: true).Seed(1).Do("wait 0.1", "tap BtnPlaySolitaire1", "wait 2"); }

	[Fact]
	public void OldEngineDealsDrawsMovesUndoesAndShuffles()
	{
		using var play = Deal();
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, Enumerable.Range(0, 7).Select(i => Slot(1, i).childCount - 1));
		Assert.Equal(("8H", 23), (Cards(Gsf.OnScreenDeck), Gsf.HiddenDeck.childCount - 1));

		// 10H onto JS is accepted and turns 9D face up, while 4D onto KH is refused.
		play.Do("drag 10H JS", "wait 1", "drag 4D KH", "wait 1");
		Assert.Equal(("6H JS 10H", "10D 2D 3D 10S 9D", "KH"), (Cards(Slot(1, 1)), Cards(Slot(1, 5)), Cards(Slot(1, 0))));
		Assert.False(Slot(1, 5).GetChild(5).GetComponent<Card>().Hidden);
		Assert.Equal(50, Gsf.Score);

		play.Do("tap ClosedDeck", "wait 0.5");
		Assert.Equal("8H 7S", Cards(Gsf.OnScreenDeck));
		play.Do("tap BtnUndoSolitaire", "wait 0.5");
		// Undo puts 7S back on top of the hidden deck, at child 23.
		Assert.Equal(("8H", "7S", 0), (Cards(Gsf.OnScreenDeck), Gsf.HiddenDeck.GetChild(23).name, Gsf.Score));

		for (int i = 0; i < 23; i++) play.Do("tap ClosedDeck", "wait 0.4");
		Assert.Equal(1, Gsf.HiddenDeck.childCount);
		// After 23 draws the hidden deck holds no card, and shuffling moves all 24 back and
		// empties the open deck.
		play.Do("tap BtnShuffleDeck", "wait 1.5");
		Assert.Equal((24, 1), (Gsf.HiddenDeck.childCount - 1, Gsf.OnScreenDeck.childCount));

		Card queen = Gsf.CardsScripts.First(c => c.name == "QD");
		GameObject.Find("Scripts_Reference").GetComponent<SR>().CardSpawner.PlaceCard(queen, 1, 0, false);
		queen.Hidden = false;
		// JS carries 10H with it onto QD, and 6H, now alone in column 1, turns face up.
		play.Do("drag JS QD", "wait 1");
		Assert.Equal(("KH QD JS 10H", "6H"), (Cards(Slot(1, 0)), Cards(Slot(1, 1))));
		Assert.False(Slot(1, 1).GetChild(1).GetComponent<Card>().Hidden);
	}

	[Fact]
	public void LastCardOnAFoundationPlacesTheRestAndCountsTheWin()
	{
		using var play = Deal();
		CardSpawner spawner = GameObject.Find("Scripts_Reference").GetComponent<SR>().CardSpawner;
		// Colours 0 to 2 fill foundations 2 to 4 in rank order. Colour 3 goes onto column 0 from
		// the highest rank down, except rank 1, which goes to row 0, column 1.
		foreach (Card card in Gsf.CardsScripts.OrderBy(c => c.CardColorIndex == 3 ? 20 - c.CardTypeIndex : c.CardTypeIndex))
		{
			card.Hidden = false;
			if (card.CardColorIndex < 3) spawner.PlaceCard(card, 0, 2 + card.CardColorIndex, false);
			else spawner.PlaceCard(card, card.CardTypeIndex == 1 ? 0 : 1, card.CardTypeIndex == 1 ? 1 : 0, false);
		}
		Gsf.NoOfHiddenCards = 0;

		// Dropping AS on the fourth foundation fills all four foundations with 13 cards each and
		// counts the win.
		play.Do("drag AS Foundation4", "wait 6");

		Assert.All(Enumerable.Range(2, 4), i => Assert.Equal(14, Slot(0, i).childCount));
		Assert.True(GameObject.Find("Scripts_Reference").GetComponent<SR>().GSF_SolitaireGui.GameoverScreen.activeSelf);
		Assert.Equal((1, 1, 0), (Gsf.GamesPlayed, Gsf.Wins, Gsf.Losses));
		Assert.Equal((1350, "1,350"), (Gsf.BestScore, GameObject.Find("GameoverBest").GetComponent<tk2dTextMesh>().text));
		Assert.Contains("achievement: ACHIEVEMENT_ID_SOLITAIRE_BEGINNER", play.Printed);
	}
}
