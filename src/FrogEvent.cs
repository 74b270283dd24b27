/*
 * One entry on the frog's timeline: its state, its begin and end times, a finish flag, and for
 * trips a reward and timed letters. Times are stored as strings for saving and cached as longs
 * after the first parse. Every setter marks the data dirty on Frog's shared recorder.
 */
namespace SydaTia.Game
{
	using Qarth;

	public class FrogEvent : DataDirtyHandler, ITimeLineEvent
	{
		public string m_BeginTime;

		public string m_EndTime;

		public int m_State;

		public bool m_IsFinish;

		public FrogTravelAction m_TravelAction;

		public FrogMomentAction[] m_MomentActions;

		/// <summary>
		/// -1 marks a cache not yet filled from the saved string. The getters parse the string
		/// once, on first use.
		/// </summary>
		private long m_BeginEventTime = -1L;

		private long m_EndEventTime = -1L;

		public FrogEvent()
		{
			this.SetDirtyRecorder(Frog.dataDirtyRecorder);
		}

		public FrogMomentAction[] GetMomentActions()
		{
			return m_MomentActions;
		}

		public void SetMomentActions(FrogMomentAction[] data)
		{
			m_MomentActions = data;
			SetDataDirty();
		}

		public void SetTravelAction(FrogTravelAction action)
		{
			m_TravelAction = action;

			SetDataDirty();
		}

		public FrogTravelAction GetTravelAction()
		{
			return m_TravelAction;
		}

		public bool GetIsFinish()
		{
			return m_IsFinish;
		}

		public void SetIsFinish(bool state)
		{
			m_IsFinish = state;

			SetDataDirty();
		}

		public long GetBeginTime()
		{
			if(m_BeginEventTime < 0)
			{
				m_BeginEventTime = long.Parse(this.m_BeginTime);
			}
			return m_BeginEventTime;
		}

		public void SetBeginTime(long data)
		{
			this.m_BeginTime = data.ToString();
			m_BeginEventTime = data;

			SetDataDirty();
		}

		public void SetEndTime(long data)
		{
			this.m_EndTime = data.ToString();
			m_EndEventTime = data;

			SetDataDirty();
		}

		public FrogState GetFrogState()
		{
			return (FrogState)this.m_State;
		}

		public void SetFrogState(FrogState data)
		{
			this.m_State = (int)data;

			SetDataDirty();
		}

		/// <summary>
		/// Takes a raw state value, as CreateNewFrogEvent passes one straight from a table roll.
		/// </summary>
		public void SetFrogState(int data)
		{
			this.m_State = data;

			SetDataDirty();
		}

		public long GetEndTime()
		{
			if(m_EndEventTime < 0)
			{
				m_EndEventTime = long.Parse(this.m_EndTime);
			}
			return m_EndEventTime;
		}
	}
}
