/*
 * Owns one achievement process per row of the achievement type table. On singleton init it first
 * registers a creator for each process class, keyed by class name, then asks the factory for a
 * process per row by the row's process name; reversing these steps would leave every slot null.
 * StartTrack and CheckHasFinishAbleAchievement walk the resulting array and expect it to be
 * filled, and Init subscribes the handler that shows the unlock panel and adds the achievement's
 * title.
 */
using UnityEngine;
using Qarth;
using System;

namespace SydaTia.Game
{
    public class AchievementModule : TSingleton<AchievementModule>
    {
        /// <summary>
        /// Indexed like TDAchievementTypeTable.dataList; a slot stays null when its row names no
        /// registered process.
        /// </summary>
        protected AbstractAchievementProcess[] m_ProcessList;

        public AchievementModule() { }

        public void Init()
        {
            EventSystem.S.Register<EngineEventID>(EngineEventID.OnAchievementComplate, OnArchevementComplate);
        }

        public override void OnSingletonInit()
        {
            InitProcessFactory();
            LoadArchevementProcess();
        }

        public AbstractAchievementProcess GetProcessByType(int id)
        {
            if (m_ProcessList == null)
            {
                return null;
            }

            // Searches from the end, so when two rows share an id the later row's process is
            // returned; null before loading or when no id matches.
            for (int i = m_ProcessList.Length - 1; i >= 0; i--)
            {
                if (m_ProcessList[i] != null && m_ProcessList[i].achievementTypeID == id)
                {
                    return m_ProcessList[i];
                }
            }

            return null;
        }

        public void StartTrack()
        {
            for (int i = 0; i < m_ProcessList.Length; i++)
            {
                if (m_ProcessList[i] != null)
                {
                    m_ProcessList[i].StartTrack();
                }
            }
        }

        /// <summary>
        /// Skips the empty slots of table rows with an unregistered process name, like StartTrack.
        /// </summary>
        public bool CheckHasFinishAbleAchievement()
        {
            for (int i = 0; i < m_ProcessList.Length; i++)
            {
                if (m_ProcessList[i] != null && m_ProcessList[i].CheckHasFinishAbleAchievement())
                {
                    return true;
                }
            }
            return false;
        }

        public void ProcessArchevementReward(TDAchievement data)
        {
        }

        protected void InitProcessFactory()
        {
            RegisterProcess(typeof(ContinuousEatProcess));
            RegisterProcess(typeof(ContinuousHandWorkProcess));
            RegisterProcess(typeof(ContinuousReadProcess));
            RegisterProcess(typeof(ContinuousSleepProcess));
            RegisterProcess(typeof(ContinuousWriteProcess));
            RegisterProcess(typeof(ExtremeColdZoneProcess));
            RegisterProcess(typeof(HottestProcess));
            RegisterProcess(typeof(HumanismProcess));
            RegisterProcess(typeof(IslandTravelerProcess));
            RegisterProcess(typeof(LongTripProcess));
            RegisterProcess(typeof(MountainProcess));
            RegisterProcess(typeof(TravelBackEarnGoldProcess));
            RegisterProcess(typeof(RandomProcess));
            RegisterProcess(typeof(TravelSpecificProcess));
            RegisterProcess(typeof(CurrentTimeDoProcess));
        }

        protected void LoadArchevementProcess()
        {
            int count = TDAchievementTypeTable.count;
            m_ProcessList = new AbstractAchievementProcess[count];

            for (int i = 0; i < count; i++)
            {
                // Each row gets a new instance, so two rows naming the same class get separate
                // processes with their own data.
                AbstractAchievementProcess process = AchievementProcessFactory.S.Create(TDAchievementTypeTable.dataList[i].process);
                if (process == null)
                {
                    Log.w("Not Find Achievement Process:" + TDAchievementTypeTable.dataList[i].process);
                    continue;
                }

                m_ProcessList[i] = process;
                process.SetData(TDAchievementTypeTable.dataList[i]);
            }
        }

        public void RegisterProcess(Type type)
        {
            // Creation goes through the public parameterless constructor; a class without one is
            // skipped here and its rows later log the not-found warning.
            var constructorInfo = type.GetConstructor(Type.EmptyTypes);
            if (constructorInfo == null)
                return;

            // The key is the bare class name, which must equal a row's process string exactly.
            AchievementProcessFactory.S.RegisterCreator(type.Name, () => {
                return constructorInfo.Invoke(null) as AbstractAchievementProcess;
            });
        }

        private void OnArchevementComplate(int key, params object[] args)
        {
            // Expects the completed TDAchievement as the first argument, as
            // AbstractAchievementProcess sends it.
            TDAchievement data = args[0] as TDAchievement;
            AchievementUnlockPanel.ShowAchievementUnlockPanel(data);
            DataClassHandler<JournayInfo>.data.AddTitle(data.title);
        }
    }
}
