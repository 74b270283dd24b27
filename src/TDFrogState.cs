/*
 * Rows of frog states and frog messages, each looked up by state number.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TDFrogState
	{
		public int state;

		public int minStayTimeSecond;

		public int maxStayTimeSecond;

		public long minStayTimeTicks
		{
			// The int is widened to long before multiplying, so it cannot overflow; 3 seconds
			// gives 30,000,000 ticks.
			get { return minStayTimeSecond * TimeSpan.TicksPerSecond; }
		}
	}

	public class TDFrogStateTable : TDTable<TDFrogState>
	{
		public static TDFrogState GetData(int state)
		{
			// Null when no row has that state.
			return dataList.Find(data => data.state == state);
		}
	}

	public class TDFrogMessage
	{
		public int id;

		public int state;
	}

	public class TDFrogMessageTable : TDTable<TDFrogMessage>
	{
		/// <summary>
		/// A random message of that state, or null when it has none.
		/// </summary>
		public static TDFrogMessage GetRandomMessage(FrogState state)
		{
			List<TDFrogMessage> messages = dataList.FindAll(data => data.state == (int)state);
			if (messages.Count == 0)
			{
				return null;
			}
			// Range leaves out its max, so the index runs from 0 to Count - 1.
			return messages[RandomHelper.Range(0, messages.Count)];
		}
	}
}
