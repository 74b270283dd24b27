using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class MailInfo
	{
		public int m_SenderID;

		public int m_Type;

		public string m_Title;

		public string m_Action;

		public string GetAction()
		{
			return m_Action;
		}

		public int GetSenderID()
		{
			return m_SenderID;
		}
	}

	/// <summary>
	/// Keeps the tips and mails that are posted. Tips: 1 back home, 4 plain text. Mails: 2 a
	/// letter from a friend, 3 the travel parcel from sender 1.
	/// </summary>
	public class MailProcess : TSingleton<MailProcess>
	{
		public List<MailInfo> tipsList = new List<MailInfo>();

		public List<MailInfo> mailList = new List<MailInfo>();

		public void PostTips(int type, string action)
		{
			tipsList.Add(new MailInfo { m_Type = type, m_Action = action });
			Log.i("[Tips " + type + "] " + action);
		}

		public void PostMail(int type, int senderID, string title, string action)
		{
			mailList.Add(new MailInfo { m_Type = type, m_SenderID = senderID, m_Title = title, m_Action = action });
			Log.i("[Mail " + type + " from " + senderID + "] " + title + ": " + action);
		}
	}
}
