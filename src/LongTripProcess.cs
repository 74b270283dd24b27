/*
 * Passes an achievement once the journey's longest distance reaches its condition1. The handler
 * checks only when that distance grows past the last value seen.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class LongTripProcess : AbstractAchievementProcess
    {
        /// <summary>
        /// Starts at 0, so only a positive distance leads to a check; after 120, another 120 is
        /// ignored and 150 checks again.
        /// </summary>
        private int m_Precheker;

        public int longestTrip
        {
            get
            {
                return DataClassHandler<JournayInfo>.data.GetLongestDistance();
            }
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            return longestTrip >= data.condition1;
        }

        protected override void LoadTrigger()
        {
            EventSystem.S.Register(EventID.OnLongestDistanceChange, OnValueChange);
        }

        protected override void UnLoadTrigger()
        {
            EventSystem.S.UnRegister(EventID.OnLongestDistanceChange, OnValueChange);
        }

        private void OnValueChange(int key, params object[] param)
        {
            int trip = longestTrip;
            if (trip <= m_Precheker)
            {
                return;
            }
            m_Precheker = trip;
            CheckAllAchievements();
        }
    }
}
