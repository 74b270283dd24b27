/*
 * Tracks one achievement type. SetData binds a table row and its ordered achievement list.
 * StartTrack lets a subclass subscribe to game events through LoadTrigger, and the subclass's
 * handler calls CheckAllAchievements, which asks CheckAchievement about each tracking achievement
 * in list order. A passing achievement is marked COMPLATE, announced, then rewarded and marked
 * FINISH at once; when nothing below COMPLATE remains, UnLoadTrigger lets the subclass
 * unsubscribe. State tests rely on the numeric order of AchievementState values, and SetData must
 * run before any other member.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;
using System;

namespace SydaTia.Game
{
    public class AbstractAchievementProcess : IAchievementProcess
    {
        protected TDAchievementType m_Data;
        /// <summary>
        /// Ordered as the type row returns it; this order decides which achievement is checked next
        /// and which one GetFirstActiveAchievement picks.
        /// </summary>
        protected List<TDAchievement> m_Achievements;

        public int achievementTypeID
        {
            get
            {
                return m_Data.id;
            }
        }

        public void SetData(TDAchievementType data)
        {
            m_Data = data;
            m_Achievements = m_Data.GetAchievements();
        }

        public void StartTrack()
        {
            // Nothing is subscribed when the list is empty or every achievement is already
            // COMPLATE or beyond.
            if (!CheckNeedTrigger())
            {
                return;
            }
            LoadTrigger();
        }

        public void GetAchievementReward(TDAchievement data)
        {
            // Only a COMPLATE achievement can be rewarded, so a second call on a FINISH one just
            // logs a warning.
            if (data.state != AchievementState.COMPLATE)
            {
                Log.w("Archevement can not get reward.");
                return;
            }

            try
            {
                // If the reward step throws, the state stays COMPLATE and no finish event is sent;
                // the exception is only logged.
                AchievementModule.S.ProcessArchevementReward(data);
                data.state = AchievementState.FINISH;
                EventSystem.S.Send(EngineEventID.OnAchievementFinish, data);
            }
            catch (Exception e)
            {
                Log.e(e);
            }        
        }

        /// <summary>
        /// Returns the earliest achievement not yet FINISH; when all are FINISH the last one is
        /// returned instead, so the list must hold at least one entry.
        /// </summary>
        public TDAchievement GetFirstActiveAchievement()
        {
            for (int i = 0; i < m_Achievements.Count; i++)
            {
                if (m_Achievements[i].state < AchievementState.FINISH)
                    return m_Achievements[i];
            }

            return m_Achievements[m_Achievements.Count - 1];
        }

        public bool CheckHasFinishAbleAchievement()
        {
            TDAchievement data = GetFirstActiveAchievement();
            // True only when the earliest unfinished achievement is COMPLATE; a COMPLATE entry
            // behind a still tracking one is not reported.
            return data.state == AchievementState.COMPLATE;
        }

        protected bool CheckNeedTrigger()
        {
            if (m_Achievements == null || m_Achievements.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < m_Achievements.Count; i++)
            {
                if (m_Achievements[i].state < AchievementState.COMPLATE)
                {
                    return true;
                }
            }

            return false;
        }

        protected void CheckAllAchievements()
        {
            bool getOne = false;
            try
            {
                for (int i = 0; i < m_Achievements.Count; i++)
                {
                    // Other states are skipped, but the first tracking entry that fails ends the
                    // scan, so unlocks follow list order: with [FINISH, TRACKING that fails,
                    // TRACKING] the third entry is never checked.
                    if (m_Achievements[i].state == AchievementState.TRACKING)
                    {
                        if (CheckAchievement(m_Achievements[i]))
                        {
                            m_Achievements[i].state = AchievementState.COMPLATE;
                            EventSystem.S.Send(EngineEventID.OnAchievementComplate, m_Achievements[i]);
                            // Rewarding inline moves the entry on to FINISH within the same scan.
                            GetAchievementReward(m_Achievements[i]);
                            getOne = true;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.e(e);
            }

            // Unsubscribes only when this scan unlocked something and nothing below COMPLATE is
            // left; this test also runs after a caught exception.
            if (getOne && !CheckNeedTrigger())
            {
                UnLoadTrigger();
            }
        }

        /// <summary>
        /// Never passes by default; subclasses compare their own measure with the achievement's
        /// conditions.
        /// </summary>
        protected virtual bool CheckAchievement(TDAchievement data)
        {
            return false;
        }

        protected virtual void LoadTrigger()
        {

        }

        protected virtual void UnLoadTrigger()
        {

        }
    }
}
