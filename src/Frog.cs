/*
 * Runs the frog's timeline. The constructor loads the saved FrogInfo, turns on auto-save and wires
 * five callbacks into a TimeLineHandler. That handler then asks this class to create the first
 * event and each later one, to fire timed letters once their time passes, and to settle events
 * when they finish. Each new event picks a state at random, weighted toward travelling by what the
 * bags hold. A trip chooses a scenery from the packed items, then fixes its end time, reward and
 * letters, and uses up the items. CheckFirstTraveling sets m_ForceTraveling around a forced
 * simulation so that the next random event becomes a trip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
	public class Frog : DataClassHandler<FrogInfo>
	{
		private TimeLineHandler m_TimeLineHandler;

		private FrogEvent m_CurrentFrogEvent;

		/// <summary>
		/// States chosen when the frog does not travel: when both bags are empty, right after a
		/// trip, or when the travel roll fails. SelectStateFromArray picks one of them uniformly.
		/// </summary>
		private static FrogState[] NO_TRAVELING_FROG_STATE = new FrogState[]{ 
			FrogState.Eating, FrogState.Sleeping, FrogState.Reading,
			FrogState.Writting, FrogState.WatchTV
		};

		/// <summary>
		/// When true, the next OnCreateRandomTimeLineEvent makes a Traveling event and clears the
		/// flag.
		/// </summary>
		private bool m_ForceTraveling;

		/// <summary>
		/// Set by the first successful Active call, so the non-forced simulation runs at most once
		/// per Frog instance.
		/// </summary>
		private bool m_IsActive;

		protected List<int> m_TargetSceneryArray = new List<int>();

		public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

		public Frog()
		{
			// Loading comes before the TimeLineHandler below is built from m_Data.
			Load();
			this.EnableAutoSave();

			m_TimeLineHandler = new TimeLineHandler(m_Data);
			m_TimeLineHandler.onCreateFirstTimeLineEvent = OnCreateFirstTimeLineEvent;
			m_TimeLineHandler.onCreateRandomTimeLineEvent = OnCreateRandomTimeLineEvent;
			m_TimeLineHandler.onTimePastBeginTimeEvent = OnTimePastBeginTimeEvent;
			m_TimeLineHandler.onTimeEventNeedFinish = OnTimeEventNeedFinish;
			// DoFakeSimulate reuses the moment-action path with the event's end time, so every
			// letter due by the end of that event is posted.
			m_TimeLineHandler.onFakeSimulate = DoFakeSimulate;
		}

		public void Born(string name)
		{
			FrogInfo frogInfo = m_Data;
			// An already born frog keeps its name and gender and does not receive the starting
			// gold again.
			if(frogInfo.GetIsBorn() == true)
			{
				return;
			}

			frogInfo.SetFrogName(name);
			frogInfo.SetIsBorn(true);
			// Range(0, 2) gives 0 or 1, since the upper bound is exclusive as in the travel roll
			// below.
			frogInfo.SetGender(RandomHelper.Range(0, 2));

			//记录出生后的第一个农作物事件
			DataClassHandler<ActiveInfo>.data.FirstBornCropsInfo();
			// 赠送初始金币
			DataClassHandler<ItemDB>.data.AddGoldCount(500);

			// Activation runs before OnFrogBorn is sent, so listeners already see the first
			// simulated events.
			Active();

			EventSystem.S.Send(EventID.OnFrogBorn);
		}

		/// <summary>
		/// Returns false for an unborn or already active frog. Otherwise it returns the result of
		/// the non-forced simulation and caches the event that covers the current time.
		/// </summary>
		public bool Active()
		{
			if(m_Data.GetIsBorn() == false)
			{
				return false;
			}

			if(m_IsActive == true)
			{
				return false;
			}
			m_IsActive = true;

			bool result = m_TimeLineHandler.Simulation(false);
			m_CurrentFrogEvent = data.GetCurrentEvent();

			return result;
		}

		/// <summary>
		/// Unlike Active, this has no once-only guard. It returns true for any born frog, whatever
		/// the simulation did.
		/// </summary>
		public bool ForceSimulation()
		{
			if(m_Data.GetIsBorn() == false)
			{
				return false;
			}
			m_TimeLineHandler.Simulation(true);
			m_CurrentFrogEvent = data.GetCurrentEvent();
			return true;
		}

		public void CheckFirstTraveling()
		{
			if(m_Data.GetTravelTimes() > 0)
			{
				return;
			}
			// The flag is cleared again after the call because the simulation may create no random
			// event. In that case OnCreateRandomTimeLineEvent never clears it, and a later event
			// would become an unexpected trip.
			m_ForceTraveling = true;
			ForceSimulation();
			m_ForceTraveling = false;
		}

		public FrogEvent GetCurrentTimeEvent()
		{
			return m_CurrentFrogEvent;
		}


		public void DoFakeSimulate(ITimeLineEvent timeEvent)
		{
			OnTimePastBeginTimeEvent(timeEvent.GetEndTime(), timeEvent);
		}

		#region 时间轴处理函数

		/// <summary>
		/// Called when time has passed an event's begin. Letters whose action time has not come yet
		/// are left for a later call. Letters already posted are skipped, so repeat calls post only
		/// the ones still pending.
		/// </summary>
		protected void OnTimePastBeginTimeEvent(long currentTick, ITimeLineEvent timeEvent)
		{
			FrogEvent frogEvent = timeEvent as FrogEvent;
			FrogMomentAction[] actionArray = frogEvent.GetMomentActions();
			if(actionArray != null)
			{	//需要倒序执行，因为信件需要倒序发送
				for(int i = actionArray.Length - 1; i >= 0; i--)
				{
					ProcessMomentEvents(currentTick, actionArray[i]);
				}
			}
		}

		/// <summary>
		/// Only Traveling events carry a travel action to settle. Here its reward tips and mail are
		/// posted and the scenery is recorded. Every event, travelling or not, is marked finished
		/// and announced.
		/// </summary>
		protected void OnTimeEventNeedFinish(long currentTick, ITimeLineEvent timeEvent)
		{
			FrogEvent frogEvent = timeEvent as FrogEvent;
			FrogTravelAction travelAction = frogEvent.GetTravelAction();

			// 完成时间段，进行 Action 结算
			if(frogEvent.GetFrogState() == FrogState.Traveling)
			{
				travelAction.PostAction();
				//记录地点列表
				DataClassHandler<JournayInfo>.data.AddSceneryTime(travelAction.GetSceneryID());
				EventSystem.S.Send(EventID.OnTravelBack, travelAction.GetSceneryID());
			}
			frogEvent.SetIsFinish(true);
			EventSystem.S.Send(EventID.OnFrogEventOver);
		}

		/// <summary>
		/// Returns true when the letter has been posted, either earlier or now, and false while its
		/// time is still ahead. The finish flag is set after posting, so each letter is posted
		/// once.
		/// </summary>
		protected bool ProcessMomentEvents(long currentTicks, FrogMomentAction momentAction)
		{
			if(momentAction.GetIsFinish() == true)
			{
				return true;
			}

			if(currentTicks >= momentAction.GetActionTime())
			{
				momentAction.PostAction();
				momentAction.SetIsFinish(true);
				return true;
			}

			return false;
		}

		/// <summary>
		/// lastEvent plays no part in the choice.
		/// </summary>
		protected FrogState SelectStateFromArray(FrogEvent lastEvent, FrogState[] states)
		{
			return states[RandomHelper.Range(0, states.Length)];
		}

		protected FrogEvent OnCreateRandomTimeLineEvent(long beginTick)
		{
			// endLimit stays true unless both bags are empty. When it is false, CreateNewFrogEvent
			// ends the event a minimum stay after the current time instead of after a random stay
			// from beginTick.
			bool endLimit = true;
			FrogState state = FrogState.None;
			if(m_ForceTraveling == true)//强制出行
			{
				state = FrogState.Traveling;
				m_ForceTraveling = false;
			}
			else
			{
				FrogEvent lastEvent = m_Data.GetLastTimeLineEvent() 
					as FrogEvent;
				// With nothing in either bag there is nothing to pack, so a trip cannot be chosen.
				if(DataClassHandler<ItemDB>.data.GetTableBag().GetIsEmpty() && DataClassHandler<ItemDB>.data.GetLeatherBag().GetIsEmpty())
				{
					endLimit = false;
					state = SelectStateFromArray(lastEvent, NO_TRAVELING_FROG_STATE);
				}
				else if(lastEvent != null && lastEvent.GetFrogState() == FrogState.Traveling)
				{
					state = SelectStateFromArray(lastEvent, NO_TRAVELING_FROG_STATE);
				}
				else
				{
					// The chance of travelling is 45 by default, 55 when the leather bag holds
					// items, and 65 when it also reports locked. For example, with a locked,
					// filled leather bag, a roll of 64 travels and a roll of 65 does not.
					int travelProbability = 45;
					if(DataClassHandler<ItemDB>.data.GetLeatherBag().GetIsEmpty() == false)//有属性行囊
					{
						travelProbability = 55;
						if(DataClassHandler<ItemDB>.data.GetLeatherBag().GetIsLock() == true)//有解锁属性行囊
						{
							travelProbability = 65;
						}
					}
					// Range(0, 100) with < gives 45, 55 or 65 values out of 100.
					int random = RandomHelper.Range(0, 100);
					if(random < travelProbability)
					{
						state = FrogState.Traveling;
					}
					else
					{
						state = SelectStateFromArray(lastEvent, NO_TRAVELING_FROG_STATE);
					}
				}
			}

			return CreateNewFrogEvent((int)state, beginTick, endLimit);
		}

		protected FrogEvent OnCreateFirstTimeLineEvent(long beginTick)
		{
			int beginRange = 1;
			int endRange = 6;
			// The state value comes straight from Range(1, 6), so it is a value from 1 to 5 with
			// the upper bound excluded. The first event always gets a random stay length.
			int randomResult = RandomHelper.Range(beginRange, endRange);

			return CreateNewFrogEvent(randomResult, beginTick, true);
		}

		/// <summary>
		/// Non-travel events get their end time here. Traveling events get theirs in
		/// ProcessTraveling, reached through ProcessNextTimeEvent. Worked example: a table stay
		/// range of 60–120 seconds and a roll of 90 gives an end of beginTick + 90 × 10,000,000
		/// ticks.
		/// </summary>
		protected FrogEvent CreateNewFrogEvent(int state, long beginTick, bool endLimit)
		{
			FrogEvent newEvent = new FrogEvent();
			newEvent.SetFrogState(state);
			newEvent.SetBeginTime(beginTick);
			TDFrogState frogState = TDFrogStateTable.GetData(state);
			if(newEvent.GetFrogState() != FrogState.Traveling)
			{
				if(endLimit == true)
				{
					long staySecond = RandomHelper.Range(frogState.minStayTimeSecond, frogState.maxStayTimeSecond);
					newEvent.SetEndTime(beginTick + staySecond * TimeSpan.TicksPerSecond);
				}
				else
				{
					// This end is measured from the current clock rather than beginTick, and it
					// uses the table's minimum stay already expressed in ticks.
					newEvent.SetEndTime(System.DateTime.Now.Ticks + frogState.minStayTimeTicks);
				}
			}

			ProcessNextTimeEvent(newEvent);

			return newEvent;
		}

		/// <summary>
		/// Runs for every new event before it is returned to the timeline. The cached bag state is
		/// restored first. Trips are then set up, and a message for the state is written.
		/// </summary>
		protected void ProcessNextTimeEvent(FrogEvent nextTimeEvent)
		{
			// 还原上一次的替代行囊
			DataClassHandler<ItemDB>.data.RestoreCacheHouse();

			FrogState state = nextTimeEvent.GetFrogState();
			switch(state)
			{
			case FrogState.Traveling:
				{
					ProcessTraveling(nextTimeEvent);
				}
				break;
			}

			WriteMessageBoard(nextTimeEvent);
		}

		/// <summary>
		/// When the table has no message for this state, the previously stored message ID stays in
		/// place.
		/// </summary>
		protected void WriteMessageBoard(FrogEvent frogEvent)
		{
			TDFrogMessage msgData = TDFrogMessageTable.GetRandomMessage(frogEvent.GetFrogState());
			if(msgData == null)
			{
				return;
			}

			m_Data.SetMessageID(msgData.id);
		}

		/// <summary>
		/// Items are packed from the leather bag if it holds any: all of its items, after which it
		/// is unlocked. Otherwise one item each comes from the food and lucky cells and one or two
		/// from the prop cell. The scenery is chosen from these items. Its stay length fixes the
		/// event's end, which must be set before AddTravelMoment spaces the letters between begin
		/// and end.
		/// </summary>
		protected void ProcessTraveling(FrogEvent frogEvent)
		{
			var itemList = new List<ItemPair>();
			if(DataClassHandler<ItemDB>.data.GetLeatherBag().GetIsEmpty() == false)
			{
				DataClassHandler<ItemDB>.data.GetLeatherBag().GetAllItemPair(itemList);
				DataClassHandler<ItemDB>.data.GetLeatherBag().SetIsLock(false);
			}
			else
			{
				ItemBag bag = DataClassHandler<ItemDB>.data.GetTableBag();
				bag.foodCell.GetItemWithMaxCount(itemList, 1);
				bag.luckyCell.GetItemWithMaxCount(itemList, 1);
				bag.propCell.GetItemWithMaxCount(itemList, RandomHelper.Range(1,3));
			}

			TDScenery targetScenery = ScenerySelectEngine.S.Query(itemList);
			long staySecond = RandomHelper.Range(targetScenery.minStayTimeSecond, 
				targetScenery.maxStayTimeSecond);
			frogEvent.SetEndTime(frogEvent.GetBeginTime() + staySecond * TimeSpan.TicksPerSecond);
			//添加旅行奖励信息
			AddTravelReward(frogEvent, targetScenery);
			//添加旅行信件信息
			AddTravelMoment(frogEvent, targetScenery);
			//记录旅行时刻
			m_Data.RecordTravelTimes(frogEvent.GetEndTime());
			//使用完行囊物品
			GameplayMgr.S.itemMgr.UseBagItems(itemList);

			MailProcess.S.PostTips(4,
				TDLanguageTable.GetFormat("TIPS_BEGIN_TRAVEL",
				data.m_Name));
		}

		/// <summary>
		/// 添加旅行奖励信息
		/// </summary>
		/// <param name="frogEvent">青蛙代理人事件</param>
		/// <param name="targetScenery">The target scenery.</param>
		protected void AddTravelReward(FrogEvent frogEvent, TDScenery targetScenery)
		{
			// Gold is rolled when the trip starts and announced right away. It is paid out only
			// through the mail that PostAction sends when the event finishes.
			var gold = RandomHelper.Range(targetScenery.minGold, targetScenery.maxGold);
			EventSystem.S.Send(EventID.OnBackEarnGoldChange, gold);

			int specialID = 0;
			// Each of the scenery's two specialties has an even chance.
			int randomValue = RandomHelper.Range(0, 2);
			if(randomValue == 0)
			{
				specialID = targetScenery.specialtyID1;
			}
			else
			{
				specialID = targetScenery.specialtyID2;
			}

			FrogTravelAction travelAction = new FrogTravelAction(
				targetScenery.id, gold, specialID);
			frogEvent.SetTravelAction(travelAction);
		}

		/// <summary>
		/// 添加旅行信件信息
		/// </summary>
		/// <param name="frogEvent">青蛙代理人事件</param>
		/// <param name="targetScenery">The target scenery.</param>
		protected void AddTravelMoment(FrogEvent frogEvent, TDScenery targetScenery)
		{
			// Letters are spread evenly inside the trip, never at its begin or end. With no
			// letters the event gets no moment actions. Worked example: a 400-tick trip with 3
			// letters gives an offset of 100, so the letters fall at begin+100, +200 and +300.
			List<TDLetter> letterList = targetScenery.GetLetterList();
			if(letterList == null || letterList.Count == 0)
			{
				return;
			}

			FrogMomentAction[] actionArray = new FrogMomentAction[letterList.Count];
			long lengthOffset = 
				(frogEvent.GetEndTime() - frogEvent.GetBeginTime())/(letterList.Count + 1);
			for(int i =0 ; i < letterList.Count; i++)
			{
				TDLetter tdLetter = letterList[i];
				//设置好友id
				int friendID = tdLetter.friend;
				//设置时间点
				long tick = frogEvent.GetBeginTime() + (i + 1) * lengthOffset;

				FrogMomentAction momentAction = new FrogMomentAction();
				momentAction.SetFriendID(friendID);
				momentAction.SetLetterID(tdLetter.id);
				momentAction.SetActionTime(tick);

				actionArray[i] = momentAction;
			}
			frogEvent.SetMomentActions(actionArray);
		}

		#endregion

		#region 相关游戏数值计算相关

		/// <summary>
		/// Sorts higher sortScore first.
		/// </summary>
		protected int ScenerySort(TDScenery a, TDScenery b)
		{
			return b.sortScore - a.sortScore;
		}

		#endregion
	}
}
