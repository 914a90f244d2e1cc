using UnityEngine;

namespace BRITEVEX.Contans
{
    public static class CONSTANTS
    {
        /// <summary>
        /// Exp needed to pass each rank, read as ExpLevel[level - 1]: rank 1 reads index 0. One
        /// entry per rank of Perloader.AddRank (19).
        /// </summary>
        public static int[] ExpLevel = new int[19] { 300, 600, 1000, 1500, 2200, 3000, 4000, 5200, 6600, 8200, 10000, 12000, 14500, 17000, 20000, 23500, 27500, 32000, 37000 };

        /// <summary>
        /// The ranks' names, read as NameLevel[level - 1], one per rank of Perloader.AddRank.
        /// </summary>
        public static string[] NameLevel = new string[19] { "Recruit", "Private", "Private First Class", "Corporal", "Sergeant", "Staff Sergeant", "Sergeant First Class", "Master Sergeant", "Sergeant Major", "Warrant Officer", "Second Lieutenant", "First Lieutenant", "Captain", "Major", "Lieutenant Colonel", "Colonel", "Brigadier General", "Major General", "General" };

        /// <summary>
        /// In this order: the code compares (diff > maxDiff) and indexes toggles by (int)diff.
        /// </summary>
        public enum Difficulty { Normal, Hard, Crazy }

        /// <summary>
        /// (int) indexes SpawnEnemyManager.enemyPertabs; values past 2 spawn outside the gate.
        /// </summary>
        public enum EnemyName { M1, M2, M3, M4, M5, M6, M7, B1, B3, B4, B10, E1, E2, E3, E4, E5, E7, T1, B5, B6, B7, B20, M1MiniBoss }

        /// <summary>
        /// How an enemy moves and is placed at its spawn (SpawnEnemyManager).
        /// </summary>
        public enum EnemyType { Ground, Melee, Range, Fly, Falling, Land, Tower }

        public enum TypeBeHitDown { Normal, Miniboss, Boss }

        /// <summary>
        /// The on-screen buttons (ButtonScripts) that BattleManager.OnClick takes.
        /// </summary>
        public enum ButtonType { Attack, Attack2, Jump, Flash, Skill1, Skill2, Skill3, Skill4, HpPotion, PowerPotion }

        /// <summary>
        /// The x of the left (_1) and right (_2) edge of the three sections of a level, one per
        /// checkpoint; enemies come in at these gates and the camera opens them in turn.
        /// </summary>
        public static Vector3 gate1_1 = new Vector3(-7, 0, 0), gate1_2 = new Vector3(7, 0, 0);
        public static Vector3 gate2_1 = new Vector3(7, 0, 0), gate2_2 = new Vector3(21, 0, 0);
        public static Vector3 gate3_1 = new Vector3(21, 0, 0), gate3_2 = new Vector3(35, 0, 0);

        /// <summary>
        /// Where pooled enemies wait out of sight.
        /// </summary>
        public static Vector3 SpawnHidePosition = new Vector3(-100, -100, 0);

        public static Vector3 One = Vector3.one, SubOne = new Vector3(-1, 1, 1);
        public static Vector3 TwoY = new Vector3(0, 2, 0);
        public static Vector3 halfOneX = new Vector3(0.5f, 0, 0), halfOneY = new Vector3(0, 0.5f, 0);
    }
}
