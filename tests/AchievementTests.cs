/*
 * Drives the achievement module through the game's event system and checks the state of each
 * achievement tier after each event. Each test resets the game with a fixed roll function and
 * starts it. It then builds history by adding frog events and journal scenery visits, and sends
 * OnFrogEventOver, OnTravelBack or OnBackEarnGoldChange. The Send, Visit and AssertStates helpers
 * wrap those steps, and TestGame.Tier(typeID, tier) reads a tier, where tier 0 is the first tier
 * of a type.
 */
using System;
using System.Collections.Generic;
using Qarth;
using SydaTia.Game;
using Xunit;

namespace SydaTia.Game.Tests
{
	public class AchievementTests
	{
		/// <summary>
		/// Ticks per second, used to turn condition values and offsets into tick spans.
		/// </summary>
		private static readonly long SECOND = TimeSpan.TicksPerSecond;

		private static void Send(EventID id, params object[] param)
		{
			EventSystem.S.Send(id, param);
		}

		/// <summary>
		/// Each scenery is added to the journal and followed by its own OnFrogEventOver, so the
		/// processes see the visits one at a time; Visit(6, 1) therefore makes two checks.
		/// </summary>
		private static void Visit(params int[] sceneries)
		{
			foreach (int id in sceneries)
			{
				DataClassHandler<JournayInfo>.data.AddSceneryTime(id);
				Send(EventID.OnFrogEventOver);
			}
		}

		/// <summary>
		/// Checks only tier 0 of each type; later tiers are asserted directly.
		/// </summary>
		private static void AssertStates(AchievementState state, params int[] typeIDs)
		{
			foreach (int typeID in typeIDs)
			{
				Assert.Equal(state, TestGame.Tier(typeID, 0).state);
			}
		}

		[Fact]
		public void Achievement_CompletesShowsItsPanelAddsTheTitleOnceAndFinishes()
		{
			// Every roll returns max - 1, the highest value Next can give, which makes the first
			// trip's gold 149 here instead of the 80 the lowest rolls give in the travel tests.
			TestGame.Reset((min, max) => max - 1);
			TestGame.Start();
			List<object[]> finished = new List<object[]>();
			EventSystem.S.Register(EngineEventID.OnAchievementFinish, (key, param) => finished.Add(param));
			TDAchievement earner = TestGame.Tier(12, 0);

			// No event is sent by the test, so type 12 tier 0 finishes from the gold event raised
			// by the departure itself.
			TestGame.SetOff();

			Assert.Equal(149, TestGame.frog.GetCurrentTimeEvent().GetTravelAction().m_GoldCount);
			Assert.Equal(AchievementState.FINISH, earner.state);
			Assert.Equal(AchievementState.TRACKING, TestGame.Tier(12, 1).state);
			Assert.Same(earner, Assert.Single(finished)[0]);
			Assert.Contains("[AchievementUnlockPanel] Earner", TestGame.log.ToString());
			Assert.IsType<TravelBackEarnGoldProcess>(AchievementModule.S.GetProcessByType(12));
			Assert.False(AchievementModule.S.CheckHasFinishAbleAchievement());

			// The state is put back by hand, and the second gold event finishes it again, yet
			// m_TitleList still holds the title only once.
			earner.state = AchievementState.TRACKING;
			Send(EventID.OnBackEarnGoldChange, 200);
			Assert.Equal(AchievementState.FINISH, earner.state);
			Assert.Equal(new[] { "Earner" }, DataClassHandler<JournayInfo>.data.m_TitleList);
		}

		[Fact]
		public void ContinuousProcesses_CompleteOnAnUnbrokenRunOfTheirState()
		{
			TestGame.Reset();
			TestGame.Start();
			var processes = new[] {
				(type: 1, state: FrogState.Eating), (type: 2, state: FrogState.WatchTV), (type: 3, state: FrogState.Reading),
				(type: 4, state: FrogState.Sleeping), (type: 5, state: FrogState.Writting) };
			long start = DateTime.Now.Ticks - TimeSpan.TicksPerDay;
			foreach (var process in processes)
			{
				long run = TestGame.Tier(process.type, 0).condition1 * SECOND;
				// Clearing the frog history lets each process see only its own events.
				TestGame.frogInfo.data.Clear();
				// A travel event marks where the run begins; the run is two back-to-back events of
				// the same state, split at run / 2.
				TestGame.AddEvent(FrogState.Traveling, start - SECOND, start);
				TestGame.AddEvent(process.state, start + 1, start + run / 2);
				// Ending one tick short of condition1 seconds keeps the process tracking; moving
				// the end to start + run finishes it, so the whole length must be reached.
				FrogEvent last = TestGame.AddEvent(process.state, start + run / 2 + 1, start + run - 1);

				Send(EventID.OnFrogEventOver);
				AssertStates(AchievementState.TRACKING, process.type);
				last.SetEndTime(start + run);
				Send(EventID.OnFrogEventOver);
				AssertStates(AchievementState.FINISH, process.type);
			}
		}

