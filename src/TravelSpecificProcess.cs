/*
 * On each OnTravelBack whose first argument matches condition1 of the type's first achievement,
 * checks the tracking achievements. One passes when the newest frog event's state equals its
 * condition1 and a random draw hits condition2 / 2.
 */
using UnityEngine;
using Qarth;
using System;

namespace SydaTia.Game
{
    public class TravelSpecificProcess : AbstractAchievementProcess
    {
        public int GetRandomIndex(int max)
        {
            return RandomHelper.Range(0, max);
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            FrogEvent frogEvent = DataClassHandler<FrogInfo>.data.GetLastTimeLineEvent() as FrogEvent;
            if (frogEvent == null || (int)frogEvent.GetFrogState() != data.condition1)
            {
                return false;
            }

            // For condition2 = 4 the draw from RandomHelper.Range(0, 4) must be 2.
            return GetRandomIndex(data.condition2) == data.condition2 / 2;
        }

        protected override void LoadTrigger()
        {
            EventSystem.S.Register(EventID.OnTravelBack, OnValueChange);
        }

        protected override void UnLoadTrigger()
        {
            EventSystem.S.UnRegister(EventID.OnTravelBack, OnValueChange);
        }

        private void OnValueChange(int key, params object[] param)
        {
            if (param == null)
            {
                return;
            }

            // Filters on the first achievement only; the argument must be a boxed int, and the
            // list has entries here because StartTrack subscribes only when it is non-empty.
            if(m_Achievements[0].condition1 != (int)param[0])
            {
                return;
            }

            CheckAllAchievements();
        }
    }
}
