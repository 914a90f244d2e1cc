/*
 * Win-panel tutorial made of step objects, advanced by mouse presses while the panel is active and
 * closed with Tutorials[3] set to 1 after the last step or on a skip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace BRITEVEX.UI.InGame
{
    public class TutorialPanelWin : MonoBehaviour
    {
        [SerializeField]
        Button skipBtn;
        [SerializeField]
        GameObject[] steps;
        int count;
        private void Start()
        {
            skipBtn.onClick.AddListener(OnSkip);
        }


        void OnSkip()
        {
            Perloader.ins.Tutorials[3] = 1;
            Hide();
        }
        /// <summary>
        /// Unlike TutorialInGame, Show only activates the panel and leaves steps[count] in whatever
        /// active state it already has.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // With three steps, the first click hides steps[0] and shows steps[1], and the
                // third click sets Tutorials[3] to 1 and hides the panel.
                steps[count].SetActive(false);
                count++;
                if (count < steps.Length)
                {
                    steps[count].SetActive(true);
                }
                else
                {
                    Perloader.ins.Tutorials[3] = 1;
                    Hide();
                }
            }
        }
    }
}