		[Fact]
		public void RecordProcesses_CompleteOnTheJournalsNewRecords()
		{
			TestGame.Reset();
			TestGame.Start();
			JournayInfo journal = DataClassHandler<JournayInfo>.data;

			// Scenery 1 sets all four records at once, which is not yet enough for types 6, 7, 10
			// and 11.
			Visit(1);
			Assert.Equal(new[] { 20, 20, 5, 10 }, new[] { journal.GetColdestTemperature(), journal.GetHottestTemperature(),
				journal.GetLongestDistance(), journal.GetHighestMountain() });
			AssertStates(AchievementState.TRACKING, 6, 7, 10, 11);
			// Scenery 4 finishes 6 and 11, scenery 5 then finishes 7 and 10, and tier 1 of type 10
			// needs the later visit to scenery 6.
			Visit(4);
			AssertStates(AchievementState.FINISH, 6, 11);
			AssertStates(AchievementState.TRACKING, 7, 10);
			Visit(5);
			AssertStates(AchievementState.FINISH, 7, 10);
			Assert.Equal(AchievementState.TRACKING, TestGame.Tier(10, 1).state);
			// Visiting scenery 1 again after 6 changes no record, so the final values are the
			// extremes over all visits.
			Visit(6, 1);
			Assert.Equal(AchievementState.FINISH, TestGame.Tier(10, 1).state);
			Assert.Equal(new[] { -15, 45, 400, 95 }, new[] { journal.GetColdestTemperature(), journal.GetHottestTemperature(),
				journal.GetLongestDistance(), journal.GetHighestMountain() });
		}

		[Fact]
		public void StreakProcesses_CountTheLatestSceneriesInARowAfterATrip()
		{
			TestGame.Reset();
			TestGame.Start();
			long now = DateTime.Now.Ticks;
			// A travel event that ended one second ago, the trip after which streaks are counted.
			FrogEvent trip = TestGame.AddEvent(FrogState.Traveling, now - 10 * SECOND, now - SECOND);

			// Visiting 1 then 3 finishes type 9 but not type 8, and a further visit to 2 still
			// leaves 8 tracking.
			Visit(1, 3);
			AssertStates(AchievementState.FINISH, 9);
			AssertStates(AchievementState.TRACKING, 8);
			Visit(2);
			AssertStates(AchievementState.TRACKING, 8);
			// While the trip reads as eating, visiting 6 leaves 8 tracking. Once it reads as
			// travel again, a bare OnFrogEventOver over the same sceneries finishes 8.
			trip.SetFrogState(FrogState.Eating);
			Visit(6);
			AssertStates(AchievementState.TRACKING, 8);
			trip.SetFrogState(FrogState.Traveling);
			Send(EventID.OnFrogEventOver);
			AssertStates(AchievementState.FINISH, 8);
		}

		[Fact]
		public void ChanceProcesses_RollOnlyOnTheirOwnEvents()
		{
			// Every roll returns max / 2, for example 50 for Next(0, 100).
			TestGame.Reset((min, max) => max / 2);
			TestGame.Start();
			DateTime today = DateTime.Today;
			// A sleep from 12:00 to 13:00 today, with scenery 2 in the journal; neither this event
			// nor the OnTravelBack finishes 13, 14 or 15.
			FrogEvent last = TestGame.AddEvent(FrogState.Sleeping, today.AddHours(12).Ticks, today.AddHours(13).Ticks);
			DataClassHandler<JournayInfo>.data.AddSceneryTime(2);

			Send(EventID.OnFrogEventOver);
			Send(EventID.OnTravelBack, 6);
			AssertStates(AchievementState.TRACKING, 13, 14, 15);
			// Moving the sleep's start to 21:00 is what lets type 15 finish on the next check with
			// the same roll.
			last.SetBeginTime(today.AddHours(21).Ticks);
			Send(EventID.OnFrogEventOver);
			AssertStates(AchievementState.FINISH, 15);

			// Now read as a trip, OnTravelBack with scenery 2 leaves 14 tracking, while scenery 6
			// finishes 13, 14 and tier 1 of 13.
			last.SetFrogState(FrogState.Traveling);
			Send(EventID.OnTravelBack, 2);
			AssertStates(AchievementState.TRACKING, 14);
			Send(EventID.OnTravelBack, 6);
			Send(EventID.OnFrogEventOver);
			AssertStates(AchievementState.FINISH, 13, 14);
			Assert.Equal(AchievementState.FINISH, TestGame.Tier(13, 1).state);
		}

		[Fact]
		public void Tiers_AFailingTierStopsTheLaterOnesAndAFinishedProcessStopsListening()
		{
			// Rolls whose max is 2 give 0 and all others give max / 2. Under these rolls, both
			// tiers of type 13 stay tracking after the trip event.
			TestGame.Reset((min, max) => max == 2 ? 0 : max / 2);
			TestGame.Start();
			TestGame.AddEvent(FrogState.Traveling, DateTime.Now.Ticks - SECOND, DateTime.Now.Ticks);
			DataClassHandler<JournayInfo>.data.AddSceneryTime(2);

			Send(EventID.OnFrogEventOver);
			AssertStates(AchievementState.TRACKING, 13);
			Assert.Equal(AchievementState.TRACKING, TestGame.Tier(13, 1).state);

			// 600 finishes tier 1 of type 12. Tier 0 is then reset by hand, and 700 leaves it
			// tracking, so the finished process no longer reacts to gold events.
			Send(EventID.OnBackEarnGoldChange, 600);
			Assert.Equal(AchievementState.FINISH, TestGame.Tier(12, 1).state);
			TestGame.Tier(12, 0).state = AchievementState.TRACKING;
			Send(EventID.OnBackEarnGoldChange, 700);
			AssertStates(AchievementState.TRACKING, 12);
		}
	}
}
