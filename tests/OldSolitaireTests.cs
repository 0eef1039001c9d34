using System.Linq;
using UnityEngine;
using Xunit;

// The old card engine, seed 10, columns top to bottom, + face up:
// 8C+ | QD- 4C+ | 4H- AC- JS+ | 5D- 3C- KD- 10D+ | 5C- 10H- 6S- 7D- JH+ | QC- 5S- KC- 2D- 2H- 8S+ | 5H- 9S- 4D- 8H- JC- 10C- 7S+
// open deck 7C, hidden deck top QS.
public class OldSolitaireTests
{
	static GSF_Solitaire Gsf { get { return GameObject.Find("Scripts_Reference").GetComponent<SR>().GSF_Solitaire; } }

	static Transform Slot(int row, int column) { return Gsf.Slots.GetChild(row).GetChild(column).GetChild(1); }

	static string Cards(Transform holder)
	{
		return string.Join(" ", Enumerable.Range(1, holder.childCount - 1).Select(i => holder.GetChild(i).name));
	}

	static Play Deal() { return new Play(seed: 10).Start("solitaire", old: true).Do("wait 0.1", "tap BtnPlaySolitaire1", "wait 2"); }

	[Fact]
	public void OldEngineDealsDrawsMovesUndoesAndShuffles()
	{
		using var play = Deal();
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, Enumerable.Range(0, 7).Select(i => Slot(1, i).childCount - 1));
		Assert.Equal(("7C", 23), (Cards(Gsf.OnScreenDeck), Gsf.HiddenDeck.childCount - 1));

		play.Do("drag 10D JS", "wait 1", "drag 8C 7S", "wait 1");
		Assert.Equal(("4H AC JS 10D", "5D 3C KD", "8C"), (Cards(Slot(1, 2)), Cards(Slot(1, 3)), Cards(Slot(1, 0))));
		Assert.False(Gsf.Slots.GetChild(1).GetChild(3).GetChild(1).GetChild(3).GetComponent<Card>().Hidden);
		Assert.Equal(50, Gsf.Score);

		play.Do("tap ClosedDeck", "wait 0.5");
		Assert.Equal("7C QS", Cards(Gsf.OnScreenDeck));
		play.Do("tap BtnUndoSolitaire", "wait 0.5");
		Assert.Equal(("7C", "QS", 0), (Cards(Gsf.OnScreenDeck), Gsf.HiddenDeck.GetChild(23).name, Gsf.Score));

		for (int i = 0; i < 23; i++) play.Do("tap ClosedDeck", "wait 0.4");
		Assert.Equal(1, Gsf.HiddenDeck.childCount);
		play.Do("tap BtnShuffleDeck", "wait 1.5");
		Assert.Equal((24, 1), (Gsf.HiddenDeck.childCount - 1, Gsf.OnScreenDeck.childCount));
	}

	[Fact]
	public void LastCardOnAFoundationPlacesTheRestAndCountsTheWin()
	{
		using var play = Deal();
		CardSpawner spawner = GameObject.Find("Scripts_Reference").GetComponent<SR>().CardSpawner;
		foreach (Card card in Gsf.CardsScripts.OrderBy(c => c.CardColorIndex == 3 ? 20 - c.CardTypeIndex : c.CardTypeIndex))
		{
			card.Hidden = false;
			if (card.CardColorIndex < 3) spawner.PlaceCard(card, 0, 2 + card.CardColorIndex, false);
			else spawner.PlaceCard(card, card.CardTypeIndex == 1 ? 0 : 1, card.CardTypeIndex == 1 ? 1 : 0, false);
		}
		Gsf.NoOfHiddenCards = 0;

		play.Do("drag AS Foundation4", "wait 6");

		Assert.All(Enumerable.Range(2, 4), i => Assert.Equal(14, Slot(0, i).childCount));
		Assert.True(GameObject.Find("Scripts_Reference").GetComponent<SR>().GSF_SolitaireGui.GameoverScreen.activeSelf);
		Assert.Equal((1, 1, 0), (Gsf.GamesPlayed, Gsf.Wins, Gsf.Losses));
		Assert.Contains("achievement: ACHIEVEMENT_ID_SOLITAIRE_BEGINNER", play.Printed);
	}
}
