// The example host: does the engine's part (starts the game, sends it to the background at the
// end) and the player's taps that this code has no screen for.
using System;
using System.Linq;
using Qarth;
using SydaTia.Game;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// AddComponent runs GameLauncher's Awake at once, which loads the tables, builds the
		// managers and sets GameplayMgr.S.frog, so the next line finds the frog.
		new GameObject("Game").AddComponent<GameLauncher>();
		Frog frog = GameplayMgr.S.frog;
		frog.Born(args.Length > 0 ? args[0] : "Froggy");

		// The bag returned is the ItemDB's own object, not a copy, so these adds change the bag
		// the game reads.
		ItemBag tableBag = DataClassHandler<ItemDB>.data.GetTableBag();
		tableBag.foodCell.items.Add(new ItemPair { itemID = 101, count = 2 });
		tableBag.luckyCell.items.Add(new ItemPair { itemID = 202, count = 1 });
		tableBag.propCell.items.Add(new ItemPair { itemID = 303, count = 2 });

		frog.CheckFirstTraveling();
		PrintEvent(frog);
		frog.ForceSimulation();
		PrintEvent(frog);

		// The newest travel parcel, or null when none was posted.
		MailInfo parcel = MailProcess.S.mailList.FindLast(mail => mail.m_Type == 3);
		if (parcel != null)
		{
			FrogTravelAction.ProcessMailAction(done => Log.i("parcel opened"), parcel);
			// Plays the player's OK tap on the message box now shown.
			MsgBox.S.ClickOk();
		}
		// The newest back-home tip, or null.
		MailInfo backHome = MailProcess.S.tipsList.FindLast(tip => tip.m_Type == 1);
		if (backHome != null)
		{
			FrogTravelAction.ProcessTipsAction(done => { }, backHome);
		}

		FrogAIInfo ai = DataClassHandler<FrogAIInfo>.data;
		FrogState state = frog.GetCurrentTimeEvent().GetFrogState();
		ai.AddClickCount(state);
		Log.i("taps on " + state + ": " + ai.GetFrogStateAIInfo(state).GetClickCount());

		ItemDB items = DataClassHandler<ItemDB>.data;
		Log.i("gold: " + items.m_GoldCount);
		Log.i("warehouse: " + string.Join(", ", items.m_WareHouse.Select(item => item.itemID + " x" + item.count)));

		// False means focus was lost: every data class that called EnableAutoSave writes its JSON
		// to the save folder if it changed; true would write nothing.
		EventSystem.S.Send(EngineEventID.OnApplicationFocusChange, false);
	}

	private static void PrintEvent(Frog frog)
	{
		FrogEvent current = frog.GetCurrentTimeEvent();
		// GetEndTime is read as DateTime ticks.
		string text = "event: " + current.GetFrogState() + " until " + new DateTime(current.GetEndTime());
		if (current.GetTravelAction() != null)
		{
			text += " at " + TDSceneryTable.GetData(current.GetTravelAction().GetSceneryID()).GetName();
		}
		Log.i(text);
	}
}
