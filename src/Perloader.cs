/*
 * Holds the player's progress in one object that persists across scenes, and saves and loads it as
 * a single delimited string in PlayerPrefs. On Start, the first instance becomes the shared one
 * and resets stats to defaults. It then builds the fixed skill, booster, mission and rank tables
 * and sizes every progress array. Only after that does it load the saved string into those arrays,
 * then check the day and whether a player name exists. Saving runs on quit and on pause; sections
 * are joined by '|', values inside a section by '%', and the loader reads them back by position.
 * Setting Gold, Gem or Exp through their properties raises change events; loading assigns the
 * backing fields and raises none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using BRITEVEX.Contans;
using BRITEVEX.Achievement;
using BRITEVEX.DailyQuest;
using TMPro;

public class Perloader : MonoBehaviour {

     /// <summary>
     /// Shared instance set by the first Start to run; other classes reach the save data through
     /// it.
     /// </summary>
     public static Perloader ins;
    public AchievementManager achievementManager;
    public DailyQuestManager dailyQuestManager;
    public string Name;
    public int indexHero;
    public int levelHealth;
    public int levelWeapon1;
    public int levelWeapon2;
    public int levelArmor;
    public int levelSpeed;

    public int levelHealthHero2;
    public int levelWeapon1Hero2;
    public int levelWeapon2Hero2;
    public int levelArmorHero2;
    public int levelSpeedHero2;

    public int allEnemyKill;
    /// <summary>
    /// Backing fields for Gold, Gem and Exp; Character and LoadFromString write them directly so no
    /// change event fires during setup.
    /// </summary>
    private int gold;
    private int gem;
    private int exp;
    public int ExpAll;
    public int GoldAll;
    public List<SkillInformation> skillInfomations;
    public List<BRITEVEX.Map.BoosterContainer> boosterInformations;
    public List<MissionInformation> missionInformations;
    public List<RankInformation> rankInformations;
    /// <summary>
    /// One claim flag per rank entry; Character sizes it to 19, the same count as the entries
    /// AddRank builds.
    /// </summary>
    public int[] ClaimRank;
    /// <summary>
    /// Six counts, one per booster entry built in AddBosster, in the same order.
    /// </summary>
    public int[] CountBooster;
    public int SkillPoint;
    public int MaxSkill;
    /// <summary>
    /// Seventeen levels, one per skill entry in AddSkill; the loader raises the first one to at
    /// least 1.
    /// </summary>
    public int[] SkillLevel;
    public int[] SkillLevelHero2;
    /// <summary>
    /// Five counters that Init replaces with a fresh zeroed array when the saved day differs from
    /// today.
    /// </summary>
    public int[] WatchVideo;

    public int InvestmentType;
    public string TimeLeftInvestment;
    public int[] claimInvestment1;
    public int[] claimInvestment2;

    public int[] World1Mission_Normal;
    public int[] World1Mission_Hard;
    public int[] World1Mission_Crazy;
    public int[] World1_TimeBest;

    public int[] World2Mission_Normal;
    public int[] World2Mission_Hard;
    public int[] World2Mission_Crazy;
    public int[] World2_TimeBest;

    public int[] Tutorials;
    public int Ads;

    public ScreenFirst screenFirst;
    UnityEngine.Events.UnityEvent FristScreen;
    public UnityEngine.Events.UnityEvent OnGoldChanged;
    public UnityEngine.Events.UnityEvent OnGemChanged;
    public UnityEngine.Events.UnityEvent OnExpChanged;
    public UnityEngine.Events.UnityEvent OnRankUp;

    /// <summary>
    /// One-based rank; the Exp setter reads CONSTANTS.ExpLevel[level - 1] as the threshold for the
    /// current rank.
    /// </summary>
    public int level = 1;

    public float fxVol;
    /// <summary>
    /// -10 here matches the default LoadLocal passes for the "BGVol" key, so a fresh install gets
    /// the same background volume either way.
    /// </summary>
    public float bgVol = -10;
    /// <summary>
    /// Day number read from section 0 of the save; 0 after a first run, since the empty save writes
    /// 0 there.
    /// </summary>
    public int oldDay;
    /// <summary>Today as the save keeps it and oldDay holds it: yyyymmdd.</summary>
    public static int Today => DateTime.Today.Year * 10000 + DateTime.Today.Month * 100 + DateTime.Today.Day;



    //Create Name
    [SerializeField]
    private GameObject registerPanel;
    [SerializeField]
    private TMP_InputField inputFieldName;
    [SerializeField]
    private Button btnCreate;
    public AlreadyNameScripts alreadyName;
    [SerializeField]
    private GameObject waitLoadCheckName;
    public bool isLoadExpDone;


    /// <summary>
    /// Assigning Gold stores the value first and then invokes OnGoldChanged, so listeners already
    /// read the new amount.
    /// </summary>
    public int Gold
    {
        get
        {
            return gold;
        }

        set
        {
            gold = value;
            // The null check skips the call when no event object exists on this component.
            if (OnGoldChanged != null)
                OnGoldChanged.Invoke();
        }
    }

    /// <summary>
    /// Same pattern as Gold: store, then invoke OnGemChanged.
    /// </summary>
    public int Gem
    {
        get
        {
            return gem;
        }

        set
        {
            gem = value;
            if (OnGemChanged != null)
                OnGemChanged.Invoke();
        }
    }

    /// <summary>
    /// Exp stores the value and may advance the rank by one step per assignment.
    /// </summary>
    public int Exp
    {
        get
        {
            return exp;
        }

        set
        {
            exp = value;
            // The last rank has no next one, so its exp keeps adding up.
            if (level < CONSTANTS.ExpLevel.Length && exp >= CONSTANTS.ExpLevel[level - 1])
            {
                // Only one rank is gained per assignment; the exp is set to 0, so any amount above
                // the threshold is not carried into the next rank.
                ++level;
                exp = 0;
                if (OnRankUp != null)
                    OnRankUp.Invoke();
            }
            // OnExpChanged fires after a possible rank-up, so listeners see the reset exp and the
            // new level.
            if (OnExpChanged != null)
                OnExpChanged.Invoke();

        }
    }

    void Start()
    {
        // A single shared instance is kept in ins and survives scene loads; a duplicate destroys
        // itself and stops here.
        if(ins == null)
    {
        ins = this;
    }else {
        Destroy(gameObject);
        return;
    }
    // Only the surviving instance reaches this line and is marked to outlive scene changes.
    DontDestroyOnLoad(gameObject);

    // Character and the four Add methods must run before LoadLocal: the loader writes into the
    // arrays they create by index, and their lengths decide how many values a save section holds.
    Character();
    AddSkill();
    AddBosster();
    AddMission();
    AddRank();
   
    // LoadLocal overwrites the defaults just set; with no saved data it loads an all-zero save
    // shaped like the current arrays.
    LoadLocal();
    // Init runs after loading because it compares the loaded oldDay and Name.
    Init();
    
    

    // The create button is wired last, after the register panel may already have been shown by
    // Init.
    btnCreate.onClick.AddListener(OnCreate);
}
void Init(){

          
        // The daily quest roll happens after the quest arrays were filled from the save.
        dailyQuestManager.CallRandomDailyQuest();
        // Any change of calendar date, not only a later one, clears WatchVideo; the new zeroed
        // array is kept only in memory until the next SaveLocal.
        if (oldDay != Today)
        {
            WatchVideo = new int[5];
        }


        // "0" is the name Character sets and the empty save restores, so the register panel opens
        // until a name is accepted.
        if(Name == "0")
        {
            registerPanel.SetActive(true);
        }

    }

    /// <summary>
    /// Handles the create button: nothing happens for an empty field, an offline device gets a
    /// message, and an online one starts the name check.
    /// </summary>
    private void OnCreate()
    {
        if(inputFieldName.text != string.Empty)
        {
            // The reachability test only reports whether a network path exists; the name check
            // itself can still fail later.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                BRITEVEX.UI.IAP.FireBaseManager.ins.CheckName(inputFieldName.text);
                // The wait panel stays up until OnDoneCreate hides it.
                waitLoadCheckName.SetActive(true);
            }
            else
            {
                alreadyName.Show("You Need internet for create name");
            }
        }
        
    }

    /// <summary>
    /// Receives the result of the name check and hides the wait panel in both cases.
    /// </summary>
    public void OnDoneCreate(bool isCheck)
    {
        waitLoadCheckName.SetActive(false);
        // True means the name was accepted; false keeps the register panel open and shows a
        // message.
        if (isCheck)
        {
            // The name is read again from the input field, so text edited while the check ran is
            // what gets stored.
            Name = inputFieldName.text;
            registerPanel.SetActive(false);
            
            // Name is only held in memory here; it reaches PlayerPrefs at the next SaveLocal.
            BRITEVEX.UI.IAP.FireBaseManager.ins.AddName(Name);
        }
        else
        {
            alreadyName.Show("This Name already exists");
        }
        
    }



    /// <summary>
    /// Sets first-run defaults for rank, hero 1 stats, currencies and the claim, video, investment
    /// and tutorial arrays; hero 2 stats are left for the loader to set.
    /// </summary>
    void Character()
    {
        level = 1;
        exp = 0;

        levelHealth = 1;
        levelWeapon1 = 1;
        levelWeapon2 = 1;
        levelArmor = 1;
        levelSpeed = 1;



        gold = 0;
        gem = 0;
        Ads = 0;
        
        // These lengths fix how many '%' values each of these sections holds in every save string
        // built afterwards.
        ClaimRank = new int[19];
        WatchVideo = new int[5];

        claimInvestment1 = new int[7];
        claimInvestment2 = new int[30];
        Tutorials = new int[7];
        // "0" marks a player with no name yet; Init checks for it.
        Name = "0";

        
       
    }



   

    /// <summary>
    /// Builds the 17 skill entries in the order SkillLevel indexes them, each with five ValueSkill
    /// and five CostSkill numbers. It also resets hero 1 stats and skill arrays.
    /// </summary>
    void AddSkill()
    {
        skillInfomations = new List<SkillInformation>();
        SkillInformation skillInfomation;

        skillInfomation = new SkillInformation();
        skillInfomation.NameSkill = "Blade Fury";
        skillInfomation.DesSkill = " Damage Skill";
        // ValueSkill and CostSkill each carry five entries; the first cost varies per skill while
        // the other four are 2, 3, 5, 10 for every skill.
        skillInfomation.ValueSkill = new int[5] { 2, 3, 5, 8, 10 };
        skillInfomation.CostSkill = new int[5] { 0, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Mist Coil";
        skillInfomation.DesSkill = " Health";
        skillInfomation.ValueSkill = new int[5] { 2, 4, 6, 8, 10 };
        skillInfomation.CostSkill = new int[5] { 2, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Blur";
        skillInfomation.DesSkill = " Miss";
        skillInfomation.ValueSkill = new int[5] { 2, 4, 6, 8, 10 };
        skillInfomation.CostSkill = new int[5] { 2, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Kraken Shell";
        skillInfomation.DesSkill = " Shell";
        skillInfomation.ValueSkill = new int[5] { 3, 5, 8, 10, 12 };
        skillInfomation.CostSkill = new int[5] { 2, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Finger of Death";
        skillInfomation.DesSkill = " Damge Skill";
        skillInfomation.ValueSkill = new int[5] { 2, 3, 5, 8, 10 };
        skillInfomation.CostSkill = new int[5] { 5, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Coup de Grace";
        skillInfomation.DesSkill = " Damge Weapon 1";
        skillInfomation.ValueSkill = new int[5] { 5, 8, 10, 12, 15 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Precision Aura";
        skillInfomation.DesSkill = " Damge Weapon 2";
        skillInfomation.ValueSkill = new int[5] { 5, 8, 10, 12, 15 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Veil of Discord";
        skillInfomation.DesSkill = " Damge All Skill";
        skillInfomation.ValueSkill = new int[5] { 2, 3, 5, 8, 10 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Curse of Avernus";
        skillInfomation.DesSkill = " Attack Speed";
        skillInfomation.ValueSkill = new int[5] { 3, 5, 6, 7, 8 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);


        skillInfomation.NameSkill = "Echo Slam";
        skillInfomation.DesSkill = " Damage Skill";
        skillInfomation.ValueSkill = new int[5] { 2, 3, 5, 8, 10 };
        skillInfomation.CostSkill = new int[5] { 10, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Borrowed Time";
        skillInfomation.DesSkill = " Healing";
        skillInfomation.ValueSkill = new int[5] { 2, 3, 5, 8, 10 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Strafe";
        skillInfomation.DesSkill = " Bullet Weapon 2";
        skillInfomation.ValueSkill = new int[5] { 5, 8, 10, 15, 20 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Greevill's Greed";
        skillInfomation.DesSkill = " Coin";
        skillInfomation.ValueSkill = new int[5] { 3, 4, 5, 6, 7 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Dream Coil";
        skillInfomation.DesSkill = " Exp";
        skillInfomation.ValueSkill = new int[5] { 2, 4, 6, 8, 10 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Healing Ward";
        skillInfomation.DesSkill = " Item HP";
        skillInfomation.ValueSkill = new int[5] { 8, 10, 12, 15, 17 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Octarine Core";
        skillInfomation.DesSkill = " Cooldown Skill";
        skillInfomation.ValueSkill = new int[5] { 5, 8, 15, 17, 20 };
        skillInfomation.CostSkill = new int[5] { 3, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);

        skillInfomation.NameSkill = "Metamorphosis";
        skillInfomation.DesSkill = " Demon";
        skillInfomation.ValueSkill = new int[5] { 2, 3, 5, 8, 10 };
        skillInfomation.CostSkill = new int[5] {12, 2, 3, 5, 10 };
        skillInfomations.Add(skillInfomation);





        // Rank and hero 1 stats are set to 1 again, the same values Character already set.
        level = 1;

        levelHealth = 1;
        levelWeapon1 = 1;
        levelWeapon2 = 1;
        levelArmor = 1;
        levelSpeed = 1;


        // Skill points start at 0; both skill arrays are sized 17, one slot per entry above.
        MaxSkill = 1;
        SkillPoint = 0;

        SkillLevel = new int[17];
        SkillLevelHero2 = new int[17];
    }

    /// <summary>
    /// Builds the six booster entries in the order CountBooster uses, each pairing a value with a
    /// currency type (Gem for the first, Gold for the rest).
    /// </summary>
    void AddBosster()
    {
        boosterInformations = new List<BRITEVEX.Map.BoosterContainer>();

        BRITEVEX.Map.BoosterContainer boosterInformation = new BRITEVEX.Map.BoosterContainer();
        boosterInformation.name = "HP Potion";
        boosterInformation.des = "Instant health regeneration";
        boosterInformation.value = 5;
        boosterInformation.type = BRITEVEX.Map.Types.Gem;

        boosterInformations.Add(boosterInformation);

        boosterInformation = new BRITEVEX.Map.BoosterContainer();
        boosterInformation.name = "Power Potion";
        boosterInformation.des = "Use to make character RAGE";
        boosterInformation.value = 500;
        boosterInformation.type = BRITEVEX.Map.Types.Gold;
        boosterInformations.Add(boosterInformation);

        boosterInformation = new BRITEVEX.Map.BoosterContainer();
        boosterInformation.name = "Damage Potion";
        boosterInformation.des = "Gain 30% extra damage for this battle";
        boosterInformation.value = 500;
        boosterInformation.type = BRITEVEX.Map.Types.Gold;
        boosterInformations.Add(boosterInformation);

        boosterInformation = new BRITEVEX.Map.BoosterContainer();
        boosterInformation.name = "Coin Magnet";
        boosterInformation.des = "Automatically collect coins";
        boosterInformation.value = 50;
        boosterInformation.type = BRITEVEX.Map.Types.Gold;
        boosterInformations.Add(boosterInformation);

        boosterInformation = new BRITEVEX.Map.BoosterContainer();
        boosterInformation.name = "Speed Booster";
        boosterInformation.des = "Gain 30% extra movement speed ";
        boosterInformation.value = 200;
        boosterInformation.type = BRITEVEX.Map.Types.Gold;
        boosterInformations.Add(boosterInformation);

        boosterInformation = new BRITEVEX.Map.BoosterContainer();
        boosterInformation.name = "Critical Booster";
        boosterInformation.des = "Increase critical rate gained from combo kills ";
        boosterInformation.value = 500;
        boosterInformation.type = BRITEVEX.Map.Types.Gold;
        boosterInformations.Add(boosterInformation);

        // Six counts, matching the six entries added above.
        CountBooster = new int[6];
    }

    /// <summary>
    /// Sizes the per-world mission arrays and builds the ten mission entries for each difficulty
    /// row.
    /// </summary>
    void AddMission()
    {
        World1Mission_Normal = new int[10];
        World1Mission_Hard = new int[10];
        World1Mission_Crazy = new int[10];
        // Best-time arrays hold 30 entries each, unlike the 10-entry mission arrays.
        World1_TimeBest = new int[30];

        World2Mission_Normal = new int[10];
        World2Mission_Hard = new int[10];
        World2Mission_Crazy = new int[10];
        World2_TimeBest = new int[30];

        missionInformations = new List<MissionInformation>();
        MissionInformation missionInformation;

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Clearance within 90 sec";
        missionInformation.Mission3 = "Clearance with more than 20% HP remaining";
        missionInformation.valueGem = 1;
        // Gold rewards grow by 5% per mission, rounded up: 300, 315, 331 (315 × 1.05 = 330.75),
        // 348, and so on up to 471.
        missionInformation.Gold1 = 300;
        // Exp is one third of the gold, rounded up: 300 gives 100, 331 gives 111 (110.33 rounded
        // up), 448 gives 150.
        missionInformation.Exp1 = 100;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Clearance within 90 sec";
        missionInformation.Mission3 = "Clearance with more than 20% HP remaining";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 315;
        missionInformation.Exp1 = 105;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Clearance with more than 30% HP remaining";
        missionInformation.Mission3 = "Clearance without reviving";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 331;
        missionInformation.Exp1 = 111;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Clearance with more than 40% HP remaining";
        missionInformation.Mission3 = "Clearance within 90 sec";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 348;
        missionInformation.Exp1 = 116;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Using Any Booster";
        missionInformation.Mission3 = "Clearance with more than 40% HP remaining";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 366;
        missionInformation.Exp1 = 122;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Clearance with more than 40% HP remaining";
        missionInformation.Mission3 = "Get 5 Combo Kills";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 385;
        missionInformation.Exp1 = 129;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Using Flash Skill 3 Times";
        missionInformation.Mission3 = "Knockback 3 Enemies";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 405;
        missionInformation.Exp1 = 135;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Defeat 3 Enemies By Critical Hits";
        missionInformation.Mission3 = "Using Critical Booster";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 426;
        missionInformation.Exp1 = 142;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Using Damage Booster To Complete Mission";
        missionInformation.Mission3 = "Kill 5 Enemies By Secondary Weapon";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 448;
        missionInformation.Exp1 = 150;
        missionInformations.Add(missionInformation);

        missionInformation = new MissionInformation();
        missionInformation.Mission2 = "Complete Level With More Than 50% HP Remaining";
        missionInformation.Mission3 = "Clearance without reviving";
        missionInformation.valueGem = 1;
        missionInformation.Gold1 = 471;
        missionInformation.Exp1 = 157;
        missionInformations.Add(missionInformation);

    }

    /// <summary>
    /// Builds the 19 rank entries that ClaimRank indexes; number2 rises from 0 to 1000000, and the
    /// des fields hold the text lines for each rank.
    /// </summary>
    void AddRank()
    {
        rankInformations = new List<RankInformation>();
        RankInformation rankInformation;

        rankInformation = new RankInformation();
        // The first entry has zero numbers and empty texts.
        rankInformation.number1 = 0;
        rankInformation.number2 = 0;
        rankInformation.des1 = "";
        rankInformation.des2 = "";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 500;
        rankInformation.number2 = 1000;
        rankInformation.des1 = "";
        rankInformation.des2 = "";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 500;
        rankInformation.number2 = 1500;
        rankInformation.des1 = "";
        rankInformation.des2 = "";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 500;
        rankInformation.number2 = 2500;
        rankInformation.des1 = "";
        rankInformation.des2 = "";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 500;
        rankInformation.number2 = 3500;
        rankInformation.des2 = "";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformation.des1 = "+ Earn 2% extra coins in call case";
        rankInformations.Add(rankInformation);

        
        rankInformation = new RankInformation();
        rankInformation.number1 = 500;
        rankInformation.number2 = 5000;
        rankInformation.des1 = "+ Earn 2% extra coins in call case";
        rankInformation.des2 = "+ Earn 2% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);


       
         rankInformation = new RankInformation();
        rankInformation.number1 = 500;
        rankInformation.number2 = 7500;
        rankInformation.des1 = "+ Earn 3% extra coins in call case";
        rankInformation.des2 = "+ Earn 2% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 12000;
        rankInformation.des1 = "+ Earn 3% extra coins in call case";
        rankInformation.des2 = "+ Earn 3% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 17500;
        rankInformation.des1 = "+ Earn 5% extra coins in call case";
        rankInformation.des2 = "+ Earn 3% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 25000;
        rankInformation.des1 = "+ Earn 5% extra coins in call case";
        rankInformation.des2 = "+ Earn 5% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 38500;
        rankInformation.des1 = "+ Earn 7% extra coins in call case";
        rankInformation.des2 = "+ Earn 5% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 58000;
        rankInformation.des1 = "+ Earn 7% extra coins in call case";
        rankInformation.des2 = "+ Earn 7% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 85000;
        rankInformation.des1 = "+ Earn 10% extra coins in call case";
        rankInformation.des2 = "+ Earn 7% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 130000;
        rankInformation.des1 = "+ Earn 10% extra coins in call case";
        rankInformation.des2 = "+ Earn 10% extra exp in call case";
        rankInformation.des3 = "";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 195000;
        rankInformation.des1 = "+ Earn 10% extra coins in call case";
        rankInformation.des2 = "+ Earn 10% extra exp in call case";
        rankInformation.des3 = "+ Recovery 5% health in next wave";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 2000;
        rankInformation.number2 = 300000;
        rankInformation.des1 = "+ Earn 10% extra coins in call case";
        rankInformation.des2 = "+ Earn 10% extra exp in call case";
        rankInformation.des3 = "+ Recovery 5% health in next wave";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 2000;
        rankInformation.number2 = 450000;
        rankInformation.des1 = "+ Earn 10% extra coins in call case";
        rankInformation.des2 = "+ Earn 10% extra exp in call case";
        rankInformation.des3 = "+ Recovery 8% health in next wave";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        rankInformation = new RankInformation();
        rankInformation.number1 = 2000;
        rankInformation.number2 = 650000;
        rankInformation.des1 = "+ Earn 10% extra coins in call case";
        rankInformation.des2 = "+ Earn 10% extra exp in call case";
        rankInformation.des3 = "+ Recovery 10% health in next wave";
        rankInformation.des4 = "";
        rankInformations.Add(rankInformation);

        // Last of the 19 entries; the only one with a des4 line.
        rankInformation = new RankInformation();
        rankInformation.number1 = 1000;
        rankInformation.number2 = 1000000;
        rankInformation.des1 = "+ Earn 10% extra coins in call case";
        rankInformation.des2 = "+ Earn 10% extra exp in call case";
        rankInformation.des3 = "+ Recovery 10% health in next wave";
        rankInformation.des4 = "+ Always start mission with RAGE ";
        rankInformations.Add(rankInformation);

    }

    /// <summary>
    /// Writes the whole save string under "SaveData" plus the two volume floats under their own
    /// keys.
    /// </summary>
    public void SaveLocal()
    {
        // The key is removed and then set again with the full string.
        PlayerPrefs.DeleteKey("SaveData");

        PlayerPrefs.SetString("SaveData", GetSaveString());

        // Volumes are stored apart from the save string, so LoadFromString never parses them.
        PlayerPrefs.SetFloat("VFXVol", fxVol);
        PlayerPrefs.SetFloat("BGVol", bgVol);
    }

    /// <summary>
    /// Reads "SaveData" and the volumes; a missing "SaveData" key yields "", which LoadFromString
    /// turns into a first-run load.
    /// </summary>
    public void LoadLocal()
    {
        LoadFromString(PlayerPrefs.GetString("SaveData", ""));

        fxVol = PlayerPrefs.GetFloat("VFXVol", 0);
        // The defaults of 0 and -10 apply when the volume keys were never written.
        bgVol = PlayerPrefs.GetFloat("BGVol", -10);

        // The whole save string is written to the log on every load.
        Debug.Log(PlayerPrefs.GetString("SaveData", "")+"/////////////////");
        
    }

    /// <summary>
    /// Builds the save string. Each section is terminated by '|'. Array values inside a section are
    /// joined by '%', with the last one taking the '|'. Every section ends in '|', so Split('|') on
    /// the result returns one extra empty element after section 27.
    /// </summary>
    string GetSaveString()
    {


        // Sections are written in a fixed order that LoadFromString reads back by index.
        string data = "";


        // The date is stored as yyyymmdd. Init compares it with today's to clear WatchVideo, so
        // the same day number in another month counts as a new day.
        data += Today.ToString() + '|';

        // Section 1 order: gem, gold, level, exp, ExpAll, GoldAll, allEnemyKill, indexHero; the
        // loader reads item[0] to item[7] in this order.
        data += Gem.ToString() + '%' + Gold.ToString() + '%' + level.ToString() + '%' + Exp.ToString() + '%' + ExpAll.ToString() + '%' + GoldAll.ToString() + '%' + allEnemyKill.ToString() + '%' + indexHero.ToString() + '|';

        // Section 2: the five hero 1 stats, in the order the loader reads them.
        data += levelHealth.ToString() + '%' + levelWeapon1.ToString() + '%' + levelWeapon2.ToString() + '%' + levelArmor.ToString() + '%' + levelSpeed.ToString() + '|';
        // SkillPoint opens section 3, so the skill levels that follow sit one position later in
        // the split array.
        data += SkillPoint.ToString() + '%';

        for (int i = 0; i < SkillLevel.Length; i++)
        {


            // Only the last element gets the '|', so an array of length 0 would write nothing at
            // all, not even the separator, and every later section would move.
            if (i == SkillLevel.Length - 1)
            {
                data += SkillLevel[i].ToString() + '|';
            }
            else
            {
                data += SkillLevel[i].ToString() + '%';
            }
        }

        for (int i = 0; i < CountBooster.Length; i++)
        {


            if (i == CountBooster.Length - 1)
            {
                data += CountBooster[i].ToString() + '|';
            }
            else
            {
                data += CountBooster[i].ToString() + '%';
            }
        }

        for (int i = 0; i < World1Mission_Normal.Length; i++)
        {

            if (i == World1Mission_Normal.Length - 1)
            {
                data += World1Mission_Normal[i].ToString() + '|';
            }
            else
            {
                data += World1Mission_Normal[i].ToString() + '%';
            }
        }

        for (int i = 0; i < World1Mission_Hard.Length; i++)
        {

            if (i == World1Mission_Normal.Length - 1)
            {
                data += World1Mission_Hard[i].ToString() + '|';
            }
            else
            {
                data += World1Mission_Hard[i].ToString() + '%';
            }
        }

        for (int i = 0; i < World1Mission_Crazy.Length; i++)
        {

            if (i == World1Mission_Crazy.Length - 1)
            {
                data += World1Mission_Crazy[i].ToString() + '|';
            }
            else
            {
                data += World1Mission_Crazy[i].ToString() + '%';
            }
        }

        // Sections 8 and 9 come from achievementManager's arrays, so that reference must be set
        // before any save string is built.
        for (int i = 0; i < achievementManager.levelAchievement.Length; i++)
        {

            if (i == achievementManager.levelAchievement.Length - 1)
            {
                data += achievementManager.levelAchievement[i].ToString() + '|';
            }
            else
            {
                data += achievementManager.levelAchievement[i].ToString() + '%';
            }
        }

        for (int i = 0; i < achievementManager.valueReallyAchievement.Length; i++)
        {

            if (i == achievementManager.levelAchievement.Length - 1)
            {
                data += achievementManager.valueReallyAchievement[i].ToString() + '|';
            }
            else
            {
                data += achievementManager.valueReallyAchievement[i].ToString() + '%';
            }
        }

        // Sections 10 to 12 come from dailyQuestManager's arrays.
        for (int i = 0; i < dailyQuestManager.valueReallyDialyQuest.Length; i++)
        {

            if (i == dailyQuestManager.valueReallyDialyQuest.Length - 1)
            {
                data += dailyQuestManager.valueReallyDialyQuest[i].ToString() + '|';
            }
            else
            {
                data += dailyQuestManager.valueReallyDialyQuest[i].ToString() + '%';
            }
        }

        for (int i = 0; i < dailyQuestManager.numberDialyQuestToday.Length; i++)
        {

            if (i == dailyQuestManager.numberDialyQuestToday.Length - 1)
            {
                data += dailyQuestManager.numberDialyQuestToday[i].ToString() + '|';
            }
            else
            {
                data += dailyQuestManager.numberDialyQuestToday[i].ToString() + '%';
            }
        }

        for (int i = 0; i < dailyQuestManager.levelDialyQuestToday.Length; i++)
        {

            if (i == dailyQuestManager.levelDialyQuestToday.Length - 1)
            {
                data += dailyQuestManager.levelDialyQuestToday[i].ToString() + '|';
            }
            else
            {
                data += dailyQuestManager.levelDialyQuestToday[i].ToString() + '%';
            }
        }

        for (int i = 0; i < World1_TimeBest.Length; i++)
        {

            if (i == World1_TimeBest.Length - 1)
            {
                data += World1_TimeBest[i].ToString() + '|';
            }
            else
            {
                data += World1_TimeBest[i].ToString() + '%';
            }
        }

        for (int i = 0; i < ClaimRank.Length; i++)
        {

            if (i == ClaimRank.Length - 1)
            {
                data += ClaimRank[i].ToString() + '|';
            }
            else
            {
                data += ClaimRank[i].ToString() + '%';
            }
        }

        for (int i = 0; i < WatchVideo.Length; i++)
        {

            if (i == WatchVideo.Length - 1)
            {
                data += WatchVideo[i].ToString() + '|';
            }
            else
            {
                data += WatchVideo[i].ToString() + '%';
            }
        }


        // Section 16 holds the single InvestmentType value.
        data += InvestmentType.ToString() + '|';

        for (int i = 0; i < claimInvestment1.Length; i++)
        {
            if (i == claimInvestment1.Length - 1)
            {
                data += claimInvestment1[i].ToString() + '|';
            }
            else
            {
                data += claimInvestment1[i].ToString() + '%';
            }
        }

        for (int i = 0; i < claimInvestment2.Length; i++)
        {
            if (i == claimInvestment2.Length - 1)
            {
                data += claimInvestment2[i].ToString() + '|';
            }
            else
            {
                data += claimInvestment2[i].ToString() + '%';
            }
        }

        // TimeLeftInvestment is written as text with no parsing; a null value writes an empty
        // section.
        data += TimeLeftInvestment + '|';

        for (int i = 0; i < World2Mission_Normal.Length; i++)
        {

            if (i == World2Mission_Normal.Length - 1)
            {
                data += World2Mission_Normal[i].ToString() + '|';
            }
            else
            {
                data += World2Mission_Normal[i].ToString() + '%';
            }
        }

        for (int i = 0; i < World2Mission_Hard.Length; i++)
        {

            if (i == World2Mission_Normal.Length - 1)
            {
                data += World2Mission_Hard[i].ToString() + '|';
            }
            else
            {
                data += World2Mission_Hard[i].ToString() + '%';
            }
        }

        for (int i = 0; i < World2Mission_Crazy.Length; i++)
        {

            if (i == World2Mission_Crazy.Length - 1)
            {
                data += World2Mission_Crazy[i].ToString() + '|';
            }
            else
            {
                data += World2Mission_Crazy[i].ToString() + '%';
            }
        }


        // Name is written as plain text in section 23.
        data += Name + '|';

        for (int i = 0; i < Tutorials.Length; i++)
        {
            if (i == Tutorials.Length - 1)
            {
                data += Tutorials[i].ToString() + '|';
            }
            else
            {
                data += Tutorials[i].ToString() + '%';
            }
        }

        // Section 25 reads through AchievementManager.ins, so that instance must exist whenever a
        // save string is built, including the empty one built on first run.
        for (int i = 0; i < AchievementManager.ins.achievenment3Close.Length; i++)
        {

            if (i == AchievementManager.ins.achievenment3Close.Length - 1)
            {
                data += AchievementManager.ins.achievenment3Close[i].ToString() + '|';
            }
            else
            {
                data += AchievementManager.ins.achievenment3Close[i].ToString() + '%';
            }
        }

        // Section 26: the five hero 2 stats, read back into char2[0] to char2[4].
        data += levelHealthHero2.ToString() + '%' + levelWeapon1Hero2.ToString() + '%' + levelWeapon2Hero2.ToString() + '%' + levelArmorHero2.ToString() + '%' + levelSpeedHero2.ToString() + '|';

        for (int i = 0; i < SkillLevelHero2.Length; i++)
        {
            if (i == SkillLevelHero2.Length - 1)
            {
                data += SkillLevelHero2[i].ToString() + '|';
            }
            else
            {
                data += SkillLevelHero2[i].ToString() + '%';
            }
        }



        // The result ends with '|' after the hero 2 skills.
        return data;
    }

    /// <summary>
    /// Parses a save string into the fields and arrays created in Start. An empty string is
    /// replaced by an all-zero save and parsed once more. Any value that is not an integer makes
    /// int.Parse throw and stops the load part way.
    /// </summary>
    void LoadFromString(string savedData)
    {
        if(savedData == "")
    {
       
        // GetEmptySaveString never returns "", so this recursion runs only once.
        LoadFromString(GetEmptySaveString());
        Debug.Log("frist time");
        return;
    }

    Debug.Log(savedData);

    // Section indexes here must match the order GetSaveString writes them: 0 date, 1 currency and
    // stats, 2 hero stats, 3 skill points and skills, 4 boosters, 5-7 world 1 missions, 8-9
    // achievements, 10-12 daily quests, 13 world 1 best times, 14 rank claims, 15 videos, 16-19
    // investment, 20-22 world 2 missions, 23 name, 24 tutorials, 25 achievement closes, 26 hero 2
    // stats, 27 hero 2 skills. Adding a section anywhere but the end shifts every later index.
    string[] data = savedData.Split('|');


        // oldDay keeps the saved date so Init can tell whether the day changed.
        oldDay = int.Parse(data[0]);


        //load item
        string[] item = data[1].Split('%');

        // Currencies and exp go to the backing fields, so no change events fire while loading.
        gem = int.Parse(item[0]);
        gold = int.Parse(item[1]);
        level = int.Parse(item[2]);
        // A saved 0, as the empty save holds, becomes rank 1 because the Exp setter indexes
        // ExpLevel with level - 1.
        if (level == 0)
        {
            level = 1;
        }
        exp = int.Parse(item[3]);
        ExpAll = int.Parse(item[4]);
        GoldAll = int.Parse(item[5]);
        allEnemyKill = int.Parse(item[6]);
        indexHero = int.Parse(item[7]);

        //load character
        string[] char1 = data[2].Split('%');
        // Each stat of 0 is raised to 1, so a first-run load gives level 1 stats from the all-zero
        // save.
        levelHealth = int.Parse(char1[0]);
        if (levelHealth == 0)
        {
            levelHealth = 1;
        }
        levelWeapon1 = int.Parse(char1[1]);
        if (levelWeapon1 == 0)
        {
            levelWeapon1 = 1;
        }
        levelWeapon2 = int.Parse(char1[2]);
        if (levelWeapon2 == 0)
        {
            levelWeapon2 = 1;
        }
        levelArmor = int.Parse(char1[3]);
        if (levelArmor == 0)
        {
            levelArmor = 1;
        }
        levelSpeed = int.Parse(char1[4]);
        if (levelSpeed == 0)
        {
            levelSpeed = 1;
        }

        //load skill
        string[] skill = data[3].Split('%');
        // skill[0] is SkillPoint; skill[i] fills SkillLevel[i - 1]. For "4%2%0", SkillPoint is 4
        // and SkillLevel[0] is 2.
        SkillPoint = int.Parse(skill[0]);

        // This loop runs over the saved value count, so a section with more values than SkillLevel
        // holds throws.
        for (int i = 1; i < skill.Length; i++)
        {
            SkillLevel[i - 1] = int.Parse(skill[i]);

            // Each pass raises the first skill to 1 if it is 0, so after loading SkillLevel[0] is
            // at least 1.
            if (SkillLevel[0] == 0)
            {
                SkillLevel[0] = 1;
            }
        }

        //load booster
        string[] booster = data[4].Split('%');
        // The booster and world 1 loops also run over the saved value count; more values than the
        // arrays AddBosster and AddMission sized throws.
        for (int i = 0; i < booster.Length; i++)
        {
            CountBooster[i] = int.Parse(booster[i]);
        }


        string[] world1Normal = data[5].Split('%');
        for (int i = 0; i < world1Normal.Length; i++)
        {
            World1Mission_Normal[i] = int.Parse(world1Normal[i]);
        }

        string[] world1Hard = data[6].Split('%');
        for (int i = 0; i < world1Hard.Length; i++)
        {
            World1Mission_Hard[i] = int.Parse(world1Hard[i]);
        }

        string[] world1Crazy = data[7].Split('%');
        for (int i = 0; i < world1Crazy.Length; i++)
        {
            World1Mission_Crazy[i] = int.Parse(world1Crazy[i]);
        }


        // The achievement arrays are filled in place through the achievementManager reference, so
        // they must already exist at their saved lengths.
        string[] achievementLevels = data[8].Split('%');

        for (int i = 0; i < achievementLevels.Length; i++)
        {
            achievementManager.levelAchievement[i] = int.Parse(achievementLevels[i]);
        }

        string[] achievementValues = data[9].Split('%');

        for (int i = 0; i < achievementValues.Length; i++)
        {
            achievementManager.valueReallyAchievement[i] = int.Parse(achievementValues[i]);
        }

        string[] dailyQuestValues = data[10].Split('%');

        // This loop runs over the array length. A saved section with fewer values than the array
        // throws on dailyQuestValues[i].
        for (int i = 0; i < dailyQuestManager.valueReallyDialyQuest.Length; i++)
        {
            dailyQuestManager.valueReallyDialyQuest[i] = int.Parse(dailyQuestValues[i]);
        }

        string[] dailyQuestNumbers = data[11].Split('%');

        for (int i = 0; i < dailyQuestManager.numberDialyQuestToday.Length; i++)
        {
            dailyQuestManager.numberDialyQuestToday[i] = int.Parse(dailyQuestNumbers[i]);
        }

        string[] dailyQuestLevels = data[12].Split('%');

        for (int i = 0; i < dailyQuestManager.levelDialyQuestToday.Length; i++)
        {
            dailyQuestManager.levelDialyQuestToday[i] = int.Parse(dailyQuestLevels[i]);
        }

        string[] world1TimeBest = data[13].Split('%');

        // From here on, most loops run over the array length; a section with fewer values than the
        // array throws.
        for (int i = 0; i < World1_TimeBest.Length; i++)
        {
            World1_TimeBest[i] = int.Parse(world1TimeBest[i]);
        }

        string[] rankClaims = data[14].Split('%');

        for (int i = 0; i < ClaimRank.Length; i++)
        {
            ClaimRank[i] = int.Parse(rankClaims[i]);
        }

        string[] b8 = data[15].Split('%');

        for (int i = 0; i < WatchVideo.Length; i++)
        {
            WatchVideo[i] = int.Parse(b8[i]);
        }

    

        string[] c1 = data[16].Split('%');
        // Section 16 holds one value; only c1[0] is read.
        InvestmentType = int.Parse(c1[0]);

        string[] c2 = data[17].Split('%');

        for (int i = 0; i < claimInvestment1.Length; i++)
        {
            claimInvestment1[i] = int.Parse(c2[i]);
        }

        string[] c3 = data[18].Split('%');

        for (int i = 0; i < claimInvestment2.Length; i++)
        {
            claimInvestment2[i] = int.Parse(c3[i]);
        }

        // TimeLeftInvestment is taken as raw text with no parsing; the empty save makes it "0".
        TimeLeftInvestment = data[19];

        string[] world2Normal = data[20].Split('%');
        for (int i = 0; i < world2Normal.Length; i++)
        {
            World2Mission_Normal[i] = int.Parse(world2Normal[i]);
        }

        string[] world2Hard = data[21].Split('%');
        for (int i = 0; i < world2Hard.Length; i++)
        {
            World2Mission_Hard[i] = int.Parse(world2Hard[i]);
        }

        string[] world2Crazy = data[22].Split('%');
        for (int i = 0; i < world2Crazy.Length; i++)
        {
            World2Mission_Crazy[i] = int.Parse(world2Crazy[i]);
        }

        // The empty save makes this "0", which Init treats as no name.
        Name = data[23];


        string[] tutorials = data[24].Split('%');
        for (int i = 0; i < Tutorials.Length; i++)
        {
            Tutorials[i] = int.Parse(tutorials[i]);
        }

       


        string[] achievementCloses = data[25].Split('%');

        // Section 25 is written from AchievementManager.ins but loaded through the
        // achievementManager field.
        for (int i = 0; i < achievementManager.achievenment3Close.Length; i++)
        {
            achievementManager.achievenment3Close[i] = int.Parse(achievementCloses[i]);
        }

        string[] char2 = data[26].Split('%');

        // Hero 2 stats get the same 0-to-1 raise as hero 1 stats.
        levelHealthHero2 = int.Parse(char2[0]);
        if (levelHealthHero2 == 0)
        {
            levelHealthHero2 = 1;
        }
        levelWeapon1Hero2 = int.Parse(char2[1]);
        if (levelWeapon1Hero2 == 0)
        {
            levelWeapon1Hero2 = 1;
        }
        levelWeapon2Hero2 = int.Parse(char2[2]);
        if (levelWeapon2Hero2 == 0)
        {
            levelWeapon2Hero2 = 1;
        }
        levelArmorHero2 = int.Parse(char2[3]);
        if (levelArmorHero2 == 0)
        {
            levelArmorHero2 = 1;
        }
        levelSpeedHero2 = int.Parse(char2[4]);
        if (levelSpeedHero2 == 0)
        {
            levelSpeedHero2 = 1;
        }

        // skillHero2 has no leading SkillPoint, so index i maps straight to SkillLevelHero2[i].
        string[] skillHero2 = data[27].Split('%');
        for (int i = 0; i < SkillLevelHero2.Length; i++)
        {
            SkillLevelHero2[i] = int.Parse(skillHero2[i]);

            // As with hero 1, the first hero 2 skill is raised to at least 1.
            if (SkillLevelHero2[0] == 0)
            {
                SkillLevelHero2[0] = 1;
            }
        }
    }

    /// <summary>
    /// Builds a first-run save with the same shape as a real one: it builds the current save string
    /// and replaces every value with 0, keeping each section's value count. For example "3%7%9"
    /// becomes "0%0%0".
    /// </summary>
    string GetEmptySaveString()
    {
        // The shape comes from the arrays as sized in Start, so this must run after they exist;
        // section 0 becomes "0", which makes Init see a day change.
        string saveString = GetSaveString();
        string emptyResult = "";

        // The trailing '|' of the save string gives an empty last element here, which becomes one
        // more "0" section that LoadFromString never reads.
        string[] data = saveString.Split('|');

        for (int i = 0; i < data.Length; i++)
        {
            string[] item = data[i].Split('%');
            for (int x = 0; x < item.Length; x++)
            {
                // Both of the first two branches write "0" with no separator; every later value in
                // a section gets "%0".
                if (i == 0 && x == 0)
                    emptyResult += "0";
                else if (x == 0)
                    emptyResult += "0";
                else
                    emptyResult += "%0";
            }
            // No '|' follows the last section, so the extra "0" section ends the string.
            if (i != data.Length - 1)
                emptyResult += '|';
        }

        return emptyResult;
    }

    /// <summary>
    /// Saves on quit so progress since the last pause is not lost.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveLocal();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when the app goes into pause, not when it resumes.
        if(pauseStatus)
        {
            SaveLocal();
            Debug.Log("Save Local");
        }
    }
}
