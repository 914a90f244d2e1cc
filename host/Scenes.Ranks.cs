// The rank and stats dialog, the gold leaderboard, the achievements and the daily quests of the
// menu scene, each with its btnClose.
using BRITEVEX.Achievement;
using BRITEVEX.Contans;
using BRITEVEX.UI.Achievement;
using BRITEVEX.UI.DailyQuest;
using BRITEVEX.UI.LeaderBoardDialog;
using BRITEVEX.UI.Rank;
using EnhancedUI.EnhancedScroller;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>The four dialogs, hidden; their badges are the hub's, so BuildMain runs first.
        /// The achievement and leaderboard dialogs are the scene's active ones: their Start (the
        /// list's delegate, the gold fetch) runs at load, before any Show.</summary>
        static void BuildRanks(GameManager gm, Transform canvas)
        {
            var ranks = gm.rankStatsDialog = Dialog<RankAndStatsDialog>(canvas);
            var toggles = new[] { Build.Child<Toggle>(ranks, "toogleRank"), Build.Child<Toggle>(ranks, "toogleStats") };
            toggles[1].isOn = false;
            // The scene's ToggleGroup: a toggle switched on first turns the other off.
            foreach (var t in toggles)
                t.onValueChanged.AddListener(on => { if (on) foreach (var o in toggles) if (o != t) o.isOn = false; });
            BuildRankFrame(ranks, gm.mainScreen);
            var stats = Build.Child<StatFrame>(ranks, "statsFrame");
            Build.Blanks(stats, "spritesRank", CONSTANTS.NameLevel.Length);
            Build.Blanks(stats, "achievementSprites", AchievementManager.ins.listAchievements.Count);
            stats.gameObject.SetActive(false);

            var board = gm.leaderboardDialog = Dialog<LeaderboardDialog>(canvas);
            var coin = Build.Child<FrameCoin>(board, "frameCoin");
            coin.myScroller = Build.Make<EnhancedScroller>(coin.transform, "myScroller");
            coin.leaderboardCoinCellViewPrefabs = Prefab<LeaderBoardCoinCellView>(coin.transform);
            Build.Set(coin, "panelLoading", Label(coin.transform, "panelLoading", "Loading..."));
            Build.Set(coin, "textNeedInternet", Label(coin.transform, "textNeedInternet", "No internet connection"));

            var achievements = gm.achievementDialog = Build.Make<AchievementDialog>(canvas);
            Build.Make<Button>(achievements.transform, "btnClose").onClick.AddListener(() => { achievements.Hide(); achievements.OnClosingCheck(); });
            achievements.myScroller = Build.Make<EnhancedScroller>(achievements.transform, "myScroller");
            var row = achievements.achievementCellViewPrefabs = Prefab<AchievementCellView>(achievements.transform);
            // The second reward's row is the parent of its text, which SetData shows or hides.
            var remun3 = Build.Obj("remun3", row.transform);
            row.remun3Img = Build.Make<Image>(remun3.transform, "remun3Img");
            row.remun3Txt = Build.Make<TextMeshProUGUI>(remun3.transform, "remun3Txt");
            Build.Blanks(row, "iconRemunerative", 8);
            Build.Set(achievements, "achievementRedImg", Build.Get(gm.mainScreen, "achievementRedImg"));

            var daily = gm.dailyQuestDialog = Dialog<DailyQuestDialog>(canvas);
            var items = Build.Array<DailyQuestItem>(daily, "dailyQuestItems", 5);
            for (int i = 0; i < items.Length; i++)
            {
                items[i].numberDialog = i;
                Build.Blanks(items[i], "goldorGem", 2);
                items[i].chooseObj = Build.Obj("chooseObj", items[i].transform, false);
            }
            canvas.gameObject.AddComponent<StartedAtLoad>().dialogs = new[] { board.gameObject, achievements.gameObject };
        }

        /// <summary>The rank frame: a row rank[i] for each rank, with its texts, claimBtn and the
        /// claimed mark.</summary>
        static void BuildRankFrame(RankAndStatsDialog ranks, Component main)
        {
            var frame = Build.Child<RankDialog>(ranks, "rankFrame");
            int n = CONSTANTS.NameLevel.Length;
            var texts = new[] { "nameTexts", "gemTexts", "goldTexts", "desTexts" };
            var columns = new TextMeshProUGUI[texts.Length][];
            for (int c = 0; c < texts.Length; c++) columns[c] = new TextMeshProUGUI[n];
            var buttons = new Button[n];
            var claimed = new GameObject[n];
            for (int i = 0; i < n; i++)
            {
                var row = Build.Obj($"rank[{i}]", frame.transform).transform;
                for (int c = 0; c < texts.Length; c++) columns[c][i] = Build.Make<TextMeshProUGUI>(row, texts[c].Replace("Texts", "Text"));
                buttons[i] = Build.Make<Button>(row, "claimBtn");
                claimed[i] = Label(row, "claimed", "Claimed");
            }
            for (int c = 0; c < texts.Length; c++) Build.Set(frame, texts[c], columns[c]);
            Build.Set(frame, "claimBtns", buttons);
            Build.Set(frame, "claimedObjs", claimed);
            Build.Set(frame, "rankImg", Build.Get(main, "rankImg"));
            frame.gameObject.SetActive(false);
        }

        /// <summary>A row prefab named "row", hidden (the scene's Fill fills it).</summary>
        static T Prefab<T>(Transform parent) where T : Component
        {
            var prefab = Build.Make<T>(parent, "row");
            prefab.gameObject.SetActive(false);
            return prefab;
        }

        /// <summary>A hidden object showing <paramref name="text"/>.</summary>
        static GameObject Label(Transform parent, string name, string text)
        {
            var label = Build.Make<TextMeshProUGUI>(parent, name);
            label.text = text;
            label.gameObject.SetActive(false);
            return label.gameObject;
        }

        /// <summary>Dialogs that the scene holds active: they start with the scene and are hidden
        /// at the end of its first frame.</summary>
        sealed class StartedAtLoad : MonoBehaviour
        {
            public GameObject[] dialogs;

            void Start()
            {
                foreach (var d in dialogs) d.SetActive(true);
            }

            void LateUpdate()
            {
                foreach (var d in dialogs) d.SetActive(false);
                Destroy(this);
            }
        }
    }
}
