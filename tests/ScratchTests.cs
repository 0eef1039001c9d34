using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScratchTests
{
	[Fact]
	public void AfterWin()
	{
		var play = new Play(seed: 10).Start("solitaire").Do("wait 0.1", "tap BtnPlaySolitaire1", "wait 2");
		var SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
		var Gsm = SR.GSM_Solitaire;
		foreach (CardNew card in Gsm.allCards.OrderBy(c => c.cardIndex).ToList())
		{
			int suit = "hearts diamonds clubs spades".Split(' ').ToList().IndexOf(card.cardType);
			Slot slot = card.cardIndex < 13 ? Gsm.aceSlots[suit] : suit < 3 ? Gsm.kingSlots[suit] : Gsm.openDeckSlot;
			SR.SlotManager.InsertCardIntoSlot(card, slot, false);
		}
		Gsm.allCards.ForEach(c => c.selfTransform.localEulerAngles = new Vector3(0, 180, 0));
		play.Do("tap KS", "wait 2", "tap BtnPlaySolitaireGameOverScreen", "wait 2");
		string log = "gameover shown " + SR.GSF_SolitaireGui.GameoverScreen.activeSelf + " hud " + GameObject.Find("GamePanel") + "\n";
		log += "col7 " + Gsm.kingSlots[6].allChildCards.Count + "\n";
		play.Do("tap BtnPauseSolitaire");
		log += "pause shown " + SR.GSF_SolitaireGui.PauseScreen.activeSelf + "\n";
		log += play.Printed + "\nERR " + string.Join("\n", Engine.Errors);
		File.WriteAllText("/tmp/after.txt", log);
	}
}
