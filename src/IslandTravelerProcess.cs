/*
 * On each OnFrogEventOver whose newest event is travelling, counts how many of the most recent
 * sceneries in a row have an island value of at least 50. An achievement passes once that count
 * reaches its condition1.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class IslandTravelerProcess : AbstractAchievementProcess
    {
        private int m_Count;
        public int continueIsland
        {
            get
            {
                return m_Count;
            }
            // Writable from outside, but the next qualifying event recounts it from 0.
            set
            {
                m_Count = value;
            }
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            return this.continueIsland >= data.condition1;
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
            if (frogEvent == null || frogEvent.GetFrogState() != FrogState.Traveling)
            {
                return;
            }
            List<SceneryInfo> scenery = DataClassHandler<JournayInfo>.data.GetLastScenery();
            // A newest scenery below 50 returns before the reset, leaving the old count; the
            // scenery list must hold at least one entry.
            if (TDSceneryTable.GetData(scenery[scenery.Count - 1].GetSceneryID()).island < 50)
            {
                return;
            }
            m_Count = 0;
            // Island values 90, 20, 55, 60, oldest first, give a count of 2: 60 and 55, with the
            // scan stopping at 20.
            for (int i = scenery.Count - 1; i >= 0; i--)
            {
                if (TDSceneryTable.GetData(scenery[i].GetSceneryID()).island < 50)
                {
                    break;
                }
                m_Count++;
            }

            CheckAllAchievements();
        }
    }
}
