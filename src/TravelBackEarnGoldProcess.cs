/*
 * Passes an achievement once the largest gold amount reported by OnBackEarnGoldChange reaches its
 * condition1. The handler reads the amount from the first argument, which must be a boxed int, and
 * checks only when it beats the previous largest.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class TravelBackEarnGoldProcess : AbstractAchievementProcess
    {
        private int m_Precheker;
        private int m_EarnGoldCount;

        public int highestBackMoney
        {
            get
            {
                return m_EarnGoldCount;
            }
        }

        protected override bool CheckAchievement(TDAchievement data)
        {
            return highestBackMoney >= data.condition1;
        }

        protected override void LoadTrigger()
        {
            EventSystem.S.Register(EventID.OnBackEarnGoldChange, OnValueChange);
        }

        protected override void UnLoadTrigger()
        {
            EventSystem.S.UnRegister(EventID.OnBackEarnGoldChange, OnValueChange);
        }

        private void OnValueChange(int key, params object[] param)
        {
            if (param == null)
            {
                return;
            }
            int gold = (int)param[0];
            // Starts from 0, so only positive amounts count; after 30, a report of 20 or 30 is
            // ignored and 45 triggers a check.
            if (gold <= m_Precheker)
            {
                return;
            }
            m_Precheker = gold;
            m_EarnGoldCount = gold;
            CheckAllAchievements();
        }
    }
}
