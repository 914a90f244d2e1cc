namespace BRITEVEX.Achievement
{
    /// <summary>
    /// The achievements by their position in AchievementManager.listAchievements (data/achievements.json),
    /// used as indexes into valueReallyAchievement.
    /// </summary>
    public enum Achievementype
    {
        TotalGameWon,
        TotalGamePlayed,
        TotalEnemyKill,
        EnemyKillHard,
        EnemyKillCrazy,
        TotalBossKill,
        BossKillHard,
        BossKillCrazy,
        KillWeapon1,
        KillWeapon2,
        KillCritical,
        TotalKnockback,
        TotalCombo,
        TotalGold,
        TotalMission
    }
}
