/*
 * Tests drive the frog's life through the TestGame harness: birth, the timeline of events rebuilt
 * on start after time away, travel odds and the first forced trip, picking the current event, and
 * tap counting per state. Each test first calls Reset, optionally with a picker that gets a min
 * and max and returns a value, then calls Start and works on the live singletons. Saved state only
 * survives when SendToBackground runs before Close, Start or Restart, so the timeline tests age
 * the events first and then do that.
 */
using System;
using System.Collections.Generic;
using Qarth;
using SydaTia.Game;
using Xunit;

namespace SydaTia.Game.Tests
{
	public class FrogTests
	{
		/// <summary>
		/// Ticks in one hour, used to push event times into the past or future.
		/// </summary>
		private static readonly long HOUR = TimeSpan.TicksPerHour;

		[Fact]
		public void Born_StartsTheFrogOnlyOnce()
		{
			// The picker always returns the top of a range minus one, so every choice made during
			// birth is fixed.
			TestGame.Reset((min, max) => max - 1);
			TestGame.Start();
			List<object[]> born = TestGame.Record(EventID.OnFrogBorn);

			TestGame.frog.Born("Froggy");
			// A second Born must change nothing: the name stays Froggy, the gold stays at 500, and
			// only one event and one OnFrogBorn are recorded.
			TestGame.frog.Born("Other");

			FrogInfo info = TestGame.frogInfo;
			Assert.Equal("Froggy", info.GetFrogName());
			Assert.True(info.GetIsBorn());
			Assert.Equal(1, info.GetGender());
			Assert.NotNull(DataClassHandler<ActiveInfo>.data.m_FirstBornCropsTime);
			Assert.Equal(500, TestGame.items.m_GoldCount);
			FrogEvent first = Assert.Single(info.data);
			Assert.Equal(FrogState.WatchTV, first.GetFrogState());
			// The event's end is its begin plus 1199 seconds, so it lasts that long.
			Assert.Equal(first.GetBeginTime() + 1199 * TimeSpan.TicksPerSecond, first.GetEndTime());
			Assert.Equal(6, info.GetMessageID());
			Assert.Single(born);
		}

		[Fact]
		public void TimeLine_CatchesUpFromTheSavedGameWithEventsOfTheStateTable()
		{
			TestGame.Reset((min, max) => max - 1);
			TestGame.Start();
			TestGame.frog.Born("Froggy");
			TestGame.Fill(TestGame.items.GetTableBag().foodCell, 101, 1);
			FrogEvent first = TestGame.frogInfo.data[0];
			// Three hours ago with a 300 second event: event k ends at 300 + k·1199 s, event 8 at
			// 9892 s and event 9 at 11091 s, past the 10800 s of now, so catching up adds nine
			// events and event 9 is the open one.
			first.SetBeginTime(DateTime.Now.Ticks - 3 * HOUR);
			first.SetEndTime(first.GetBeginTime() + 300 * TimeSpan.TicksPerSecond);
			TestGame.SendToBackground();

			TestGame.Close();
			// Recording starts after Close so only the events finished while catching up on Start
			// are counted.
			List<object[]> over = TestGame.Record(EventID.OnFrogEventOver);
			TestGame.Start();

			List<FrogEvent> events = TestGame.frogInfo.data;
			Assert.Equal(10, events.Count);
			Assert.Equal(9, over.Count);
			for (int i = 1; i < events.Count; i++)
			{
				// Each event begins one tick after the previous one ends.
				Assert.Equal(events[i - 1].GetEndTime() + 1, events[i].GetBeginTime());
				Assert.Equal(events[i].GetBeginTime() + 1199 * TimeSpan.TicksPerSecond, events[i].GetEndTime());
				// Every event but the last is finished, and each finish sends one OnFrogEventOver,
				// which is why there are nine.
				Assert.Equal(i < events.Count - 1, events[i].GetIsFinish());
			}
			Assert.Same(events[9], TestGame.frog.GetCurrentTimeEvent());
			Assert.InRange(DateTime.Now.Ticks, events[9].GetBeginTime(), events[9].GetEndTime());
		}

