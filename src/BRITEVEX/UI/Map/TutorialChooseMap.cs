/*
 * Map tutorial overlay. MapScreen.Show shows or hides it based on Tutorials[1], and skipping sets
 * that flag to 1 and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Map
{
    public class TutorialChooseMap : MonoBehaviour
    {
        [SerializeField] private Button skipBtn;
        void Start()
        {
            skipBtn.onClick.AddListener(OnSkip);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        void OnSkip()
        {
            Perloader.ins.Tutorials[1] = 1;
            Hide();
        }
    }

}
