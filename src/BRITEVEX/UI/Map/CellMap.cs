/*
 * Drives one mission tile on a world map. MapScreen calls InitMap1 or InitMap2 with a difficulty.
 * That call reads the saved star counts for this tile and the mission before it, sets the three
 * star images and the tile sprite, and adds or removes the click handler. OpenLight shows the
 * highlight and also adds the click handler; OffLight only hides the highlight. A click stores
 * this tile's index in LevelManager and opens the play dialog. Clicking tile 1 also sets the
 * tutorial flag that MapScreen.Show checks.
 */
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BRITEVEX.UI.Map
{
    public class CellMap : MonoBehaviour
    {
        /// <summary>
        /// 1-based mission number. The Init methods read entry index - 1 and the earlier mission's
        /// entry index - 2, so a value of 0 or less throws IndexOutOfRangeException.
        /// </summary>
        public int index;
        [SerializeField] private Button button;
        public bool isLight;
        private bool isboss;
        [SerializeField] private Image[] starts;
        /// <summary>
        /// By how the Init methods use it, element 0 is the sprite for an earned star and element 1
        /// for an unearned one.
        /// </summary>
        [SerializeField] private Sprite[] startOpenOrNot;
        [SerializeField] private Image mapOpen;
        /// <summary>
        /// Element 1 is used when this tile has no stars, element 0 otherwise.
        /// </summary>
        [SerializeField] private Sprite[] mapOpenOrNot;

        /// <summary>
        /// Highlight that only OpenLight and OffLight touch. The Init methods leave it alone, so it
        /// keeps its state across difficulty changes until MapScreen switches it.
        /// </summary>
        [SerializeField] private GameObject lightObj;
        private int currentStars;
        /// <summary>
        /// Star count of the preceding mission, which decides whether the tile is clickable. For
        /// index 1 it is this mission's own count.
        /// </summary>
        private int beforeStars;
        /// <summary>
        /// When true at Start, the click handler is added at once, so the tile is clickable before
        /// any Init call.
        /// </summary>
        public bool isTutorials;
        // Start is called before the first frame update
        void Start()
        {
            if (isTutorials)
            {
                {
                    button.onClick.RemoveListener(OpenDialogFight);
                    button.onClick.AddListener(OpenDialogFight);

                }
            }

        }

        /// <summary>
        /// Stores this tile's index in LevelManager.indexMap, then shows the play dialog.
        /// </summary>
        void OpenDialogFight()
        {
            // Sets the same Tutorials[1] flag that TutorialChooseMap's skip button sets; once it
            // is set, MapScreen.Show hides the map tutorial.
            if (index == 1)
            {
                Perloader.ins.Tutorials[1] = 1;
            }
            LevelManager.ins.indexMap = index;
            GameManager.ins.playGameDialog.Show();

        }

        public void OpenLight()
        {
            lightObj.SetActive(true);
            // UnityEvent.AddListener does not dedupe, so the handler is removed first and a click
            // opens the dialog once however often the tile is lit or unlocked.
            button.onClick.RemoveListener(OpenDialogFight);
            button.onClick.AddListener(OpenDialogFight);
        }
        /// <summary>
        /// Only hides the highlight. The click handler stays, so the tile keeps whatever
        /// clickability the last Init call or OpenLight gave it.
        /// </summary>
        public void OffLight()
        {
            lightObj.SetActive(false);
        }

        /// <summary>
        /// Refreshes this tile for world 1. Any difficulty other than Normal or Hard reads the
        /// Crazy array.
        /// </summary>
        public void InitMap1(CONSTANTS.Difficulty diff)
        {
            // A stale beforeStars from an earlier call must not unlock the tile if a branch skips
            // assignment.
            beforeStars = 0;
            if (diff == CONSTANTS.Difficulty.Normal)
            {
                currentStars = Perloader.ins.World1Mission_Normal[index - 1];
                // Index 1 has no earlier mission, so its own entry is read. It then gets the
                // handler here only once it has stars, and otherwise depends on OpenLight or
                // isTutorials.
                if (index > 1)
                {
                    beforeStars = Perloader.ins.World1Mission_Normal[index - 2];

                }
                else
                {
                    beforeStars = Perloader.ins.World1Mission_Normal[index - 1];
                }

            }
            else if (diff == CONSTANTS.Difficulty.Hard)
            {
                currentStars = Perloader.ins.World1Mission_Hard[index - 1];
                if (index > 1)
                {
                    beforeStars = Perloader.ins.World1Mission_Hard[index - 2];
                }
                else
                {
                    beforeStars = Perloader.ins.World1Mission_Hard[index - 1];
                }
            }
            else
            {
                currentStars = Perloader.ins.World1Mission_Crazy[index - 1];
                if (index > 1)
                {
                    beforeStars = Perloader.ins.World1Mission_Crazy[index - 2];
                }
                else
                {
                    beforeStars = Perloader.ins.World1Mission_Crazy[index - 1];
                }
            }

            // 0 stars shows three empty stars and the closed sprite. 1 fills the first star. 2 and
            // 3 both fill the first two. Any other value, such as 4 or a negative, fills all
            // three. Every non-zero count uses the open sprite.
            if (currentStars == 0)
            {
                starts[0].sprite = startOpenOrNot[1];
                starts[1].sprite = startOpenOrNot[1];
                starts[2].sprite = startOpenOrNot[1];
                mapOpen.sprite = mapOpenOrNot[1];
            }
            else
            if (currentStars == 1)
            {
                starts[0].sprite = startOpenOrNot[0];
                starts[1].sprite = startOpenOrNot[1];
                starts[2].sprite = startOpenOrNot[1];
                mapOpen.sprite = mapOpenOrNot[0];
            }

            else
            if (currentStars == 2 || currentStars == 3)
            {
                starts[0].sprite = startOpenOrNot[0];
                starts[1].sprite = startOpenOrNot[0];
                starts[2].sprite = startOpenOrNot[1];
                mapOpen.sprite = mapOpenOrNot[0];
            }

            else
            {
                starts[0].sprite = startOpenOrNot[0];
                starts[1].sprite = startOpenOrNot[0];
                starts[2].sprite = startOpenOrNot[0];
                mapOpen.sprite = mapOpenOrNot[0];
            }
            // Clickable only when the previous mission has stars. With Normal entries {2, 0, 0},
            // tile 2 gets the handler and tile 3 loses it. MapScreen calls OpenLight after this,
            // so a lit tile is clickable even if this removes the handler.
            if (beforeStars == 0)
            {
                button.onClick.RemoveListener(OpenDialogFight);
            }
            else
            {
                button.onClick.RemoveListener(OpenDialogFight);
                button.onClick.AddListener(OpenDialogFight);
            }
        }
        /// <summary>
        /// World 2 counterpart of InitMap1. It reads the World2 arrays and applies the same star
        /// display and click rules.
        /// </summary>
        public void InitMap2(CONSTANTS.Difficulty diff)
        {
            beforeStars = 0;
            if (diff == CONSTANTS.Difficulty.Normal)
            {
                currentStars = Perloader.ins.World2Mission_Normal[index - 1];
                if (index > 1)
                {
                    beforeStars = Perloader.ins.World2Mission_Normal[index - 2];

                }
                else
                {
                    beforeStars = Perloader.ins.World2Mission_Normal[index - 1];
                }

            }
            else if (diff == CONSTANTS.Difficulty.Hard)
            {
                currentStars = Perloader.ins.World2Mission_Hard[index - 1];
                if (index > 1)
                {
                    beforeStars = Perloader.ins.World2Mission_Hard[index - 2];

                }
                else
                {
                    beforeStars = Perloader.ins.World2Mission_Hard[index - 1];
                }
            }
            else
            {
                currentStars = Perloader.ins.World2Mission_Crazy[index - 1];
                if (index > 1)
                {
                    beforeStars = Perloader.ins.World2Mission_Crazy[index - 2];

                }
                else
                {
                    beforeStars = Perloader.ins.World2Mission_Crazy[index - 1];
                }
            }

            if (currentStars == 0)
            {
                starts[0].sprite = startOpenOrNot[1];
                starts[1].sprite = startOpenOrNot[1];
                starts[2].sprite = startOpenOrNot[1];
                mapOpen.sprite = mapOpenOrNot[1];
            }
            else
            if (currentStars == 1)
            {
                starts[0].sprite = startOpenOrNot[0];
                starts[1].sprite = startOpenOrNot[1];
                starts[2].sprite = startOpenOrNot[1];
                mapOpen.sprite = mapOpenOrNot[0];
            }

            else
            if (currentStars == 2 || currentStars == 3)
            {
                starts[0].sprite = startOpenOrNot[0];
                starts[1].sprite = startOpenOrNot[0];
                starts[2].sprite = startOpenOrNot[1];
                mapOpen.sprite = mapOpenOrNot[0];
            }

            else
            {
                starts[0].sprite = startOpenOrNot[0];
                starts[1].sprite = startOpenOrNot[0];
                starts[2].sprite = startOpenOrNot[0];
                mapOpen.sprite = mapOpenOrNot[0];
            }
            if (beforeStars == 0)
            {
                button.onClick.RemoveListener(OpenDialogFight);
            }
            else
            {
                button.onClick.RemoveListener(OpenDialogFight);
                button.onClick.AddListener(OpenDialogFight);
            }

        }
    }
}
