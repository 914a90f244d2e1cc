using BRITEVEX.UI.Achievement;
using BRITEVEX.UI.Exit;
using BRITEVEX.UI.Main;
using BRITEVEX.UI.Map;
using BRITEVEX.UI.Notification;
using BRITEVEX.UI.Setting;
using BRITEVEX.UI.Shop;
using BRITEVEX.UI.StarterPack;
using BRITEVEX.UI.Upgrade;
using BRITEVEX.UI.VideoRewards;
using BRITEVEX.UISystem;
using UnityEngine;

/// <summary>
/// The menu scene's screens and dialogs. The splash shows until the profile is loaded (a name is
/// registered), then the main hub; the back key opens the exit dialog.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager ins;
    public SplashScreen splashScreen;
    public MainScreen mainScreen;
    public SettingDialog settingDialog;
    public NotificationDialog notificationDialog;
    public ExitDialog exitDialog;
    public AchievementDialog achievementDialog;
    public StarterPackDialog starterPackDialog;
    public ShopDialog shopDialog;
    public VideoRewardsDialog videoRewardsDialog;
    public MapScreen mapScreen;
    public PlayGameDialog playGameDialog;
    public UpgradeScreen upgradeScreen;
    public BRITEVEX.UI.DailyQuest.DailyQuestDialog dailyQuestDialog;
    public BRITEVEX.Investment.InvestmentDialog invesmentDialog;
    public BRITEVEX.UI.Rank.RankAndStatsDialog rankStatsDialog;
    public BRITEVEX.UI.LeaderBoardDialog.LeaderboardDialog leaderboardDialog;

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        splashScreen.Show();
        ShowMainWhenLoaded();
    }

    void Update()
    {
        ShowMainWhenLoaded();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitDialog.Show();
        }
    }

    /// <summary>
    /// The splash gives way to the hub once the profile is loaded: a name is registered ("0" is
    /// Perloader's name of a profile not yet registered). The hub's centre shows the saved hero.
    /// </summary>
    void ShowMainWhenLoaded()
    {
        if (splashScreen.gameObject.activeSelf && Perloader.ins.Name != "0")
        {
            splashScreen.Hide();
            mainScreen.Show();
            mainScreen.OnShow();
        }
    }
}
