/*
 * On each OnFrogEventOver, keeps the newest timeline event and checks achievements only when that
 * event began at night. An achievement passes when its condition2 equals the event's FrogState as
 * an integer.
 */
using UnityEngine;
using Qarth;
using System;

namespace SydaTia.Game
{
    public class CurrentTimeDoProcess : AbstractAchievementProcess
    {
        /// <summary>
        /// Set by the handler before CheckAllAchievements, so CheckAchievement sees the event that
        /// triggered the check.
        /// </summary>
        private FrogEvent frogEvent;

        protected override bool CheckAchievement(TDAchievement data)
        {
            if (frogEvent == null)
            {
                return false;
            }
            return data.condition2 == (int)frogEvent.GetFrogState();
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
            frogEvent = DataClassHandler<FrogInfo>.data.GetLastTimeLineEvent() as FrogEvent;
            if (frogEvent == null)
            {
                return;
            }

            if (CheckIsEvening(frogEvent.GetBeginTime()))
            {
                CheckAllAchievements();
            }
        }

        private bool CheckIsEvening(long timeTrick)
        {
            int hour = new DateTime(timeTrick).Hour;
            // Hours 20 through 6 count, so a begin time at 06:30 gives hour 6 and passes, while
            // 07:00 gives hour 7 and does not.
            return hour >= 20 || hour <= 6;
        }
    }
}
