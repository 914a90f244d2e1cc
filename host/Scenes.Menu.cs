// The menu scene: GameManager and every screen and dialog it names, each a child of its Canvas.
using BRITEVEX.Contans;
using BRITEVEX.UI.Exit;
using BRITEVEX.UI.Main;
using BRITEVEX.UI.Notification;
using BRITEVEX.UI.Setting;
using BRITEVEX.UISystem;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        static void BuildMenu()
        {
            var root = Build.Obj("GameManager", null, false);
            var gm = root.AddComponent<GameManager>();
            var canvas = Build.Obj("Canvas", root.transform).transform;
            BuildMain(gm, canvas);
            BuildUpgrade(gm, canvas);
            BuildSetting(gm, canvas);
            BuildMap(gm, canvas);
            BuildShop(gm, canvas);
            BuildRanks(gm, canvas);
            gm.notificationDialog = Dialog<NotificationDialog>(canvas);
            gm.exitDialog = Dialog<ExitDialog>(canvas);
            Build.Fill(root);
            // Every screen starts hidden: GameManager shows the splash, then the hub.
            foreach (var s in root.GetComponentsInChildren<UISystemScreen>(true)) s.gameObject.SetActive(false);
            root.SetActive(true);
        }

        static void BuildMain(GameManager gm, Transform canvas)
        {
            gm.splashScreen = Build.Make<SplashScreen>(canvas);
            var main = gm.mainScreen = Build.Make<MainScreen>(canvas);
            Build.Data(main, "hero1DB.json");
            Build.Data(main, "hero2DB.json");
            Build.Blanks(main, "spriteRank", CONSTANTS.ExpLevel.Length);
            Heroes(main, "herosObj", 1);
            Heroes(main, "herosObjSlot", 0);
            Build.Child<TextMeshProUGUI>(main, "nameHeroText").text = "Slayer";
            Build.Fill(main);
            // The badges are off until Init lights them.
            foreach (var badge in new[] { "upgradeRedImg", "achievementRedImg", "dailyquestRedImg", "videoRewardsImg", "rankImg" })
                ((GameObject)Build.Get(main, badge)).SetActive(false);
        }

        /// <summary>The two heroes' objects field[0] and field[1]; element <paramref name="hidden"/> starts hidden.</summary>
        static void Heroes(Component owner, string field, int hidden)
        {
            var objs = new[] { Build.Obj(field + "[0]", owner.transform), Build.Obj(field + "[1]", owner.transform) };
            objs[hidden].SetActive(false);
            Build.Set(owner, field, objs);
        }

        /// <summary>The setting dialog: its sliders, in the mixer's decibels, drive MixLevels.</summary>
        static void BuildSetting(GameManager gm, Transform canvas)
        {
            var setting = gm.settingDialog = Dialog<SettingDialog>(canvas);
            var mix = Mix(gm.transform);
            VolumeSlider(setting, "sliderBG").onValueChanged.AddListener(mix.SetMusicLv);
            VolumeSlider(setting, "sliderFX").onValueChanged.AddListener(mix.SetSfxLv);
        }

        /// <summary>The game's one mixer asset, shared by the scenes (made anew at each start).</summary>
        static AudioMixer mixer;

        static MixLevels Mix(Transform parent)
        {
            var mix = Build.Make<MixLevels>(parent);
            mix.masterMixer = mixer;
            return mix;
        }

        static Slider VolumeSlider(Component setting, string field)
        {
            var slider = Build.Child<Slider>(setting, field);
            slider.minValue = -80;
            slider.maxValue = 0;
            return slider;
        }

        /// <summary>A dialog under the canvas with its close button, btnClose, that hides it.</summary>
        static T Dialog<T>(Transform canvas) where T : UISystemScreen
        {
            var dialog = Build.Make<T>(canvas);
            Build.Make<Button>(dialog.transform, "btnClose").onClick.AddListener(dialog.Hide);
            return dialog;
        }
    }
}
