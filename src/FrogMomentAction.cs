using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// A letter from a friend met on a trip, posted as a mail once its time has passed.
	/// </summary>
	public class FrogMomentAction : DataDirtyHandler, IAction
	{
		public int m_FriendID;

		public int m_LetterID;

		public string m_ActionTime;

		public bool m_IsFinish;

		private long m_ActionTick = -1L;

		public FrogMomentAction()
		{
			SetDirtyRecorder(Frog.dataDirtyRecorder);
		}

		public void SetFriendID(int id)
		{
			m_FriendID = id;
			SetDataDirty();
		}

		public void SetLetterID(int id)
		{
			m_LetterID = id;
			SetDataDirty();
		}

		public long GetActionTime()
		{
			if (m_ActionTick < 0)
			{
				m_ActionTick = long.Parse(m_ActionTime);
			}
			return m_ActionTick;
		}

		public void SetActionTime(long data)
		{
			m_ActionTime = data.ToString();
			m_ActionTick = data;
			SetDataDirty();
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

		/// <summary>
		/// Mail type 2 is a letter; its action is the letter id.
		/// </summary>
		public void PostAction()
		{
			MailProcess.S.PostMail(2, m_FriendID,
				TDLanguageTable.Get("MAIL_TITLE_LETTER"), m_LetterID.ToString());
		}
	}
}
