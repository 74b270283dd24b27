/*
 * Advances a timeline to the current time through delegates set by the caller. Simulation creates
 * the first event when the timeline is empty; otherwise it can force the last event to end now and
 * passes that event to DoSimulation. DoSimulation reports a passed begin time, finishes an ended
 * event, then appends a follow-on event and repeats on it until an event is still running or none
 * is created. The first-event, random-event, begin and finish delegates are called without null
 * checks and must be set first; onFakeSimulate is optional.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class TimeLineHandler
    {
        public CreateFirstTimeLineEvent onCreateFirstTimeLineEvent;

        public CreateRandomTimeLineEvent onCreateRandomTimeLineEvent;

        public OnTimePastTimeLineEvent onTimePastBeginTimeEvent;

        public OnTimePastTimeLineEvent onTimeEventNeedFinish;

        public OnFakeSimulate onFakeSimulate;

        protected ITimeLine m_TimeLine;

        public TimeLineHandler(ITimeLine timeLine)
        {
            this.m_TimeLine = timeLine;
        }

        public bool Simulation(bool force)
        {
            ITimeLineEvent lastTimeLineEvent = this.m_TimeLine.GetLastTimeLineEvent();
            if (lastTimeLineEvent == null)
            {
                // An empty timeline gets one event at the current tick and is not simulated
                // further in this call.
                ITimeLineEvent timeLineEvent = this.onCreateFirstTimeLineEvent(DateTime.Now.Ticks);
                if (timeLineEvent != null)
                {
                    this.m_TimeLine.AddTimeLineEvent(timeLineEvent);
                    return true;
                }
                return false;
            }
            else
            {
                if (force)
                {
                    if (this.onFakeSimulate != null)
                    {
                        this.onFakeSimulate(lastTimeLineEvent);
                    }
                    // Ending 100 ticks, or 10 microseconds, before the clock read lets
                    // DoSimulation, which reads the clock again, treat the event as over and move
                    // on to the next one.
                    lastTimeLineEvent.SetEndTime(DateTime.Now.Ticks - 100L);
                }
                return this.DoSimulation(DateTime.Now.Ticks, lastTimeLineEvent);
            }
        }

        protected bool DoSimulation(long currentTick, ITimeLineEvent timeEvent)
        {
            if (timeEvent == null)
            {
                return false;
            }
            // An event that has not begun yet is left alone and false is returned.
            if (currentTick >= timeEvent.GetBeginTime())
            {
                this.onTimePastBeginTimeEvent(currentTick, timeEvent);
                if (currentTick >= timeEvent.GetEndTime())
                {
                    if (!timeEvent.GetIsFinish())
                    {
                        this.onTimeEventNeedFinish(currentTick, timeEvent);
                    }
                    // Each follow-on begins one tick after the previous end. Five hours behind
                    // with two-hour events, this adds events ending near +2h, +4h and +6h,
                    // stopping at the third because it ends after currentTick.
                    ITimeLineEvent timeLineEvent = this.onCreateRandomTimeLineEvent(timeEvent.GetEndTime() + 1L);
                    if (timeLineEvent != null)
                    {
                        this.m_TimeLine.AddTimeLineEvent(timeLineEvent);
                        this.DoSimulation(currentTick, timeLineEvent);
                    }
                    // The recursive result is ignored; true means only that the given event has
                    // ended.
                    return true;
                }
            }
            return false;
        }

        public delegate ITimeLineEvent CreateFirstTimeLineEvent(long ticks);

        public delegate ITimeLineEvent CreateRandomTimeLineEvent(long ticks);

        public delegate void OnTimePastTimeLineEvent(long currentTick, ITimeLineEvent timeEvent);

        public delegate void OnFakeSimulate(ITimeLineEvent timeEvent);
    }
}
