/*
 * Measures the frog's current unbroken run of writing events. The run is recomputed on each
 * OnFrogEventOver whose newest timeline event is writing, and an achievement passes once the run
 * reaches its condition1, expressed in seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class ContinuousWriteProcess : AbstractAchievementProcess
    {
        private long m_Durtion;
        public long continueWrite
        {
            get
            {
                return m_Durtion;
            }
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            // Seconds are turned into ticks: condition1 = 900 needs 9,000,000,000 ticks.
            return this.continueWrite >= data.condition1 * TimeSpan.TicksPerSecond;
        }

        protected override void LoadTrigger()
        {
            EventSystem.S.Register(EventID.OnFrogEventOver, OnValueChange);
        }

        protected override void UnLoadTrigger()
        {
            EventSystem.S.UnRegister(EventID.OnFrogEventOver, OnValueChange);
        }

        private void OnValueChange(int key, params object[] param)
        {
            FrogEvent frogEvent = DataClassHandler<FrogInfo>.data.GetLastTimeLineEvent() as FrogEvent;
            if (frogEvent == null || frogEvent.GetFrogState() != FrogState.Writting)
            {
                return;
            }

            List<FrogEvent> list = DataClassHandler<FrogInfo>.data.GetTimeEventList();
            // Cleared before the walk, so an empty list leaves 0.
            m_Durtion = 0;
            if (list.Count == 0)
            {
                return;
            }
            // Example: writing 20 to 50 follows a non-writing event ending at 20; i=1 gives 50-20,
            // then i=0 breaks with 50-20, so the run is 30 ticks.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].GetFrogState() != FrogState.Writting)
                {
                    // Runs from the end of the last non-writing event to the end of the newest
                    // event. If every event is writing, the run starts where the first event begins.
                    m_Durtion = list[list.Count - 1].GetEndTime() - list[i].GetEndTime();
                    break;
                }
                m_Durtion = list[list.Count - 1].GetEndTime() - list[i].GetBeginTime();
            }

            CheckAllAchievements();
        }
    }
}
