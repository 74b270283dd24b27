/*
 * Passes an achievement once the highest mountain recorded for the journey reaches its condition1.
 * The handler checks only when that height rises above the last value seen.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class MountainProcess : AbstractAchievementProcess
    {
        /// <summary>
        /// Starts at 0, so the first check needs a height above 0; repeating the same height sends
        /// no second check.
        /// </summary>
        private int m_Precheker;

        public int highestMountain
        {
            get
            {
                return DataClassHandler<JournayInfo>.data.GetHighestMountain();
            }
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            return highestMountain >= data.condition1;
        }

        protected override void LoadTrigger()
        {
            EventSystem.S.Register(EventID.OnMountainChange, OnValueChange);
        }

        protected override void UnLoadTrigger()
        {
            EventSystem.S.UnRegister(EventID.OnMountainChange, OnValueChange);
        }

        private void OnValueChange(int key, params object[] param)
        {
            int mountain = highestMountain;
            if (mountain <= m_Precheker)
            {
                return;
            }
            m_Precheker = mountain;
            CheckAllAchievements();
        }
    }
}
