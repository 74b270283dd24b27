using System;
using System.Linq;
using Qarth;

namespace SydaTia.Game
{
	// There is no renderer here: each panel writes what it shows to the log.

	public class ReceiveItemPanel
	{
		public static void ShowReceiveItemPanel(int senderID, IDCounter[] items)
		{
			Log.i("[ReceiveItemPanel] from " + senderID + ": " +
				string.Join(", ", items.Select(item => item.id + " x" + item.count)));
		}
	}

	public class MessageTipsPanel
	{
		public enum UIMode
		{
			GREED,
		}

		/// <summary>
		/// Shows the tip, then reports it closed through callBack.
		/// </summary>
		public static void ShowMessageTipsPanel(UIMode mode, string content, Action<bool> callBack)
		{
			Log.i("[MessageTipsPanel] " + content);
			callBack(true);
		}
	}

	public class AchievementUnlockPanel
	{
		public static void ShowAchievementUnlockPanel(TDAchievement data)
		{
			Log.i("[AchievementUnlockPanel] " + data.title);
		}
	}
}
