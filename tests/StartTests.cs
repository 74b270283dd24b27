/*
 * Tests check that TestGame.Start links the game managers, the achievement processes, the common
 * sounds and the scenery lookup, and that saved data persists. A value only gets past a restart
 * when SendToBackground writes it first. Restart without that step loses what was set.
 */
using System.Collections.Generic;
using System.IO;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace SydaTia.Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void Start_JoinsTheGameTogether()
		{
			TestGame.Reset();
			TestGame.Start();

			Assert.NotNull(GameplayMgr.S.itemMgr);
			Assert.NotNull(GameplayMgr.S.frogAI);
			Assert.False(TestGame.frogInfo.GetIsBorn());
			// Fifteen achievement types are loaded, and each gets a process whose class name
			// matches the type's process field and whose first achievement is tracking.
			Assert.Equal(15, TDAchievementTypeTable.count);
			foreach (TDAchievementType type in TDAchievementTypeTable.dataList)
			{
				AbstractAchievementProcess process = AchievementModule.S.GetProcessByType(type.id);
				Assert.Equal(type.process, process.GetType().Name);
				Assert.Equal(AchievementState.TRACKING, process.GetFirstActiveAchievement().state);
			}
			Assert.False(AchievementModule.S.CheckHasFinishAbleAchievement());
			// An entry is added after the loop so that a new module meets a process name with no
			// matching class.
			TDAchievementTypeTable.dataList.Add(new TDAchievementType { id = 16, process = "UnknownProcess" });
			AchievementModule unknown = new AchievementModule();
			unknown.OnSingletonInit();
			// An unknown process name leaves no process for its id instead of throwing, and it
			// adds nothing finishable.
			Assert.Null(unknown.GetProcessByType(16));
			Assert.False(unknown.CheckHasFinishAbleAchievement());
			// One of item 101 gives scenery 1.
			Assert.Equal(1, ScenerySelectEngine.S.Query(new List<ItemPair> { new ItemPair { itemID = 101, count = 1 } }).id);
		}

		[Fact]
		public void CommonResModule_HoldsTheCommonSounds()
		{
			TestGame.Reset();
			TestGame.Start();

			// Start holds exactly these two sounds, and the first is the buttons' default click.
			Assert.Equal(new[] { "Sound/button_click", "Sound/harvest_crop" }, ResHolder.S.heldRes);
			Assert.Equal("Sound/button_click", SoundButton.defaultClickSound);
		}

		[Fact]
		public void DatabaseModule_KeepsOnlyANewHighAndWritesItWhenTheAppLosesFocus()
		{
			TestGame.Reset();
			TestGame.Start();
			List<object[]> sent = TestGame.Record(EventID.OnFrogNameChange);
			// The record is keyed by "best", and OnFrogNameChange is only the event it sends on a
			// new high.
			DatabaseModule.HighRecordInt record = new DatabaseModule.HighRecordInt("best", EventID.OnFrogNameChange);

			record.value = 5;
			record.value = 3;
			// Only the first 5 is a new high: 3 is lower and the second 5 is equal, so neither
			// stores a value or sends the event.
			record.value = 5;
			Assert.Equal(5, record.value);
			Assert.Single(sent);

			record.FlushData();
			// Flushing alone is not enough; the file appears only once the app goes to the
			// background.
			TestGame.SendToBackground();
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
			TestGame.Restart();
			Assert.Equal(5, new DatabaseModule.HighRecordInt("best", EventID.OnFrogNameChange).value);
		}

		[Fact]
		public void Saving_WritesFrogTapsItemsJournalAndAchievementsOnlyWhenTheAppLosesFocus()
		{
			TestGame.Reset();
			TestGame.Start();
			TestGame.frog.Born("Lost");
			// Restart without going to the background first drops the birth.
			TestGame.Restart();
			Assert.False(TestGame.frogInfo.GetIsBorn());

			TestGame.frog.Born("Kept");
			DataClassHandler<FrogAIInfo>.data.AddClickCount(FrogState.Eating);
			TestGame.Fill(TestGame.items.GetTableBag().propCell, 303, 2);
			// Scenery 4 is the only journal entry, and the coldest, highest and title checks below
			// are read back from the save after it.
			DataClassHandler<JournayInfo>.data.AddSceneryTime(4);
			string cropsTime = DataClassHandler<ActiveInfo>.data.m_FirstBornCropsTime;
			int events = TestGame.frogInfo.data.Count;
			TestGame.SendToBackground();
			TestGame.Restart();

			Assert.Equal("Kept", TestGame.frogInfo.GetFrogName());
			Assert.Equal(events, TestGame.frogInfo.data.Count);
			Assert.Equal(1, DataClassHandler<FrogAIInfo>.data.GetFrogStateAIInfo(FrogState.Eating).GetClickCount());
			Assert.Equal(500, TestGame.items.m_GoldCount);
			Assert.Equal(2, TestGame.items.GetTableBag().propCell.items[0].count);

			JournayInfo journal = DataClassHandler<JournayInfo>.data;
			Assert.Equal(4, Assert.Single(journal.GetLastScenery()).GetSceneryID());
			Assert.Equal(-15, journal.GetColdestTemperature());
			Assert.Equal(95, journal.GetHighestMountain());
			Assert.Equal(new[] { "Ice Walker", "Climber" }, journal.m_TitleList);
			Assert.Equal(cropsTime, DataClassHandler<ActiveInfo>.data.m_FirstBornCropsTime);
			// The tier is finished after the restart, so a later OnMountainChange must not log the
			// unlock panel again.
			Assert.Equal(AchievementState.FINISH, TestGame.Tier(11, 0).state);
			// The log is cleared so that only output from the event sent next is checked.
			TestGame.log.GetStringBuilder().Clear();
			EventSystem.S.Send(EventID.OnMountainChange);
			Assert.DoesNotContain("[AchievementUnlockPanel]", TestGame.log.ToString());
		}
	}
}
