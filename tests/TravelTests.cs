/*
 * Checks a frog's first trip from departure to return, and the mail the trip leaves behind. Each
 * test resets to the default minimum rolls and starts the game, and most use TestGame.SetOff to
 * pack the table bag and depart. ForceSimulation then carries the trip through to its return. The
 * assertions read the trip event, the item bags, the cache and ware houses, MailProcess's tip and
 * mail lists, the journal and the captured log.
 */
using System;
using System.Collections.Generic;
using Qarth;
using SydaTia.Game;
using Xunit;

namespace SydaTia.Game.Tests
{
	public class TravelTests
	{
		[Fact]
		public void Departure_PacksTheTableBagAndSetsOffToAScenery()
		{
			TestGame.Reset();
			TestGame.Start();
			// Recording before SetOff catches the single gold event sent at departure, carrying
			// the trip's gold of 80.
			List<object[]> gold = TestGame.Record(EventID.OnBackEarnGoldChange);
			FrogEvent trip = TestGame.SetOff();

			Assert.Equal(FrogState.Traveling, trip.GetFrogState());
			FrogTravelAction action = trip.GetTravelAction();
			Assert.Equal(2, action.GetSceneryID());
			Assert.Equal(80, action.m_GoldCount);
			Assert.Equal(102, action.m_SpecialtyID);
			Assert.Equal(new object[] { 80 }, Assert.Single(gold));
			// The trip ends 600 seconds after departure, and the one-second band allows for the
			// time elapsed since then.
			Assert.InRange(trip.GetEndTime() - DateTime.Now.Ticks, 599 * TimeSpan.TicksPerSecond, 600 * TimeSpan.TicksPerSecond);
			FrogMomentAction[] letters = trip.GetMomentActions();
			Assert.Equal(2, letters.Length);
			// The two letters split the trip into thirds with integer tick division, at begin +
			// step and begin + 2 * step.
			long step = (trip.GetEndTime() - trip.GetBeginTime()) / 3;
			Assert.Equal(trip.GetBeginTime() + step, letters[0].GetActionTime());
			Assert.Equal(trip.GetBeginTime() + 2 * step, letters[1].GetActionTime());
			Assert.Equal(1, TestGame.frogInfo.GetTravelTimes());
			Assert.Equal(trip.GetEndTime().ToString(), TestGame.frogInfo.m_LastTravelTime);

			ItemBag bag = TestGame.items.GetTableBag();
			// One item leaves each cell: 102, 201 and 303 each drop by one and go to the cache
			// house, while 101 and 301 stay.
			Assert.Equal(new[] { 1, 2 }, bag.foodCell.items.ConvertAll(item => item.count));
			Assert.Equal(1, bag.luckyCell.items[0].count);
			Assert.Equal(new[] { 1, 3 }, bag.propCell.items.ConvertAll(item => item.count));
			Assert.Equal(new[] { 102, 201, 303 }, TestGame.items.m_CacheHouse.ConvertAll(item => item.itemID));
			// The newest tip, of type 4, names the frog.
			MailInfo tip = MailProcess.S.tipsList[MailProcess.S.tipsList.Count - 1];
			Assert.Equal(4, tip.m_Type);
			Assert.Contains("Froggy", tip.GetAction());
		}

		[Fact]
		public void Departure_PacksTheWholeLeatherBagAndClearsItsLock()
		{
			TestGame.Reset();
			TestGame.Start();
			TestGame.frog.Born("Froggy");
			ItemBag leather = TestGame.items.GetLeatherBag();
			TestGame.Fill(leather.foodCell, 102, 2);
			TestGame.Fill(leather.propCell, 303, 3);
			TestGame.Fill(TestGame.items.GetTableBag().foodCell, 101, 1);
			// The lock is set before departure so the test can show that packing clears it.
			leather.SetIsLock(true);

			// With the leather bag filled, all of it is packed (counts 2 and 3 go to the cache
			// house) and the table bag's food is left untouched.
			TestGame.frog.CheckFirstTraveling();

			Assert.Equal(2, TestGame.frog.GetCurrentTimeEvent().GetTravelAction().GetSceneryID());
			Assert.True(leather.GetIsEmpty());
			Assert.False(leather.GetIsLock());
			Assert.Equal(1, TestGame.items.GetTableBag().foodCell.items[0].count);
			Assert.Equal(new[] { 2, 3 }, TestGame.items.m_CacheHouse.ConvertAll(item => item.count));
		}

