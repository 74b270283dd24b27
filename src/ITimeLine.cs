/*
 * A time line of events with begin and end times, read from its last.
 */
namespace SydaTia.Game
{
	public interface ITimeLine
	{
		ITimeLineEvent GetLastTimeLineEvent();

		void AddTimeLineEvent(ITimeLineEvent data);
	}

	public interface ITimeLineEvent
	{
		long GetBeginTime();

		long GetEndTime();

		void SetEndTime(long data);

		bool GetIsFinish();
	}
}
