using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SydaTia.Game.Tests
{
	/// <summary>
	/// Every roll of RandomHelper goes through the test's own function.
	/// </summary>
	public class FakeRandom : Random
	{
		private Func<int, int, int> m_Roll;

		public FakeRandom(Func<int, int, int> roll)
		{
			m_Roll = roll;
		}

		public override int Next(int minValue, int maxValue)
		{
			return m_Roll(minValue, maxValue);
		}
	}

	/// <summary>
	/// A fresh game for each test: a new save folder, no singletons or loaded data left from
	/// another test, fixed rolls and the log captured.
	/// </summary>
	public static class TestGame
	{
		public static StringWriter log;

		public static Frog frog
		{
			get { return GameplayMgr.S.frog; }
		}

		public static FrogInfo frogInfo
		{
			get { return DataClassHandler<FrogInfo>.data; }
		}

		public static ItemDB items
		{
			get { return DataClassHandler<ItemDB>.data; }
		}

		public static void Reset(Func<int, int, int> roll = null)
		{
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH",
				Path.Combine(Path.GetTempPath(), "frog-tests", Guid.NewGuid().ToString("N")));
			Close();
			SetRoll(roll ?? ((min, max) => min));
			log = new StringWriter();
			Console.SetOut(log);
		}

		public static void SetRoll(Func<int, int, int> roll)
		{
			typeof(RandomHelper).GetField("s_Random", BindingFlags.Static | BindingFlags.NonPublic)
				.SetValue(null, new FakeRandom(roll));
		}

		/// <summary>
		/// What the engine does at start-up.
		/// </summary>
		public static void Start()
		{
			new GameObject("Game").AddComponent<GameLauncher>();
		}

		/// <summary>
		/// The app is closed and started again on the same save folder.
		/// </summary>
		public static void Restart()
		{
			Close();
			Start();
		}

		public static void SendToBackground()
		{
			EventSystem.S.Send(EngineEventID.OnApplicationFocusChange, false);
		}

		public static void Fill(ItemCell cell, int itemID, int count)
		{
			cell.items.Add(new ItemPair { itemID = itemID, count = count });
		}

		public static List<object[]> Record(EventID id)
		{
			List<object[]> sent = new List<object[]>();
			EventSystem.S.Register(id, (key, param) => sent.Add(param));
			return sent;
		}

		/// <summary>
		/// A born frog whose first trip, to scenery 2 with the lowest rolls, has just begun.
		/// </summary>
		public static FrogEvent SetOff()
		{
			frog.Born("Froggy");
			ItemBag bag = items.GetTableBag();
			Fill(bag.foodCell, 101, 1);
			Fill(bag.foodCell, 102, 3);
			Fill(bag.luckyCell, 201, 2);
			Fill(bag.propCell, 301, 1);
			Fill(bag.propCell, 303, 4);
			frog.CheckFirstTraveling();
			return frog.GetCurrentTimeEvent();
		}

		public static TDAchievement Tier(int typeID, int tier)
		{
			return TDAchievementTypeTable.dataList.Find(type => type.id == typeID).GetAchievements()[tier];
		}

		public static FrogEvent AddEvent(FrogState state, long begin, long end)
		{
			FrogEvent frogEvent = new FrogEvent();
			frogEvent.SetFrogState(state);
			frogEvent.SetBeginTime(begin);
			frogEvent.SetEndTime(end);
			frogInfo.data.Add(frogEvent);
			return frogEvent;
		}

		/// <summary>
		/// The app is closed: no singleton or loaded data is left; the rolls stay.
		/// </summary>
		public static void Close()
		{
			List<Type> holders = new List<Type>();
			foreach (Type type in typeof(Frog).Assembly.GetTypes())
			{
				if (type.IsSubclassOf(typeof(IDataClass)))
				{
					holders.Add(typeof(DataClassHandler<>).MakeGenericType(type));
				}
				for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
				{
					if (baseType.IsConstructedGenericType)
					{
						holders.Add(baseType);
					}
				}
			}
			foreach (Type holder in holders)
			{
				foreach (FieldInfo field in holder.GetFields(BindingFlags.Static | BindingFlags.Public |
					BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					field.SetValue(null, null);
				}
			}
			typeof(PlayerPrefs).GetField("s_Ints", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
	}
}
