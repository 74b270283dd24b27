/*
 * Keeps per-state click counts for the frog. There is one FrogStateAIInfo per state value 0–6, in
 * a list indexed by casting FrogState to int. A click resets the count when more than ten minutes
 * have passed since the last click or the clock went backwards, then adds one. The last click time
 * is saved as a string and cached as a long.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// 每个青蛙状态的点击ai数据
	/// </summary>
	public class FrogStateAIInfo:DataDirtyHandler
	{
		/// <summary>
		/// Ten minutes, expressed in ticks.
		/// </summary>
		private static long CLICK_RESET_TIME = 600 * TimeSpan.TicksPerSecond;

		public int m_ClickCount;

		public string m_LastTime;

		/// <summary>
		/// -1 means the saved string has not been parsed yet. An empty string parses as 0.
		/// </summary>
		private long m_LastClickTime = -1;

		public FrogStateAIInfo()
		{
			this.SetDirtyRecorder(FrogAI.dataDirtyRecorder);
		}

		public long GetLastClickTime()
		{
			if(m_LastClickTime < 0)
			{
				if(string.IsNullOrEmpty(m_LastTime))
				{
					m_LastClickTime = 0;
				}
				else
				{
					m_LastClickTime = long.Parse(this.m_LastTime);
				}
			}

			return m_LastClickTime;
		}

		public void SetLastClickTime(long data)
		{
			m_LastClickTime = data;
			this.m_LastTime = data.ToString();

			this.SetDataDirty();
		}

		public int GetClickCount()
		{
			return m_ClickCount;
		}

		public void SetClickCount(int count)
		{
			m_ClickCount = count;

			this.SetDataDirty();
		}

		public void AddClickCount()
		{
			long currentTick = DateTime.Now.Ticks;
			long deltaTime = currentTick - GetLastClickTime();
			// Worked example: a click eleven minutes after the previous one resets the count to 0,
			// and it then becomes 1.
			if(deltaTime > CLICK_RESET_TIME || deltaTime < 0)
			{
				m_ClickCount = 0;
			}
			SetLastClickTime(currentTick);

			m_ClickCount += 1;

			this.SetDataDirty();
		}
	}

	public class FrogAIInfo:IDataClass
	{
		public List<FrogStateAIInfo> m_AIList;

		public FrogAIInfo()
		{
			this.SetDirtyRecorder(FrogAI.dataDirtyRecorder);
		}

		public override void InitWithEmptyData()
		{
			m_AIList = new List<FrogStateAIInfo>();
			// Seven entries, so only FrogState values 0–6 can be looked up.
			int length = 7;
			for(int i = 0; i < length; i++)
			{
				m_AIList.Add(new FrogStateAIInfo());
			}
			this.SetDataDirty();
		}

		public FrogStateAIInfo GetFrogStateAIInfo(FrogState state)
		{
			return m_AIList[(int)state];
		}

		public void AddClickCount(FrogState state)
		{
			FrogStateAIInfo ai = m_AIList[(int)state];
			ai.AddClickCount();
		}
	}
}
