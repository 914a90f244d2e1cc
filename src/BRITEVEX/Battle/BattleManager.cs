using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BRITEVEX.Achievement;
using BRITEVEX.Contans;
using BRITEVEX.DailyQuest;
using BRITEVEX.UI;
using BRITEVEX.UI.InGame;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BRITEVEX.Battle
{
    /// <summary>
    /// Runs a level: spawns the hero and each checkpoint's enemies on their schedule, opens the
    /// next section when a checkpoint is clear, keeps the counters, drives the HUD and the pools,
    /// takes the on-screen buttons and ends the level with the win or lose panel.
    /// </summary>
    public class BattleManager : MonoBehaviour
    {
        public static BattleManager ins;

        public UnitHeroObject heroPlayer;
        public bool isPlay;
        public int percentSpawn;
        public UnityEvent SpawnPlayer = new UnityEvent();
        public UnityEvent WhenEnemyDie = new UnityEvent();
        /// <summary>
        /// The animation speed of every unit (0 freezes them during a skill, 0.2 is the slow motion
        /// of a death); each UnitAnimation listens.
        /// </summary>
        public event UnityAction<float> OnSpeedAnimation;

        #region COUNTERS
        public int comboEnemy;
        public int maxCombo;
        public int countKnockback;
        public int countFlash;
        public int countBoosterUsed;
        public int killCritEnemy;
        public int killEnemyWeapon1;
        public int killEnemyWeapon2;
        public int allEnemy;
        public int allEnemyHard;
        public int allEnemyCrazy;
        public int enemyBoss;
        public int enemyBossHard;
        public int enemyBossCrazy;
        public int enemyM1;
        public int enemyM2;
        public int enemyM3;
        public int enemyM4;
        public int enemyM5;
        #endregion

        [SerializeField] private GameObject[] heroPrefabs;
        [SerializeField] private GameObject[] demonPrefabs;
        [SerializeField] private Vector3 heroPosition;
        /// <summary>
        /// The projectiles and effects that CreateProjectile and CreateVFX hand out by name.
        /// </summary>
        [SerializeField] private GameObject[] prefabs;
        [SerializeField] private GameObject coinPrefab;
        [SerializeField] private GameObject healthPrefab;
        [SerializeField] private CameraManager cameraManager;
        [SerializeField] private SoundBackGround soundBackGround;
        [SerializeField] private GameObject demonDie;

        #region HUD
        [SerializeField] private BarHealthExp barHitPoint;
        [SerializeField] private BarHealthExp barExp;
        [SerializeField] private BarHealthBoss barBoss;
        [SerializeField] private WhenBossScripts whenBoss;
        [SerializeField] private Text bulletText;
        [SerializeField] private GameObject backGroundRage;
        [SerializeField] private GameObject effectSkill;
        /// <summary>
        /// Cooldown covers of skills 1 to 4, the dash and the second weapon.
        /// </summary>
        [SerializeField] private Image[] coolDownFills;
        /// <summary>
        /// The buttons of skills 2 to 4, shown once the skill is learned.
        /// </summary>
        [SerializeField] private ButtonScripts[] skillButtons;
        /// <summary>
        /// The HP Potion and Power Potion buttons with their counts.
        /// </summary>
        [SerializeField] private ButtonScripts[] potionButtons;
        [SerializeField] private Text[] potionTexts;
        [SerializeField] private PanelComboText panelCombo;
        [SerializeField] private float timeResetCombo = 2f;
        [SerializeField] private PanelWin panelWin;
        [SerializeField] private PanelLose panelLose;
        [SerializeField] private PanelRevive panelRevive;
        [SerializeField] private TutorialInGame tutorialInGame;
        #endregion

        UnitHeroObject hero;
        UnitHeroObject demon;
        int checkPoint;
        float timeCheckPoint;
        List<SpawnInfomation> spawns;
        float timePlay;
        float timeCombo;
        bool isRevive;
        int countCoin;
        float[] coolDown = new float[6];
        float[] timeCoolDown = new float[6];

        void Awake()
        {
            ins = this;
        }

        void Start()
        {
            var lm = LevelManager.ins;
            if (lm.indexWorld == 2)
            {
                lm.ApplyCheckPoint2();
            }
            else
            {
                lm.ApplyCheckPoint();
            }
            lm.ApplyCoinLevel();
            percentSpawn = lm.percentSpawn;

            hero = Instantiate(heroPrefabs[Perloader.ins.indexHero], heroPosition, Quaternion.identity).GetComponent<UnitHeroObject>();
            heroPlayer = hero;
            hero.GetNumberSkillUnclock();
            for (int i = 0; i < skillButtons.Length; i++)
            {
                skillButtons[i].gameObject.SetActive(i + 2 <= hero.numberSkillUnlock);
            }
            SpawnPlayer.Invoke();

            // Boosters 2 to 5 were paid for in the level-start dialog and work all battle.
            int[] quests = { 0, 0, 18, 22, 19, 20 };
            for (int i = 2; i < quests.Length; i++)
            {
                if (lm.boosterCanUse[i])
                {
                    countBoosterUsed++;
                    DailyQuestManager.ins.valueReallyDialyQuest[quests[i]]++;
                }
            }
            ShowPotions();
            StartCheckPoint();
            if (Perloader.ins.Tutorials[2] == 0)
            {
                tutorialInGame.Show();
            }
            isPlay = true;
            StartCoroutine(LauchHud());
        }

        /// <summary>
        /// The bars wait one frame for the hero's Start to work out its stats.
        /// </summary>
        IEnumerator LauchHud()
        {
            yield return null;
            BarHitPoint();
            BarExpFristTime();
        }

        /// <summary>
        /// Nothing runs during the tutorial, a pause or while the hero is down: the spawn clock
        /// and the level time stand still.
        /// </summary>
        void Update()
        {
            if (!isPlay || Perloader.ins.Tutorials[2] == 0 || !heroPlayer.isAlive)
            {
                return;
            }
            timePlay += Time.deltaTime;
            timeCombo += Time.deltaTime;
            if (comboEnemy > 0 && timeCombo > timeResetCombo)
            {
                comboEnemy = 0;
                panelCombo.OffPanel();
            }
            for (int i = 0; i < coolDownFills.Length; i++)
            {
                if (i < 4)
                {
                    coolDownFills[i].fillAmount = SkillCoolDown(i);
                }
                else if (timeCoolDown[i] > 0f)
                {
                    timeCoolDown[i] -= Time.deltaTime;
                    coolDownFills[i].fillAmount = timeCoolDown[i] / coolDown[i];
                }
            }

            timeCheckPoint += Time.deltaTime;
            for (int i = 0; i < spawns.Count; i++)
            {
                if (spawns[i].time <= timeCheckPoint)
                {
                    // The last enemy of a checkpoint carries a health item.
                    SpawnEnemyManager.ins.SpawnEnemy(spawns[i].type, LevelManager.ins.diff, spawns[i].level, checkPoint + 1, spawns.Count == 1);
                    spawns.RemoveAt(i--);
                }
            }
            if (spawns.Count == 0 && SpawnEnemyManager.ins.IsNoEnemyAlive())
            {
                checkPoint++;
                if (checkPoint < LevelManager.ins.level.spawnLevel.Count)
                {
                    StartCheckPoint();
                }
                else
                {
                    Win();
                }
            }
        }

        /// <summary>
        /// Starts the current checkpoint's clock and lets the camera go to the end of its section.
        /// </summary>
        void StartCheckPoint()
        {
            spawns = new List<SpawnInfomation>(LevelManager.ins.level.spawnLevel[checkPoint].spawnCheckPoint);
            timeCheckPoint = 0f;
            cameraManager.SetClampX(CONSTANTS.gate1_1.x + 5f, GetPosGate().y - 5f);
        }

        /// <summary>
        /// The left (x) and right (y) edge of the current checkpoint's section.
        /// </summary>
        public Vector2 GetPosGate()
        {
            if (checkPoint == 0)
            {
                return new Vector2(CONSTANTS.gate1_1.x, CONSTANTS.gate1_2.x);
            }
            if (checkPoint == 1)
            {
                return new Vector2(CONSTANTS.gate2_1.x, CONSTANTS.gate2_2.x);
            }
            return new Vector2(CONSTANTS.gate3_1.x, CONSTANTS.gate3_2.x);
        }

        #region END
        void Win()
        {
            EndBattle();
            heroPlayer.Win();
            var p = Perloader.ins;
            var lm = LevelManager.ins;
            int time = (int)timePlay;
            var mission = p.missionInformations[lm.indexMap - 1];
            bool isMission2 = IsMissionDone(mission.Mission2, time);
            bool isMission3 = IsMissionDone(mission.Mission3, time);
            int diff = (int)lm.diff;
            // Each mission done gives its gems (as the level-start dialog shows them) and a skill point.
            int gold = mission.Gold1;
            int exp = mission.Exp1;
            int gem = mission.valueGem + diff + (isMission2 ? mission.valueGem + diff + 1 : 0) + (isMission3 ? mission.valueGem + diff + 2 : 0);
            int skillPoint = 1 + (isMission2 ? 1 : 0) + (isMission3 ? 1 : 0);

            // Stars: 1 cleared, 2 with mission 2, 3 with mission 3, 4 with both; a replay keeps
            // the missions done before.
            int[][] stars = lm.indexWorld == 2
                ? new[] { p.World2Mission_Normal, p.World2Mission_Hard, p.World2Mission_Crazy }
                : new[] { p.World1Mission_Normal, p.World1Mission_Hard, p.World1Mission_Crazy };
            int[] star = stars[diff];
            star[lm.indexMap - 1] = 1 + ((star[lm.indexMap - 1] > 0 ? star[lm.indexMap - 1] - 1 : 0) | (isMission2 ? 1 : 0) | (isMission3 ? 2 : 0));
            int[] best = lm.indexWorld == 2 ? p.World2_TimeBest : p.World1_TimeBest;
            int index = diff * 10 + lm.indexMap - 1;
            if (best[index] == 0 || time < best[index])
            {
                best[index] = time;
            }

            p.Exp += exp;
            p.ExpAll += exp;
            p.Gem += gem;
            p.SkillPoint += skillPoint;
            DailyQuestManager.ins.valueReallyDialyQuest[7]++;
            if (isMission2 && isMission3)
            {
                DailyQuestManager.ins.valueReallyDialyQuest[8]++;
            }
            var achievements = AchievementManager.ins.valueReallyAchievement;
            achievements[(int)Achievementype.TotalGameWon]++;
            achievements[(int)Achievementype.TotalGold] += gold;
            achievements[(int)Achievementype.TotalMission] += (isMission2 ? 1 : 0) + (isMission3 ? 1 : 0);
            panelWin.Show(time);
            panelWin.CompleteMission(isMission2, isMission3, gold, exp, gem, skillPoint, best[index], true);
        }

        /// <summary>
        /// Judges a mission by its text: the number in it is the time, hit point share or count
        /// to reach.
        /// </summary>
        bool IsMissionDone(string mission, int time)
        {
            var number = Regex.Match(mission, "[0-9]+");
            int n = number.Success ? int.Parse(number.Value) : 0;
            if (mission.Contains("sec")) return time <= n;
            if (mission.Contains("HP")) return heroPlayer.currenthitPoint * 100f > heroPlayer.maxhitPoint * n;
            if (mission.Contains("reviving")) return !isRevive;
            if (mission.Contains("Any Booster")) return countBoosterUsed > 0;
            if (mission.Contains("Combo")) return maxCombo >= n;
            if (mission.Contains("Flash")) return countFlash >= n;
            if (mission.Contains("Knockback")) return countKnockback >= n;
            if (mission.Contains("Critical Hits")) return killCritEnemy >= n;
            if (mission.Contains("Critical Booster")) return LevelManager.ins.boosterCanUse[5];
            if (mission.Contains("Damage Booster")) return LevelManager.ins.boosterCanUse[2];
            if (mission.Contains("Secondary Weapon")) return killEnemyWeapon2 >= n;
            return false;
        }

        /// <summary>
        /// Ends the battle once (win, loss or leaving it) and hands its counters to the daily
        /// quests and the achievements.
        /// </summary>
        void EndBattle()
        {
            if (!isPlay)
            {
                return;
            }
            isPlay = false;
            soundBackGround.StopSound();
            var dailyQuests = DailyQuestManager.ins.valueReallyDialyQuest;
            dailyQuests[0] += allEnemy;
            dailyQuests[1] += enemyM1;
            dailyQuests[2] += enemyM5;
            dailyQuests[3] += enemyM2;
            dailyQuests[4] += killEnemyWeapon1;
            dailyQuests[5] += killEnemyWeapon2;
            dailyQuests[9] += enemyM4;
            dailyQuests[10] += enemyBoss;
            var achievements = AchievementManager.ins.valueReallyAchievement;
            achievements[(int)Achievementype.TotalGamePlayed]++;
            achievements[(int)Achievementype.TotalEnemyKill] += allEnemy;
            achievements[(int)Achievementype.EnemyKillHard] += allEnemyHard;
            achievements[(int)Achievementype.EnemyKillCrazy] += allEnemyCrazy;
            achievements[(int)Achievementype.TotalBossKill] += enemyBoss;
            achievements[(int)Achievementype.BossKillHard] += enemyBossHard;
            achievements[(int)Achievementype.BossKillCrazy] += enemyBossCrazy;
            achievements[(int)Achievementype.KillWeapon1] += killEnemyWeapon1;
            achievements[(int)Achievementype.KillWeapon2] += killEnemyWeapon2;
            achievements[(int)Achievementype.KillCritical] += killCritEnemy;
            achievements[(int)Achievementype.TotalKnockback] += countKnockback;
            achievements[(int)Achievementype.TotalCombo] += maxCombo;
        }

        /// <summary>
        /// The hero's first death: the revive panel offers gold or a video.
        /// </summary>
        public void OnRevive()
        {
            panelRevive.Show();
        }

        public void Revive(bool isGold)
        {
            panelRevive.gameObject.SetActive(false);
            isRevive = true;
            heroPlayer.OnRevive(isGold);
        }

        public void ExitRevive()
        {
            Lose();
        }

        public void Lose()
        {
            EndBattle();
            panelLose.Show((int)timePlay);
        }

        /// <summary>
        /// Back to the menu, which opens on the map unless another screen was asked for.
        /// </summary>
        public void OnMenu()
        {
            EndBattle();
            if (Perloader.ins.screenFirst == ScreenFirst.Main)
            {
                Perloader.ins.screenFirst = ScreenFirst.Map;
            }
            LoadingPanel.ins.LoadLevel("Menu");
        }

        /// <summary>
        /// The boosters of the dialog were for one battle: a replay starts without them.
        /// </summary>
        public void PlayAgain()
        {
            EndBattle();
            LevelManager.ins.boosterCanUse = new bool[6];
            LoadingPanel.ins.LoadLevel("Battle");
        }

        public void PlayNext()
        {
            if (LevelManager.ins.indexMap < Perloader.ins.missionInformations.Count)
            {
                LevelManager.ins.indexMap++;
            }
            PlayAgain();
        }
        #endregion

        #region INPUT
        public void OnClick(CONSTANTS.ButtonType type, bool isDown)
        {
            if (!isPlay || Perloader.ins.Tutorials[2] == 0)
            {
                return;
            }
            switch (type)
            {
                case CONSTANTS.ButtonType.Attack:
                    if (isDown) heroPlayer.OnDownAttack(); else heroPlayer.OnUpAttack();
                    break;
                case CONSTANTS.ButtonType.Attack2:
                    if (isDown) heroPlayer.OnDownAttack2(); else heroPlayer.OnUpAttack2();
                    break;
            }
            if (!isDown)
            {
                return;
            }
            switch (type)
            {
                case CONSTANTS.ButtonType.Jump: heroPlayer.OnJump(); break;
                case CONSTANTS.ButtonType.Flash: heroPlayer.OnFlash(); break;
                case CONSTANTS.ButtonType.Skill1: heroPlayer.OnSkill1(); break;
                case CONSTANTS.ButtonType.Skill2: heroPlayer.OnSkill2(); break;
                case CONSTANTS.ButtonType.Skill3: heroPlayer.OnSkill3(); break;
                case CONSTANTS.ButtonType.Skill4: heroPlayer.OnSkill4(); break;
                case CONSTANTS.ButtonType.HpPotion: UsePotion(0, 21); break;
                case CONSTANTS.ButtonType.PowerPotion: UsePotion(1, 23); break;
            }
        }

        /// <summary>
        /// HP Potion (0) heals fully, Power Potion (1) starts the rage; each use takes one from
        /// the count and counts for its daily quest.
        /// </summary>
        void UsePotion(int booster, int quest)
        {
            if (Perloader.ins.CountBooster[booster] <= 0 || !heroPlayer.isAlive)
            {
                return;
            }
            Perloader.ins.CountBooster[booster]--;
            countBoosterUsed++;
            DailyQuestManager.ins.valueReallyDialyQuest[quest]++;
            if (booster == 0)
            {
                heroPlayer.AddHealth(1);
            }
            else
            {
                heroPlayer.OnRage();
            }
            ShowPotions();
        }

        /// <summary>
        /// A potion picked in the level-start dialog has its button, with the count left.
        /// </summary>
        void ShowPotions()
        {
            for (int i = 0; i < potionButtons.Length; i++)
            {
                potionButtons[i].gameObject.SetActive(LevelManager.ins.boosterCanUse[i]);
                potionTexts[i].text = Perloader.ins.CountBooster[i].ToString();
            }
        }
        #endregion

        #region HERO
        public void SpeedAnimation(float speed)
        {
            if (OnSpeedAnimation != null)
            {
                OnSpeedAnimation(speed);
            }
        }

        public void BarHitPoint()
        {
            barHitPoint.SetHitPointFristTime(heroPlayer.maxhitPoint);
            barHitPoint.OnHitPoint(heroPlayer.currenthitPoint);
        }

        public void BarExpFristTime()
        {
            barExp.SetExpFirstTime(heroPlayer.maxExp, heroPlayer.currentExp);
        }

        /// <summary>
        /// A kill's exp goes to the hero's bar and to the profile at once (a rank up shows in the
        /// battle).
        /// </summary>
        public void ExpHitPoint(int exp)
        {
            heroPlayer.AddExp(exp);
            Perloader.ins.Exp += exp;
            Perloader.ins.ExpAll += exp;
            barExp.OnHitPoint(heroPlayer.currentExp);
        }

        public void SubBullet(int current)
        {
            bulletText.text = current.ToString();
        }

        public void InfinityAttack2Hero()
        {
            bulletText.text = "∞";
        }

        public void OnOffBackGroundRage(bool isOn)
        {
            backGroundRage.SetActive(isOn);
        }

        public void OpenEffectSkill()
        {
            effectSkill.SetActive(true);
        }

        public void OffEffectSkill()
        {
            effectSkill.SetActive(false);
        }

        public void OnSkill1()
        {
            CoolDown(0, heroPlayer.timetoSkill1);
        }

        public void OnSkill2()
        {
            CoolDown(1, heroPlayer.timetoSkill2);
        }

        public void OnSkill3()
        {
            CoolDown(2, heroPlayer.timetoSkill3);
        }

        public void OnSkill4()
        {
            CoolDown(3, heroPlayer.timetoSkill4);
        }

        public void OnFlash()
        {
            countFlash++;
            CoolDown(4, heroPlayer.timePerFlash);
        }

        public void OnAttack2()
        {
            CoolDown(5, heroPlayer.timeToAttack2);
        }

        /// <summary>
        /// The share of skill index + 1's cooldown still to run on the fighter's own timer (the
        /// demon has its own; the hero's stand still while the demon fights).
        /// </summary>
        float SkillCoolDown(int index)
        {
            var h = heroPlayer;
            float[] time = { h.timeSkill1, h.timeSkill2, h.timeSkill3, h.timeSkill4 };
            float[] cool = { h.timetoSkill1, h.timetoSkill2, h.timetoSkill3, h.timetoSkill4 };
            return Mathf.Clamp(1f - time[index] / cool[index], 0f, 1f);
        }

        void CoolDown(int index, float time)
        {
            if (index < coolDownFills.Length)
            {
                coolDown[index] = time;
                timeCoolDown[index] = time;
                coolDownFills[index].fillAmount = 1f;
            }
        }

        /// <summary>
        /// Skill 4: the demon form takes the hero's place until its time is over or it dies.
        /// </summary>
        public void WhenChangeDemon()
        {
            if (demon == null)
            {
                demon = Instantiate(demonPrefabs[Perloader.ins.indexHero], hero.transform.position, Quaternion.identity).GetComponent<UnitHeroObject>();
            }
            else
            {
                demon.transform.position = hero.transform.position;
                demon.gameObject.SetActive(true);
            }
            hero.gameObject.SetActive(false);
            heroPlayer = demon;
            SpawnPlayer.Invoke();
            // A new demon works out its stats in its Start, a frame later.
            StartCoroutine(LauchHud());
        }

        public void WhenChangeHero()
        {
            hero.transform.position = demon.transform.position;
            demon.gameObject.SetActive(false);
            hero.gameObject.SetActive(true);
            heroPlayer = hero;
            SpawnPlayer.Invoke();
            BarHitPoint();
        }

        /// <summary>
        /// The demon form killed: its death plays (DemonDie), which then calls Lose.
        /// </summary>
        public void WhenChangeHeroDie()
        {
            demonDie.transform.position = demon.transform.position;
            demon.gameObject.SetActive(false);
            demonDie.SetActive(true);
        }
        #endregion

        #region ENEMY
        public void CountCombo()
        {
            comboEnemy++;
            timeCombo = 0f;
            if (comboEnemy > maxCombo)
            {
                maxCombo = comboEnemy;
            }
            panelCombo.Show(comboEnemy);
        }

        public void CountKnockback()
        {
            countKnockback++;
        }

        public void BarHitPointBossFristTime(float maxHitPoint)
        {
            barBoss.gameObject.SetActive(true);
            barBoss.SetHitPointFristTime(maxHitPoint);
            whenBoss.Open();
            soundBackGround.PlaySoundBoss();
        }

        public void BarHitPointBoss(float currentHitPoint)
        {
            barBoss.OnHitPoint(currentHitPoint);
        }

        public void BatHitPointBossEnd()
        {
            barBoss.gameObject.SetActive(false);
        }

        /// <summary>
        /// Each coin is worth 3 gold, up to the level's coinMax coins.
        /// </summary>
        public void EachCoin()
        {
            if (countCoin < LevelManager.ins.coinMax)
            {
                countCoin++;
                Perloader.ins.Gold += 3;
                Perloader.ins.GoldAll += 3;
            }
        }

        /// <summary>
        /// A health item heals the hero's Healing Ward share.
        /// </summary>
        public void EachHealth()
        {
            heroPlayer.AddHealth(0);
        }
        #endregion

        #region POOL
        public GameObject CreateProjectile(string name)
        {
            return Create(name);
        }

        public GameObject CreateVFX(string name)
        {
            return Create(name);
        }

        GameObject Create(string name)
        {
            for (int i = 0; i < prefabs.Length; i++)
            {
                if (prefabs[i].name == name)
                {
                    return SimplePool.Spawn(prefabs[i], CONSTANTS.SpawnHidePosition, Quaternion.identity);
                }
            }
            Debug.LogError("No prefab " + name);
            return null;
        }

        public GameObject CreateCoin()
        {
            return SimplePool.Spawn(coinPrefab, CONSTANTS.SpawnHidePosition, Quaternion.identity);
        }

        public GameObject CreateHealth()
        {
            return SimplePool.Spawn(healthPrefab, CONSTANTS.SpawnHidePosition, Quaternion.identity);
        }

        public void DestroyGameObject(GameObject obj)
        {
            SimplePool.Despawn(obj);
        }
        #endregion
    }
}
