/*
 * Saves PlayerPrefs to disk whenever the application loses focus, after an empty load step at
 * start. The nested HighRecordInt keeps a PlayerPrefs-backed integer that only rises and sends its
 * event on each rise; its own FlushData only stages the value in PlayerPrefs, which reaches disk
 * on the module's next FlushData.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class DatabaseModule : AbstractModule
    {
        public override void OnComStart()
        {
            LoadData();

            EventSystem.S.Register(EngineEventID.OnApplicationFocusChange, OnApplicationFocusChange);
        }

        private void OnApplicationFocusChange(int key, params object[] args)
        {
            // The first argument carries the new focus state as a boxed bool.
            bool focus = (bool)args[0];
            if (!focus)
            {
                FlushData();
            }
        }

        public void FlushData()
        {
            PlayerPrefs.Save();
        }

        public void DeleteData()
        {

        }

        private void LoadData()
        {

        }

        public class HighRecordInt
        {
            private string m_RecordKey;
            private EventID m_EventID;
            private int m_Value;

            public HighRecordInt(string key, EventID eventID)
            {
                m_RecordKey = key;
                m_EventID = eventID;
                LoadData();
            }

            public int value
            {
                get
                {
                    return m_Value;
                }
                set
                {
                    // Equal or lower values are ignored and fire no event: from 10, setting 8 or
                    // 10 does nothing, while 12 is stored and sends m_EventID.
                    if (m_Value >= value)
                    {
                        return;
                    }
                    m_Value = value;
                    EventSystem.S.Send(m_EventID);
                }
            }

            public void LoadData()
            {
                // A missing key reads as 0.
                m_Value = PlayerPrefs.GetInt(m_RecordKey, 0);
            }

            public void FlushData()
            {
                PlayerPrefs.SetInt(m_RecordKey, m_Value);
            }

            public void Reset()
            {
                // Only the in-memory value changes; the stored value stays until the next
                // FlushData writes the 0.
                m_Value = 0;
            }
        }
    }
}
