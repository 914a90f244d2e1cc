using System.Collections.Generic;
using UnityEngine;

namespace BRITEVEX.Achievement
{
    /// <summary>
    /// Singleton holding the achievements (listAchievements, set from data) and the player's state
    /// per achievement, by list position: levelAchievement counts the levels claimed,
    /// valueReallyAchievement the progress, and achievenment3Close the last three claimed.
    /// </summary>
    public class AchievementManager : MonoBehaviour
    {
        public static AchievementManager ins;
        public List<AchievementContainer> listAchievements;
        public int[] levelAchievement;
        public int[] valueReallyAchievement;
        public int[] achievenment3Close;

        void Awake()
        {
            if (ins == null)
            {
                ins = this;
            }
            else Destroy(gameObject);
            // Allocated here, before Perloader.Start loads the save into them by index. Both
            // per-achievement arrays have the list's length, as the save layout expects.
            levelAchievement = new int[listAchievements.Count];
            valueReallyAchievement = new int[listAchievements.Count];
            achievenment3Close = new int[3];
        }
    }
}
