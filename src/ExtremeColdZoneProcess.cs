/*
 * Passes an achievement once the journey's coldest temperature is at or below its condition1, so
 * -25 passes a condition of -20. The handler checks only when the coldest value falls below the
 * last one seen.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class ExtremeColdZoneProcess : AbstractAchievementProcess
    {
        /// <summary>
        /// Starts at 0, so no check runs until the coldest temperature drops below 0.
        /// </summary>
        private int m_Precheker;

        public int coldestTrip
        {
            get
            {
                return DataClassHandler<JournayInfo>.data.GetColdestTemperature();
            }
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            return coldestTrip <= data.condition1;
        }

        protected override void LoadTrigger()
        {
            EventSystem.S.Register(EventID.OnColdestTemChange, OnValueChange);
        }

        protected override void UnLoadTrigger()
        {
            EventSystem.S.UnRegister(EventID.OnColdestTemChange, OnValueChange);
        }

        private void OnValueChange(int key, params object[] param)
        {
            int trip = coldestTrip;
            if (trip >= m_Precheker)
            {
                return;
            }
            m_Precheker = trip;
            CheckAllAchievements();
        }
    }
}