		[Fact]
		public void TimeLine_WithBothBagsEmptyTheEventEndsFromNow()
		{
			TestGame.Reset((min, max) => max - 1);
			TestGame.Start();
			TestGame.frog.Born("Froggy");
			TestGame.frogInfo.data[0].SetBeginTime(DateTime.Now.Ticks - 3 * HOUR);
			TestGame.frogInfo.data[0].SetEndTime(DateTime.Now.Ticks - 2 * HOUR);
			// Nothing was put in the bags, so on restart only one new event follows.
			TestGame.SendToBackground();

			TestGame.Restart();

			Assert.Equal(2, TestGame.frogInfo.data.Count);
			FrogEvent open = TestGame.frog.GetCurrentTimeEvent();
			Assert.Equal(FrogState.WatchTV, open.GetFrogState());
			// The new event's end is measured from the restart, about 300 seconds ahead, and not
			// from the old event's end two hours back.
			Assert.InRange(open.GetEndTime() - DateTime.Now.Ticks, 299 * TimeSpan.TicksPerSecond, 300 * TimeSpan.TicksPerSecond);
		}

		[Fact]
		public void TimeLine_ATripBegunWhileAwayStaysFromItsBegin()
		{
			TestGame.Reset();
			TestGame.Start();
			TestGame.frog.Born("Froggy");
			// Food in the table bag lets the frog travel when the default picker is used.
			TestGame.Fill(TestGame.items.GetTableBag().foodCell, 101, 1);
			TestGame.frogInfo.data[0].SetBeginTime(DateTime.Now.Ticks - 3 * HOUR);
			TestGame.frogInfo.data[0].SetEndTime(DateTime.Now.Ticks - 2 * HOUR);
			TestGame.SendToBackground();

			TestGame.Restart();

			FrogEvent trip = TestGame.frogInfo.data[1];
			Assert.Equal(FrogState.Traveling, trip.GetFrogState());
			// The trip keeps its 600 seconds counted from its begin just after the old event, so
			// it has already finished and a third event covers now.
			Assert.Equal(trip.GetBeginTime() + 600 * TimeSpan.TicksPerSecond, trip.GetEndTime());
			Assert.True(trip.GetIsFinish());
			Assert.Equal(3, TestGame.frogInfo.data.Count);
		}

		[Fact]
		public void CheckFirstTraveling_ForcesATripOnlyWhenTheFrogHasNeverTravelled()
		{
			TestGame.Reset((min, max) => max - 1);
			TestGame.Start();
			TestGame.frog.Born("Froggy");
			TestGame.Fill(TestGame.items.GetTableBag().foodCell, 101, 3);

			// Food is in the bag, and since the frog has never travelled the next event is forced
			// to be a trip.
			TestGame.frog.CheckFirstTraveling();
			Assert.Equal(FrogState.Traveling, TestGame.frog.GetCurrentTimeEvent().GetFrogState());
			TestGame.frog.ForceSimulation();
			// The frog has travelled once now, so this second call must not force another trip.
			TestGame.frog.CheckFirstTraveling();

			Assert.Equal(3, TestGame.frogInfo.data.Count);
			Assert.Equal(1, TestGame.frogInfo.GetTravelTimes());
			Assert.Equal(FrogState.WatchTV, TestGame.frog.GetCurrentTimeEvent().GetFrogState());
		}

