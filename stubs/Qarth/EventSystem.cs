// Stand-in for the Qarth framework's event system: handlers keyed by an enum value, so that equal
// numbers of two enums (the game's EventID, the framework's EngineEventID) never meet.
using System;
using System.Collections.Generic;

namespace Qarth
{
	public delegate void OnEvent(int key, params object[] param);

	public enum EngineEventID
	{
		OnApplicationFocusChange,
		OnAchievementComplate,
		OnAchievementFinish,
	}

	public class EventSystem : TSingleton<EventSystem>
	{
		private Dictionary<Enum, OnEvent> m_Handlers = new Dictionary<Enum, OnEvent>();

		public void Register<T>(T key, OnEvent fun) where T : Enum
		{
			OnEvent handlers;
			m_Handlers.TryGetValue(key, out handlers);
			m_Handlers[key] = handlers + fun;
		}

		public void UnRegister<T>(T key, OnEvent fun) where T : Enum
		{
			OnEvent handlers;
			if (m_Handlers.TryGetValue(key, out handlers))
			{
				m_Handlers[key] = handlers - fun;
			}
		}

		/// <summary>
		/// Calls the handlers registered when the send began, so a handler may unregister itself.
		/// </summary>
		public void Send<T>(T key, params object[] param) where T : Enum
		{
			OnEvent handlers;
			if (m_Handlers.TryGetValue(key, out handlers) && handlers != null)
			{
				handlers(Convert.ToInt32(key), param);
			}
		}
	}
}
