using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Passes an achievement once the journey's hottest temperature reaches its condition1. The
    /// handler checks only when the hottest value rises above the last one seen.
    /// </summary>
    public class HottestProcess : AbstractAchievementProcess
    {
        /// <summary>
        /// Starts at 0, so no check runs until the hottest temperature exceeds 0; after 35, a
        /// report of 35 again is ignored.
        /// </summary>
        private int m_Precheker;

        public int hottestTrip
        {
            get
            {
                return DataClassHandler<JournayInfo>.data.GetHottestTemperature();
            }
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            return hottestTrip >= data.condition1;
        }

        protected override void LoadTrigger()
        {
            EventSystem.S.Register(EventID.OnHottestTemChange, OnValueChange);
        }

        protected override void UnLoadTrigger()
        {
            EventSystem.S.UnRegister(EventID.OnHottestTemChange, OnValueChange);
        }

        private void OnValueChange(int key, params object[] param)
        {
            int trip = hottestTrip;
            if (trip <= m_Precheker)
            {
                return;
            }
            m_Precheker = trip;
            CheckAllAchievements();
        }
    }
}
