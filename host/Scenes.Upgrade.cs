// The upgrade screen of the menu scene: the skill tree, its nodes itemSkills[0..16] each wired to
// SetSkill(n), as the inspector does.
using BRITEVEX.UI.Upgrade;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>The upgrade screen under the canvas; its badge is the hub's upgradeRedImg, so
        /// BuildMain runs first.</summary>
        static void BuildUpgrade(GameManager gm, Transform canvas)
        {
            var screen = gm.upgradeScreen = Build.Make<UpgradeScreen>(canvas);
            var skill = Build.Make<SkillUpgrade>(screen.transform);
            Build.Set(screen, "skillUpgrade", skill);
            var nodes = Build.Array<SkillItemScript>(skill, "itemSkills", 17);
            for (int i = 0; i < nodes.Length; i++)
            {
                int n = i + 1;
                nodes[i].gameObject.AddComponent<Button>().onClick.AddListener(() => skill.SetSkill(n));
            }
            // The buy button's look and interactivity are its CanvasGroup's.
            var buy = Build.Child<Button>(skill, "btnBuy");
            Build.Set(skill, "grButtonBuy", buy.gameObject.AddComponent<CanvasGroup>());
            Build.Blanks(skill, "spirteSkill", nodes.Length);
            Build.Blanks(skill, "spriteGemOrCP", 2);
            Build.Set(skill, "upgradeRedImg", Build.Get(gm.mainScreen, "upgradeRedImg"));
            Build.Fill(screen.gameObject);
        }
    }
}
