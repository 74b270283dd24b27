/*
 * Measures how long the frog has been eating without a break. The measure is recomputed on each
 * OnFrogEventOver whose newest timeline event is eating, and an achievement passes once that run
 * reaches its condition1, given in seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class ContinuousEatProcess : AbstractAchievementProcess
    {
        private long m_Durtion;
        public long continueEat
        {
            get
            {
                return m_Durtion;
            }
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            // condition1 is in seconds and the run in ticks: for condition1 = 3600 the run needs
            // 3600 * 10,000,000 = 36,000,000,000 ticks.
            return this.continueEat >= data.condition1 * TimeSpan.TicksPerSecond;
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
            if (frogEvent == null || frogEvent.GetFrogState() != FrogState.Eating)
            {
                return;
            }

            List<FrogEvent> list = DataClassHandler<FrogInfo>.data.GetTimeEventList();
            // Cleared first, so an empty list leaves a zero run.
            m_Durtion = 0;
            if (list.Count == 0)
            {
                return;
            }
            // Example: A not eating ends at 100, B eating 100 to 200, C eating 200 to 300. i=2
            // gives 300-200, i=1 gives 300-100, i=0 breaks with 300-100, so the run is 200 ticks.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].GetFrogState() != FrogState.Eating)
                {
                    // Measures from the end of the last non-eating event to the end of the newest
                    // event. If every event is eating, the run starts where the first event begins.
                    m_Durtion = list[list.Count - 1].GetEndTime() - list[i].GetEndTime();
                    break;
                }
                m_Durtion = list[list.Count - 1].GetEndTime() - list[i].GetBeginTime();
            }

            CheckAllAchievements();
        }
    }
}
