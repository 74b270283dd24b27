/*
 * Gives tracking achievements a random chance on every OnFrogEventOver whose newest timeline event
 * is travelling.
 */
using UnityEngine;
using Qarth;
using System;

namespace SydaTia.Game
{
    public class RandomProcess : AbstractAchievementProcess
    {
        public int GetRandomIndex(int max)
        {
            return RandomHelper.Range(0, max);
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            // Passes when RandomHelper.Range(0, condition1) equals condition1 / 2 in integer
            // division: 5 for condition1 = 10, 3 for 7. A failed check ends the scan, so only the
            // first tracking achievement is rolled per event.
            return GetRandomIndex(data.condition1) == data.condition1/2;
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

            CheckAllAchievements();
        }
    }
}
