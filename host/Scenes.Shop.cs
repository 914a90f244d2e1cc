// The shop, the starter pack, the investment and the video rewards dialogs of the menu scene;
// IAPManager of the persistent root.
using BRITEVEX.Investment;
using BRITEVEX.UI.IAP;
using BRITEVEX.UI.Shop;
using BRITEVEX.UI.StarterPack;
using BRITEVEX.UI.VideoRewards;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// IAPManager is made under the persistent root and takes its product list from
        /// products.json.
        /// </summary>
        static void BuildIAP(Transform root) => Build.Data(Build.Make<IAPManager>(root), "products.json");

        static void BuildShop(GameManager gm, Transform canvas)
        {
            var shop = gm.shopDialog = Dialog<ShopDialog>(canvas);
            // The tab names produce the field and object names. For example, index 2 yields the
            // toggle toogleGem and the object frameGem. Only tab 0 starts with its toggle on and
            // its frame active.
            string[] tabs = { "Package", "Investment", "Gem" };
            var toggles = new Toggle[3];
            var frames = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                toggles[i] = Build.Child<Toggle>(shop, "toogle" + tabs[i]);
                toggles[i].isOn = i == 0;
                frames[i] = Build.Obj("frame" + tabs[i], shop.transform, i == 0).transform;
                Build.Set(shop, "frame" + tabs[i], frames[i].gameObject);
            }
            // The scene's ToggleGroup: a toggle switched on turns the others off; the one on stays on.
            foreach (var t in toggles)
                t.onValueChanged.AddListener(on =>
                {
                    // When the on toggle is clicked off, every toggle is off, so it is switched
                    // back on. That call fires this listener again with on true, which only clears
                    // toggles that are already off.
                    if (on) foreach (var o in toggles) { if (o != t) o.isOn = false; }
                    else if (System.Array.TrueForAll(toggles, o => !o.isOn)) t.isOn = true;
                });
            foreach (var f in new[] { "btnMost", "btnSupply", "btnBest" })
                Build.Set(shop, f, Build.Make<Button>(frames[0], f));
            // There are two investment buttons. btnInvestment[0] buys type 1 and btnInvestment[1]
            // buys type 2, and the copy n keeps each handler's own type.
            for (int type = 1; type <= 2; type++)
            {
                int n = type;
                Build.Make<Button>(frames[1], $"btnInvestment[{type - 1}]").onClick.AddListener(() => IAPManager.ins.BuyInvestment(n));
            }
            // The six gem buttons go under the Gem frame, frames[2].
            Build.Array<Button>(shop, "btnGem", 6, frames[2]);

            gm.starterPackDialog = Dialog<StarterPackDialog>(canvas);

            var invest = gm.invesmentDialog = Dialog<InvestmentDialog>(canvas);
            Build.Child<EnhancedScroller>(invest, "myScroller");
            // The cell prefab is renamed and hidden so that it is not shown as a row of its own.
            var cell = Build.Child<InvestmentCellView>(invest, "investmentCellViewPrefabs");
            cell.name = "InvestmentCellView";
            cell.gameObject.SetActive(false);
            Build.Blanks(cell, "doneOrNot", 2);
            Build.Blanks(cell, "spriteAll", 2);
            Build.Fill(cell.gameObject);

            // This dialog is made without Dialog, so its close button can run OnCloseCheck before
            // Hide, in the order the listeners were added.
            var video = gm.videoRewardsDialog = Build.Make<VideoRewardsDialog>(canvas);
            var close = Build.Make<Button>(video.transform, "btnClose");
            close.onClick.AddListener(video.OnCloseCheck);
            close.onClick.AddListener(video.Hide);
            var btn = Build.Array<Button>(video, "btn", 5);
            var done = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Watch buttons pass 1 to 5, so btn[0] calls OnWatch(1). Each button has an
                // inactive done[i] mark.
                int n = i + 1;
                btn[i].onClick.AddListener(() => video.OnWatch(n));
                done[i] = Build.Obj($"done[{i}]", video.transform, false);
            }
            Build.Set(video, "done", done);
            // The badge is the main screen's videoRewardsImg, so BuildMain must run before
            // BuildShop, as BuildMenu orders them.
            Build.Set(video, "videoRewardsRedImg", Build.Get(gm.mainScreen, "videoRewardsImg"));
        }
    }
}