		[Fact]
		public void TravelChance_FollowsTheBagsAndNeverTwiceInARow()
		{
			int roll = 0;
			// Only ranges with a max of 100 use roll; every other range returns its min.
			TestGame.Reset((min, max) => max == 100 ? roll : min);
			TestGame.Start();
			TestGame.frog.Born("Froggy");
			ItemBag table = TestGame.items.GetTableBag();
			ItemBag leather = TestGame.items.GetLeatherBag();
			TestGame.Fill(table.foodCell, 101, 9);

			Func<int, FrogState> next = value => {
				roll = value;
				TestGame.frog.ForceSimulation();
				return TestGame.frog.GetCurrentTimeEvent().GetFrogState();
			};
			// With food only, a roll of 45 gives no trip and 44 gives one, so a trip needs a roll
			// below 45.
			Assert.NotEqual(FrogState.Traveling, next(45));
			Assert.Equal(FrogState.Traveling, next(44));
			// Straight after a trip even the lowest roll gives no trip.
			Assert.NotEqual(FrogState.Traveling, next(0));

			TestGame.Fill(leather.propCell, 303, 1);
			// Item 303 in the leather bag raises the bound to 55, and the trip empties the bag.
			Assert.NotEqual(FrogState.Traveling, next(55));
			Assert.Equal(FrogState.Traveling, next(54));
			Assert.True(leather.GetIsEmpty());
			// Runs one event that is not a trip, so the next trip is not right after another.
			next(0);

			TestGame.Fill(leather.propCell, 303, 1);
			// With the bag's lock set the bound rises to 65, and the trip clears the lock.
			leather.SetIsLock(true);
			Assert.NotEqual(FrogState.Traveling, next(65));
			Assert.Equal(FrogState.Traveling, next(64));
			Assert.False(leather.GetIsLock());
		}

		[Fact]
		public void CurrentEvent_IsTheNewestThatHasBegun()
		{
			TestGame.Reset();
			TestGame.Start();
			TestGame.frog.Born("Froggy");
			Assert.Same(TestGame.frogInfo.GetCurrentEvent(), TestGame.frog.GetCurrentTimeEvent());

			long now = DateTime.Now.Ticks;
			TestGame.frogInfo.data.Clear();
			// With only a future event in the list it is still returned, so the list is never left
			// without a current event.
			FrogEvent future = TestGame.AddEvent(FrogState.Sleeping, now + 2 * HOUR, now + 3 * HOUR);
			Assert.Same(future, TestGame.frogInfo.GetCurrentEvent());
			TestGame.frogInfo.data.Clear();
			FrogEvent ended = TestGame.AddEvent(FrogState.Eating, now - 3 * HOUR, now - 2 * HOUR);
			Assert.Same(ended, TestGame.frogInfo.GetCurrentEvent());
			// The event that has begun and is still running wins over both the ended one and the
			// later future one.
			FrogEvent running = TestGame.AddEvent(FrogState.Reading, now - 2 * HOUR, now + HOUR);
			TestGame.AddEvent(FrogState.Sleeping, now + 2 * HOUR, now + 3 * HOUR);
			Assert.Same(running, TestGame.frogInfo.GetCurrentEvent());
		}

		[Fact]
		public void Tapping_CountsPerStateAndStartsAgainAfterTenMinutes()
		{
			TestGame.Reset();
			TestGame.Start();
			FrogAIInfo ai = DataClassHandler<FrogAIInfo>.data;

			ai.AddClickCount(FrogState.Eating);
			ai.AddClickCount(FrogState.Eating);
			ai.AddClickCount(FrogState.Sleeping);
			FrogStateAIInfo eating = ai.GetFrogStateAIInfo(FrogState.Eating);
			Assert.Equal(2, eating.GetClickCount());
			Assert.Equal(1, ai.GetFrogStateAIInfo(FrogState.Sleeping).GetClickCount());

			// A tap 590 seconds after the last one still adds to the count.
			eating.SetLastClickTime(DateTime.Now.Ticks - 590 * TimeSpan.TicksPerSecond);
			ai.AddClickCount(FrogState.Eating);
			Assert.Equal(3, eating.GetClickCount());
			// After 601 seconds the count starts again at 1.
			eating.SetLastClickTime(DateTime.Now.Ticks - 601 * TimeSpan.TicksPerSecond);
			ai.AddClickCount(FrogState.Eating);
			Assert.Equal(1, eating.GetClickCount());
			// A last tap time in the future also starts the count again at 1.
			eating.SetLastClickTime(DateTime.Now.Ticks + HOUR);
			ai.AddClickCount(FrogState.Eating);
			Assert.Equal(1, eating.GetClickCount());
		}
	}
}
