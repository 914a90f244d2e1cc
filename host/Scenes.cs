// The scenes, built in code as Unity's scene files would hold them.
using BRITEVEX.Achievement;
using BRITEVEX.DailyQuest;
using BRITEVEX.UI.IAP;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        public static void Register()
        {
            // "Menu" and "Battle" are the names BattleManager passes to LoadingPanel.LoadLevel, so
            // these keys must stay in step with those calls.
            StubEngine.RegisterScene("Menu", BuildMenu);
            StubEngine.RegisterScene("Battle", BuildBattle);
        }

        /// <summary>The root that lives as long as the game: Perloader, its managers, the register
        /// panel and the services.</summary>
        public static void BuildPersistent()
        {
            mixer = new UnityEngine.Audio.AudioMixer { name = "masterMixer" };
            // The root starts inactive, so no Awake runs under it until it is switched on at the
            // end, after every field below is set.
            var root = Build.Obj("Perloader", null, false);
            var perloader = root.AddComponent<Perloader>();
            var achievements = Build.Child<AchievementManager>(perloader, "achievementManager");
            achievements.name = "AchievementManager";
            // AchievementManager.Awake sizes its arrays from this list, so the data must be in
            // place before the root goes active. The list order must match Achievementype, which
            // BattleManager uses as indexes.
            Build.Data(achievements, "achievements.json");
            Build.Child<DailyQuestManager>(perloader, "dailyQuestManager").name = "DailyQuestManager";
            BuildLevelManager(root.transform);

            var panel = Build.Obj("registerPanel", root.transform, false);
            Build.Set(perloader, "registerPanel", panel);
            var register = panel.AddComponent<RegisterScripts>();
            // One input field is shared: Perloader and RegisterScripts both hold the same
            // instance.
            var input = Build.Make<TMP_InputField>(panel.transform, "inputFieldName");
            Build.Set(perloader, "inputFieldName", input);
            Build.Set(register, "inputText", input);
            Build.Set(perloader, "btnCreate", Build.Make<Button>(panel.transform, "btnCreate"));
            Build.Set(register, "btnRandom", Build.Make<Button>(panel.transform, "btnRandom"));
            Build.Set(register, "assetName", new TextAsset(Build.ReadData("names.txt")) { name = "names" });
            var wait = Build.Make<LoadingRotate>(panel.transform, "waitLoadCheckName");
            wait.gameObject.SetActive(false);
            Build.Set(perloader, "waitLoadCheckName", wait.gameObject);
            var already = Build.Make<AlreadyNameScripts>(panel.transform, "alreadyName");
            already.gameObject.SetActive(false);
            perloader.alreadyName = already;
            BuildServices(root.transform);
            Build.Fill(root);
            // Keeps the root and every manager under it alive across scene loads.
            Object.DontDestroyOnLoad(root);
            // Activating runs Awake throughout the tree, with every reference already in place.
            root.SetActive(true);
        }

        /// <summary>
        /// The services sit under the root, so they share its lifetime and wake with it.
        /// </summary>
        static void BuildServices(Transform root)
        {
            Build.Make<FireBaseManager>(root);
            BuildIAP(root);
            Build.Make<AdManager>(root);
            BuildLoadingPanel(root);
        }
    }
}
