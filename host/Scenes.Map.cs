// The world map and the level-start dialog of the menu scene; LevelManager and LoadingPanel of the
// persistent root.
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using BRITEVEX.UI.Map;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// The level tables of both maps and the easy coin table are all read into the same
        /// LevelManager under the persistent root.
        /// </summary>
        static void BuildLevelManager(Transform root)
        {
            var lm = Build.Make<LevelManager>(root);
            Build.Data(lm, "dbLevelsMap1.json");
            Build.Data(lm, "dbLevelsMap2.json");
            Build.Data(lm, "dbCoinsEasy.json");
        }

        static void BuildLoadingPanel(Transform root)
        {
            var loading = Build.Make<LoadingPanel>(root);
            // A third argument of false makes the object inactive, as BuildMenu does for its root,
            // so the loading panel starts hidden until LoadingPanel shows it.
            Build.Set(loading, "panel", Build.Obj("panel", loading.transform, false));
        }

        /// <summary>MapScreen and PlayGameDialog under the menu's canvas, hidden, each with its
        /// btnClose.</summary>
        static void BuildMap(GameManager gm, Transform canvas)
        {
            var map = Dialog<MapScreen>(canvas);
            map.gameObject.SetActive(false);
            gm.mapScreen = map;
            // Each of the two worlds gets an inactive mapObject[w] holding ten CellMaps, which are
            // stored in the field cellMapsWorld1 or cellMapsWorld2. For example, w = 1, i = 0
            // gives the object cellMapsWorld2[0] under mapObject[1], with index 1.
            var worlds = new GameObject[2];
            for (int w = 0; w < 2; w++)
            {
                worlds[w] = Build.Obj($"mapObject[{w}]", map.transform, false);
                var field = "cellMapsWorld" + (w + 1);
                var cells = new CellMap[10];
                for (int i = 0; i < 10; i++)
                {
                    cells[i] = Build.Make<CellMap>(worlds[w].transform, $"{field}[{i}]");
                    // Cell indices count from 1, so the ten cells of a world carry 1 to 10.
                    cells[i].index = i + 1;
                    Build.Set(cells[i], "lightObj", Build.Obj("lightObj", cells[i].transform, false));
                    Build.Array<Image>(cells[i], "starts", 3);
                    Build.Blanks(cells[i], "startOpenOrNot", 2);
                    Build.Blanks(cells[i], "mapOpenOrNot", 2);
                }
                Build.Set(map, field, cells);
            }
            Build.Set(map, "mapObject", worlds);
            // There is one toggle per difficulty. The toggle's position is cast to
            // CONSTANTS.Difficulty, so 0, 1 and 2 map to the first three values, and only the
            // first starts on.
            var toggles = Build.Array<Toggle>(map, "toggleDiff", 3);
            for (int i = 0; i < 3; i++)
            {
                toggles[i].isOn = i == 0;
                var choose = toggles[i].gameObject.AddComponent<ButtonChooseDiffMap>();
                choose.diff = (CONSTANTS.Difficulty)i;
                choose.mapScreen = map;
                Build.Set(choose, "toogleAll", toggles);
            }
            // The scene's ToggleGroup: a toggle switched on first turns the others off.
            foreach (var t in toggles)
                t.onValueChanged.AddListener(on => { if (on) foreach (var o in toggles) if (o != t) o.isOn = false; });
            // Fill runs only after every field above has been set by hand.
            Build.Fill(map.gameObject);

            var dialog = Dialog<PlayGameDialog>(canvas);
            dialog.gameObject.SetActive(false);
            gm.playGameDialog = dialog;
            var counts = new TextMeshProUGUI[6];
            var circles = new GameObject[6];
            // There are six booster buttons, each with its count text and an inactive circles
            // marker.
            for (int i = 0; i < 6; i++)
            {
                var booster = Build.Make<Button>(dialog.transform, "booster" + i);
                // The loop variable is copied because all handlers would otherwise share the one
                // i, and after the loop ends it is 6. With the copy, booster2 calls
                // OnClickBooster(2).
                int n = i;
                booster.onClick.AddListener(() => dialog.OnClickBooster(n));
                counts[i] = Build.Make<TextMeshProUGUI>(booster.transform, $"numberBooster[{i}]");
                circles[i] = Build.Obj($"circles[{i}]", booster.transform, false);
            }
            Build.Set(dialog, "numberBooster", counts);
            Build.Set(dialog, "circles", circles);
            // The bottom panel starts inactive and holds the selected booster's image, its three
            // texts, the gold or gem icon and btnBuy.
            var panel = Build.Obj("panelBottom", dialog.transform, false);
            Build.Set(dialog, "panelBottom", panel);
            Build.Set(dialog, "imgBooster", Build.Make<Image>(panel.transform, "imgBooster"));
            foreach (var f in new[] { "nameText", "desText", "valueText" })
                Build.Set(dialog, f, Build.Make<TextMeshProUGUI>(panel.transform, f));
            Build.Set(dialog, "goldOrGem", Build.Make<Image>(panel.transform, "goldOrGem"));
            Build.Set(dialog, "btnBuy", Build.Make<Button>(panel.transform, "btnBuy"));
            // The six booster sprites match the six buttons above.
            Build.Blanks(dialog, "boosterSprite", 6);
            Build.Blanks(dialog, "goldorGemSprite", 2);
            Build.Blanks(dialog, "spriteStarOnOrOff", 2);
            Build.Fill(dialog.gameObject);
        }
    }
}
