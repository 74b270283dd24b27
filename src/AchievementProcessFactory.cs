/*
 * Maps process names to creator delegates, and Create builds a new process from a name on each
 * call.
 */
using System.Collections.Generic;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class AchievementProcessFactory : TSingleton<AchievementProcessFactory>
    {
        public delegate AbstractAchievementProcess AchievementProcessCreator();

        private Dictionary<string, AchievementProcessCreator> m_CreatorMap = new Dictionary<string, AchievementProcessCreator>();

        public void RegisterCreator(string name, AchievementProcessCreator creator)
        {
            // The first creator registered for a name is kept; later ones only log a warning.
            if (m_CreatorMap.ContainsKey(name))
            {
                Log.w("Already Add Creator for :" + name);
                return;
            }
            m_CreatorMap.Add(name, creator);
        }

        public AbstractAchievementProcess Create(string name)
        {
            AchievementProcessCreator creator = null;

            if (m_CreatorMap.TryGetValue(name, out creator))
            {
                return creator();
            }
            // Unknown names yield null, which AchievementModule logs and skips.
            return null;
        }
    }
}
