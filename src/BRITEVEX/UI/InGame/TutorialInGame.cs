/*
 * In-game tutorial shown as a sequence of step objects. Show activates the panel and the current
 * step. While the panel is active, each mouse press hides that step and shows the next one. After
 * the last step, or on a skip, it sets Tutorials[2] to 1 and hides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace BRITEVEX.UI.InGame
{
    public class TutorialInGame : MonoBehaviour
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
            Perloader.ins.Tutorials[2] = 1;
            Hide();
        }
        public void Show()
        {
            gameObject.SetActive(true);
            steps[count].SetActive(true);
        }
       
        public void Hide()
        {
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Update runs only while the object is active, so clicks advance steps only while the
        /// tutorial is shown; count is kept between Show calls.
        /// </summary>
        private void Update()
        {
            if(Input.GetMouseButtonDown(0))
            {
                steps[count].SetActive(false);
                count++;
                if(count< steps.Length)
                {
                    steps[count].SetActive(true);
                }
                else
                {
                    Perloader.ins.Tutorials[2] = 1;
                    Hide();
                }
            }
        }
    }
}
