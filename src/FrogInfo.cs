/*
 * Saved state of the frog: name, gender, born flag, trip count and last trip end, current message
 * ID, a device ID, and the ordered FrogEvent list that serves as its timeline. Setters mark the
 * data dirty on Frog's recorder. Renaming and adding an event also send events, the latter
 * OnFrogStateChange.
 */
using UnityEngine;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class FrogInfo:IDataClass, ITimeLine
	{
		public string m_Name;

		public int m_Gender;
		public bool m_IsBorn;
		public int GetGender() { return m_Gender; }
		public void SetGender(int gender) { m_Gender = gender; SetDataDirty(); }
		public int m_TravelTimes;

		public int m_MessageID;
		public int GetMessageID() { return m_MessageID; }
		public void SetMessageID(int id) { m_MessageID = id; SetDataDirty(); }

		public string m_LastTravelTime;

		public string m_DeviceUniqueID;
		public string GetDeviceUniqueID() { return m_DeviceUniqueID; }
		public void SetDeviceUniqueID(string uid) { m_DeviceUniqueID = uid; SetDataDirty(); }
		/// <summary>
		/// Called when a trip is scheduled, so the count includes trips still under way.
		/// </summary>
		public void RecordTravelTimes(long endTime)
		{
			m_TravelTimes += 1;
			m_LastTravelTime = endTime.ToString();
			SetDataDirty();
		}
		
		/// <summary>
		/// Timeline events in the order they were appended, oldest first. InitWithEmptyData starts
		/// it empty.
		/// </summary>
		public List<FrogEvent> data;

		public FrogInfo()
		{
			this.SetDirtyRecorder(Frog.dataDirtyRecorder);
		}

		public int GetTravelTimes()
		{
			return m_TravelTimes;
		}

		#region 青蛙自身的数值

		public string GetFrogName() { return this.m_Name; }
		public void SetFrogName(string data)
		{
			this.m_Name = data;
			this.SetDataDirty();

			EventSystem.S.Send(EventID.OnFrogNameChange);
		}

		public bool GetIsBorn() { return this.m_IsBorn; }
		public void SetIsBorn(bool data)
		{
			this.m_IsBorn = data;
			this.SetDataDirty();
		}

		#endregion

		#region ITimeLine

		public List<FrogEvent> GetTimeEventList()
		{
			return data;
		}

		public override void InitWithEmptyData()
		{
			data = new List<FrogEvent>();
		}

		public void AddTimeLineEvent(ITimeLineEvent data)
		{
			FrogEvent newEvent = data as FrogEvent;
			this.data.Add(newEvent);

			this.SetDataDirty();

			EventSystem.S.Send(EventID.OnFrogStateChange);
		}

		public ITimeLineEvent GetLastTimeLineEvent()
		{
			// Returns the most recently appended event, or null when there are none.
			if(data == null || data.Count == 0)
			{
				return null;
			}

			return data[data.Count - 1];
		}

		/// <summary>
		/// Scans from newest to oldest and returns the first event that has either ended or
		/// contains the current time, skipping events that start in the future. If every event is
		/// still ahead, the oldest is returned. Worked example: with events 0–10, 10–20 and 20–30,
		/// the current time 15 returns the middle event and 35 returns the last.
		/// </summary>
		public FrogEvent GetCurrentEvent()
		{
			if(data == null || data.Count == 0)
			{
				return null;
			}

			long currentTicks = System.DateTime.Now.Ticks;
			for(int i = data.Count - 1; i >= 0; --i)
			{
				FrogEvent timeEvent = data[i];
				if(currentTicks > timeEvent.GetEndTime())
				{
					return timeEvent;
				}
				else if( currentTicks < timeEvent.GetBeginTime())
				{
					continue;
				}

				return timeEvent;
			}

			return data[0];
		}

		#endregion
	}
}
