using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class SceneryInfo
	{
		public int m_SceneryID;

		public long m_Time;

		public int GetSceneryID()
		{
			return m_SceneryID;
		}
	}

	/// <summary>
	/// The sceneries the frog has visited, the records of its trips and the titles it has earned.
	/// </summary>
	public class JournayInfo : IDataClass
	{
		public List<SceneryInfo> m_SceneryList;

		public List<string> m_TitleList;

		public int m_ColdestTemperature;

		public int m_HottestTemperature;

		public int m_LongestDistance;

		public int m_HighestMountain;

		public JournayInfo()
		{
			SetDirtyRecorder(JournayMgr.dataDirtyRecorder);
		}

		public override void InitWithEmptyData()
		{
			m_SceneryList = new List<SceneryInfo>();
			m_TitleList = new List<string>();
		}

		/// <summary>
		/// Records a visit; the first visit sets every record, later ones only a new record, and
		/// each record that changes sends its event.
		/// </summary>
		public void AddSceneryTime(int sceneryID)
		{
			m_SceneryList.Add(new SceneryInfo { m_SceneryID = sceneryID, m_Time = DateTime.Now.Ticks });
			SetDataDirty();

			TDScenery scenery = TDSceneryTable.GetData(sceneryID);
			bool first = m_SceneryList.Count == 1;
			if (first || scenery.temperature < m_ColdestTemperature)
			{
				m_ColdestTemperature = scenery.temperature;
				EventSystem.S.Send(EventID.OnColdestTemChange);
			}
			if (first || scenery.temperature > m_HottestTemperature)
			{
				m_HottestTemperature = scenery.temperature;
				EventSystem.S.Send(EventID.OnHottestTemChange);
			}
			if (first || scenery.distance > m_LongestDistance)
			{
				m_LongestDistance = scenery.distance;
				EventSystem.S.Send(EventID.OnLongestDistanceChange);
			}
			if (first || scenery.mount > m_HighestMountain)
			{
				m_HighestMountain = scenery.mount;
				EventSystem.S.Send(EventID.OnMountainChange);
			}
		}

		/// <summary>
		/// The visited sceneries, oldest first.
		/// </summary>
		public List<SceneryInfo> GetLastScenery()
		{
			return m_SceneryList;
		}

		public int GetColdestTemperature()
		{
			return m_ColdestTemperature;
		}

		public int GetHottestTemperature()
		{
			return m_HottestTemperature;
		}

		public int GetLongestDistance()
		{
			return m_LongestDistance;
		}

		public int GetHighestMountain()
		{
			return m_HighestMountain;
		}

		public void AddTitle(string title)
		{
			if (m_TitleList.Contains(title))
			{
				return;
			}
			m_TitleList.Add(title);
			SetDataDirty();
		}
	}

	public class JournayMgr : DataClassHandler<JournayInfo>
	{
		public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

		public JournayMgr()
		{
			DataClassHandler<JournayInfo>.Load();
			this.EnableAutoSave();
		}
	}
}
