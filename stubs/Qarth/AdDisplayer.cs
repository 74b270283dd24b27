// Stand-in for the Qarth framework's ad service, which is not rebuilt: no ad can be shown here,
// so Show tells the callback that none was shown and none rewarded.
using System;

namespace Qarth
{
	public class AdDisplayer
	{
		private string m_FirstADName;
		private Action<bool, bool, string> m_OnAdShowResult;

		public static AdDisplayer Builder()
		{
			return new AdDisplayer();
		}

		public AdDisplayer SetFirstADName(string name)
		{
			m_FirstADName = name;
			return this;
		}

		public AdDisplayer SetAlternativeAdName(string name)
		{
			return this;
		}

		public AdDisplayer SetMaxWaitTime(float seconds)
		{
			return this;
		}

		public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, string> callback)
		{
			m_OnAdShowResult = callback;
			return this;
		}

		public void Show()
		{
			m_OnAdShowResult(false, false, m_FirstADName);
		}
	}
}
