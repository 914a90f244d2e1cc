using BRITEVEX.UISystem;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Upgrade
{
    /// <summary>
    /// The skill-tree screen. Show rebuilds the tree for the current hero; closing refreshes the
    /// hub's upgrade badge.
    /// </summary>
    public class UpgradeScreen : UISystemScreen
    {
        [SerializeField] SkillUpgrade skillUpgrade;
        [SerializeField] TutorialUpgrade tutorialUpgrade;
        [SerializeField] Button btnClose;

        void Start()
        {
            btnClose.onClick.AddListener(OnClose);
        }

        public override void Show()
        {
            skillUpgrade.Init();
            // Slot 4 of Tutorials stays 0 until the upgrade tutorial is skipped.
            if (Perloader.ins.Tutorials[4] == 0)
            {
                tutorialUpgrade.Show();
            }
            else
            {
                tutorialUpgrade.Hide();
            }
            base.Show();
        }

        void OnClose()
        {
            skillUpgrade.OnCloseCheck();
            Hide();
        }
    }
}