		[Fact]
		public void Return_PostsTheParcelRecordsTheJournalAndTheLetters()
		{
			TestGame.Reset();
			TestGame.Start();
			List<object[]> back = TestGame.Record(EventID.OnTravelBack);
			List<object[]> coldest = TestGame.Record(EventID.OnColdestTemChange);
			TestGame.SetOff();

			TestGame.frog.ForceSimulation();

			MailInfo tip = MailProcess.S.tipsList.Find(mail => mail.m_Type == 1);
			// The tip and the parcel carry the same action string: scenery, gold and specialty
			// joined by '|'.
			Assert.Equal("2|80|102", tip.GetAction());
			MailInfo parcel = MailProcess.S.mailList.Find(mail => mail.m_Type == 3);
			Assert.Equal(1, parcel.GetSenderID());
			Assert.Equal("2|80|102", parcel.GetAction());
			Assert.Equal(new[] { "3", "2" }, MailProcess.S.mailList.FindAll(mail => mail.m_Type == 2).ConvertAll(mail => mail.GetAction()));
			Assert.Equal(new object[] { 2 }, Assert.Single(back));
			Assert.Single(coldest);
			JournayInfo journal = DataClassHandler<JournayInfo>.data;
			Assert.Equal(2, Assert.Single(journal.GetLastScenery()).GetSceneryID());
			// The records after one visit to scenery 2.
			Assert.Equal(new[] { 25, 25, 12, 20 }, new[] { journal.GetColdestTemperature(), journal.GetHottestTemperature(),
				journal.GetLongestDistance(), journal.GetHighestMountain() });
			Assert.NotEqual(FrogState.Traveling, TestGame.frog.GetCurrentTimeEvent().GetFrogState());
			// On return, the cache house is emptied and its items are found in the ware house.
			Assert.Empty(TestGame.items.m_CacheHouse);
			Assert.Equal(new[] { 102, 201, 303 }, TestGame.items.m_WareHouse.ConvertAll(item => item.itemID));
		}

		[Fact]
		public void Parcel_OkAddsTheGoldAndTheSpecialtyAndCancelAddsNothing()
		{
			TestGame.Reset();
			TestGame.Start();
			TestGame.SetOff();
			TestGame.frog.ForceSimulation();
			MailInfo parcel = MailProcess.S.mailList.Find(mail => mail.m_Type == 3);
			List<bool> answers = new List<bool>();

			// ProcessMailAction opens a message box and the callback gets true for both Cancel and
			// Ok, but only Ok adds the parcel's 80 gold to the 500 and a second specialty 102.
			FrogTravelAction.ProcessMailAction(answers.Add, parcel);
			MsgBox.S.ClickCancel();
			Assert.Equal(500, TestGame.items.m_GoldCount);
			Assert.Equal(1, TestGame.items.m_WareHouse[0].count);

			FrogTravelAction.ProcessMailAction(answers.Add, parcel);
			MsgBox.S.ClickOk();
			Assert.Equal(580, TestGame.items.m_GoldCount);
			Assert.Equal(2, TestGame.items.m_WareHouse[0].count);
			Assert.Equal(new[] { true, true }, answers);
			Assert.Contains("[ReceiveItemPanel] from 1: 1 x80, 102 x1", TestGame.log.ToString());
		}

		[Fact]
		public void BackHomeTip_ShowsTheFrogAndTheScenery()
		{
			TestGame.Reset();
			TestGame.Start();
			TestGame.SetOff();
			TestGame.frog.ForceSimulation();
			List<bool> closed = new List<bool>();

			// The type-1 tip is the back-home tip; processing it logs the frog and scenery names
			// and calls the close callback once.
			FrogTravelAction.ProcessTipsAction(closed.Add, MailProcess.S.tipsList.Find(mail => mail.m_Type == 1));

			Assert.Contains("Froggy is back home from Old Village.", TestGame.log.ToString());
			Assert.Single(closed);
		}
	}
}
