/*
 * Shows the world map and picks the world, difficulty and highlighted tile from the star arrays in
 * Perloader. Show and the next/back buttons rebuild the view through InitScreen or InitScreen2.
 * These scan the arrays into progressCode, switch the active map object, and set the difficulty
 * toggle and LevelManager.diff before calling InitMap1 or InitMap2. Those refresh every CellMap
 * for the difficulty, switch individual highlights relative to progressCode, and store the
 * difficulty in holdDiff for the paging handlers. progressCode, holdObject and holdDiff are
 * shared, so InitMap1 and InitMap2 work from the progressCode the last InitScreen or InitScreen2
 * left.
 */
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Map
{
    public class MapScreen : UISystem.UISystemScreen
    {
        /// <summary>
        /// Map roots, element 0 for world 1 and element 1 for world 2. Only the one held in
        /// holdObject is left active.
        /// </summary>
        [SerializeField] private GameObject[] mapObject;
        [SerializeField] private Button settingbtn;
        /// <summary>
        /// Tiles of world 1 in mission order. Element k matches saved array position k, so
        /// progressCode + 1 selects the tile after the last cleared one.
        /// </summary>
        [SerializeField] private CellMap[] cellMapsWorld1;
        [SerializeField] private CellMap[] cellMapsWorld2;
        /// <summary>
        /// Indexed 0 Normal, 1 Hard, 2 Crazy by the init methods. OnNext and OnBack index it by the
        /// cast Difficulty value instead, so that value must follow the same order.
        /// </summary>
        [SerializeField] private Toggle[] toggleDiff;
        /// <summary>
        /// Furthest progress in the current world. It is the last position with stars, plus 0 for
        /// Normal, 10 for Hard or 20 for Crazy.
        /// </summary>
        int progressCode;

        [SerializeField] private Image imgBackGround;
        [SerializeField] private Button nextBtn;
        [SerializeField] private Button backBtn;
        /// <summary>
        /// Map object made active last, so the next switch can hide it. It is null until the first
        /// switch.
        /// </summary>
        GameObject holdObject;
        /// <summary>
        /// Difficulty passed to the latest InitMap1 or InitMap2 call. OnNext and OnBack apply it
        /// again after paging.
        /// </summary>
        CONSTANTS.Difficulty holdDiff;
        public CONSTANTS.Difficulty maxDiff;
        public TutorialChooseMap choosemapTutorials;
        /// <summary>
        /// Handlers are added only here and not in Show, so showing the screen again does not stack
        /// listeners.
        /// </summary>
        void Start()
        {
            settingbtn.onClick.AddListener(OnSetting);
            nextBtn.onClick.AddListener(OnNext);
            backBtn.onClick.AddListener(OnBack);

        }

        /// <summary>
        /// Lets LevelManager.SetIndexWorld pick the world and rebuilds the map. It then hides next
        /// once indexWorld reaches maxWorld and hides back on world 1.
        /// </summary>
        public override void Show()
        {
            LevelManager.ins.SetIndexWorld();
            InitScreen();
            if (LevelManager.ins.indexWorld >= LevelManager.ins.maxWorld)
            {
                nextBtn.gameObject.SetActive(false);
            }
            else
            {
                nextBtn.gameObject.SetActive(true);
            }
            if (LevelManager.ins.indexWorld == 1)
            {
                backBtn.gameObject.SetActive(false);
            }
            else
            {
                backBtn.gameObject.SetActive(true);
            }
            // The map tutorial stays up until Tutorials[1] is set, either by clicking mission 1 or
            // by skipping the tutorial.
            if (Perloader.ins.Tutorials[1] == 0)
            {
                choosemapTutorials.Show();
            }
            else
            {
                choosemapTutorials.Hide();
            }
            base.Show();
        }

        /// <summary>
        /// Rebuilds the current world's map from saved progress. progressCode is reset first so a value
        /// left from an earlier world or call does not leak in.
        /// </summary>
        public void InitScreen()
        {
            progressCode=0;
            if (LevelManager.ins.indexWorld == 1)
            {
                if (holdObject != null)
                {
                    holdObject.SetActive(false);
                }
                mapObject[0].SetActive(true);
                holdObject = mapObject[0];

                //check xem nếu map một
                #region Map1
                for (int i = 0; i < Perloader.ins.World1Mission_Normal.Length; i++)
                {
                    // Each scan keeps the last position with stars, and the Hard and Crazy scans
                    // overwrite it, so the highest difficulty with any stars wins. Example: Normal
                    // cleared through position 9 and Hard positions 0 to 2 cleared give 9, then
                    // 12. An empty Crazy array leaves 12.
                    if (Perloader.ins.World1Mission_Normal[i] > 0)
                    {
                        progressCode=i;
                    }
                }

                for (int i = 0; i < Perloader.ins.World1Mission_Hard.Length; i++)
                {
                    if (Perloader.ins.World1Mission_Hard[i] > 0)
                    {
                        progressCode = i+10;
                    }
                }
                for (int i = 0; i < Perloader.ins.World1Mission_Crazy.Length; i++)
                {
                    if (Perloader.ins.World1Mission_Crazy[i] > 0)
                    {
                        progressCode = i+20;
                    }
                }

                // Below 9 stays on Normal. Exactly 9 means Normal's last tile is cleared, so Hard
                // opens at tile 0. 10 to 18 stays on Hard, 19 opens Crazy at tile 0, 20 to 28
                // stays on Crazy, and 29 or above means Crazy is cleared.
                if (progressCode < 10)
                {
                    if (progressCode < 9)
                    {
                        toggleDiff[0].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Normal;
                        InitMap1(CONSTANTS.Difficulty.Normal);
                        // progressCode 0 can mean either nothing cleared or only mission 1 cleared, so
                        // the saved entry decides which one is lit.
                        if (progressCode == 0)
                        {
                            if (Perloader.ins.World1Mission_Normal[0] > 0)
                            {
                                cellMapsWorld1[1].OpenLight();
                            }
                            else
                            {
                                cellMapsWorld1[0].OpenLight();
                            }
                        }
                        else
                        {
                            // Lights the next tile. For example, progressCode 4 lights
                            // cellMapsWorld1[5], the sixth mission.
                            cellMapsWorld1[progressCode + 1].OpenLight();
                        }

                    }
                    else
                    {
                        toggleDiff[1].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Hard;
                        InitMap1(CONSTANTS.Difficulty.Hard);
                        cellMapsWorld1[0].OpenLight();
                    }
                }

                else if (progressCode < 20)
                {
                    if (progressCode < 19)
                    {
                        toggleDiff[1].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Hard;
                        InitMap1(CONSTANTS.Difficulty.Hard);
                        // For example, progressCode 13 lights cellMapsWorld1[4], Hard's fifth mission.
                        cellMapsWorld1[progressCode - 10 + 1].OpenLight();
                    }
                    else
                    {
                        toggleDiff[2].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                        InitMap1(CONSTANTS.Difficulty.Crazy);
                        cellMapsWorld1[0].OpenLight();
                    }
                }
                else if (progressCode < 29)
                {
                    toggleDiff[2].isOn = true;
                    LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                    InitMap1(CONSTANTS.Difficulty.Crazy);
                    // Example: progressCode 24 lights cellMapsWorld1[5], Crazy's sixth mission.
                    cellMapsWorld1[progressCode - 20 + 1].OpenLight();
                }
                else
                {
                    // Crazy is finished in world 1, so the map moves to world 2 and rebuilds
                    // through a recursive call. World 2 does not recurse, so this recursion
                    // happens only once.
                    LevelManager.ins.indexWorld = 2;
                    InitScreen();
                }
                #endregion
            }

            else if (LevelManager.ins.indexWorld == 2)
            {
                if (holdObject != null)
                {
                    holdObject.SetActive(false);
                }
                mapObject[1].SetActive(true);
                holdObject = mapObject[1];

                #region Map2
                // Same scan as world 1, over the World2 arrays.
                for (int i = 0; i < Perloader.ins.World2Mission_Normal.Length; i++)
                {
                    if (Perloader.ins.World2Mission_Normal[i] > 0)
                    {
                        progressCode= i ; 
                    }
                }
                for (int i = 0; i < Perloader.ins.World2Mission_Hard.Length; i++)
                {
                    if (Perloader.ins.World2Mission_Hard[i] > 0)
                    {
                        progressCode = i + 10;
                    }
                }
                for (int i = 0; i < Perloader.ins.World2Mission_Crazy.Length; i++)
                {
                    if (Perloader.ins.World2Mission_Crazy[i] > 0)
                    {
                        progressCode= i+20;
                    }
                }

                // Same choice as world 1, except that 29 or above stays in this world.
                if (progressCode < 10)
                {
                    if (progressCode < 9)
                    {
                        toggleDiff[0].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Normal;
                        InitMap2(CONSTANTS.Difficulty.Normal);
                        if (progressCode == 0)
                        {
                            if (Perloader.ins.World2Mission_Normal[0] > 0)
                            {
                                cellMapsWorld2[1].OpenLight();
                                Debug.Log("dev test 1");
                            }
                            else 
                           { 
                                cellMapsWorld2[0].OpenLight();
                                Debug.Log("dev test 2 ");
                                    Debug.Log(progressCode + "////");

                            }
                        }
                        else
                        {
                            cellMapsWorld2[progressCode + 1].OpenLight();
                        }

                    }
                    else
                    {
                        toggleDiff[1].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Hard;
                        InitMap2(CONSTANTS.Difficulty.Hard);
                        cellMapsWorld2[0].OpenLight();
                    }
                }

                else if (progressCode < 20)
                {
                    if (progressCode < 19)
                    {
                        toggleDiff[1].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Hard;
                        InitMap2(CONSTANTS.Difficulty.Hard);
                        cellMapsWorld2[progressCode - 10 + 1].OpenLight();
                    }
                    else
                    {
                        toggleDiff[2].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                        InitMap2(CONSTANTS.Difficulty.Crazy);
                        cellMapsWorld2[0].OpenLight();
                    }
                }
                else if (progressCode < 29)
                {
                    toggleDiff[2].isOn = true;
                    LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                    InitMap2(CONSTANTS.Difficulty.Crazy);
                    cellMapsWorld2[progressCode - 20 + 1].OpenLight();
                }
                else
                {
                    // Crazy is finished in world 2 too: the map stays on Crazy with no mission lit.
                    toggleDiff[2].isOn = true;
                    LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                    InitMap2(CONSTANTS.Difficulty.Crazy);
                }
                #endregion
            }
            // Records the difficulty just chosen. After the world 1 recursion this runs twice with
            // the same value.
            LevelManager.ins.maxDiff = LevelManager.ins.diff;
        }

        /// <summary>
        /// Variant used when paging worlds. progressCode is reset first so the previous world's progress
        /// does not leak in.
        /// </summary>
        public void InitScreen2()
        {
            progressCode=0;
            if (LevelManager.ins.indexWorld == 1)
            {
                if (holdObject != null)
                {
                    holdObject.SetActive(false);
                }
                mapObject[0].SetActive(true);
                holdObject = mapObject[0];

                //check xem nếu map một
                #region Map1
                for (int i = 0; i < Perloader.ins.World1Mission_Normal.Length; i++)
                {
                    if (Perloader.ins.World1Mission_Normal[i] > 0)
                    {
                        progressCode = i;
                    }
                }

                for (int i = 0; i < Perloader.ins.World1Mission_Hard.Length; i++)
                {
                    if (Perloader.ins.World1Mission_Hard[i] > 0)
                    {
                        progressCode = i + 10;
                    }
                }
                for (int i = 0; i < Perloader.ins.World1Mission_Crazy.Length; i++)
                {
                    if (Perloader.ins.World1Mission_Crazy[i] > 0)
                    {
                        progressCode = i + 20;
                    }
                }

                // Same choice as InitScreen, but with no branch for 29 or above. In that case the
                // toggle, LevelManager.diff, the tiles and holdDiff all stay as they were, and the
                // world does not advance. Unlike InitScreen, this method never updates
                // LevelManager.maxDiff.
                if (progressCode < 10)
                {
                    if (progressCode < 9)
                    {
                        toggleDiff[0].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Normal;
                        InitMap1(CONSTANTS.Difficulty.Normal);
                        if (progressCode == 0)
                        {
                            if (Perloader.ins.World1Mission_Normal[0] > 0)
                            {
                                cellMapsWorld1[1].OpenLight();
                            }
                            else
                            {
                                cellMapsWorld1[0].OpenLight();
                            }
                        }
                        else
                        {
                            cellMapsWorld1[progressCode + 1].OpenLight();
                        }

                    }
                    else
                    {
                        toggleDiff[1].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Hard;
                        InitMap1(CONSTANTS.Difficulty.Hard);
                        cellMapsWorld1[0].OpenLight();
                    }
                }

                else if (progressCode < 20)
                {
                    if (progressCode < 19)
                    {
                        toggleDiff[1].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Hard;
                        InitMap1(CONSTANTS.Difficulty.Hard);
                        cellMapsWorld1[progressCode - 10 + 1].OpenLight();
                    }
                    else
                    {
                        toggleDiff[2].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                        InitMap1(CONSTANTS.Difficulty.Crazy);
                        cellMapsWorld1[0].OpenLight();
                    }
                }
                else if (progressCode < 29)
                {
                    toggleDiff[2].isOn = true;
                    LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                    InitMap1(CONSTANTS.Difficulty.Crazy);
                    cellMapsWorld1[progressCode - 20 + 1].OpenLight();
                }
                #endregion
            }

            else if (LevelManager.ins.indexWorld == 2)
            {
                if (holdObject != null)
                {
                    holdObject.SetActive(false);
                }
                mapObject[1].SetActive(true);
                holdObject = mapObject[1];
                #region Map2
                for (int i = 0; i < Perloader.ins.World2Mission_Normal.Length; i++)
                {
                    if (Perloader.ins.World2Mission_Normal[i] > 0)
                    {
                        progressCode = i;
                    }
                }
                for (int i = 0; i < Perloader.ins.World2Mission_Hard.Length; i++)
                {
                    if (Perloader.ins.World2Mission_Hard[i] > 0)
                    {
                        progressCode = i + 10;
                    }
                }
                for (int i = 0; i < Perloader.ins.World2Mission_Crazy.Length; i++)
                {
                    if (Perloader.ins.World2Mission_Crazy[i] > 0)
                    {
                        progressCode = i + 20;
                    }
                }

                // Same choice as world 1. Again, 29 or above changes nothing.
                if (progressCode < 10)
                {
                    if (progressCode < 9)
                    {
                        toggleDiff[0].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Normal;
                        InitMap2(CONSTANTS.Difficulty.Normal);
                        if (progressCode == 0)
                        {
                            if (Perloader.ins.World2Mission_Normal[0] > 0)
                            {
                                cellMapsWorld2[1].OpenLight();
                                Debug.Log("dev test 1");
                            }
                            else if(Perloader.ins.World1Mission_Crazy[9]>0)
                            {
                                cellMapsWorld2[0].OpenLight();
                                Debug.Log("dev test 2 ");
                                Debug.Log(progressCode + "////");

                            }
                        }
                        else
                        {
                            cellMapsWorld2[progressCode + 1].OpenLight();
                        }
                    }
                    else
                    {
                        toggleDiff[1].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Hard;
                        InitMap2(CONSTANTS.Difficulty.Hard);
                        cellMapsWorld2[0].OpenLight();
                    }
                }

                else if (progressCode < 20)
                {
                    if (progressCode < 19)
                    {
                        toggleDiff[1].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Hard;
                        InitMap2(CONSTANTS.Difficulty.Hard);
                        cellMapsWorld2[progressCode - 10 + 1].OpenLight();
                    }
                    else
                    {
                        toggleDiff[2].isOn = true;
                        LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                        InitMap2(CONSTANTS.Difficulty.Crazy);
                        cellMapsWorld2[0].OpenLight();
                    }
                }
                else if (progressCode < 29)
                {
                    toggleDiff[2].isOn = true;
                    LevelManager.ins.diff = CONSTANTS.Difficulty.Crazy;
                    InitMap2(CONSTANTS.Difficulty.Crazy);
                    cellMapsWorld2[progressCode - 20 + 1].OpenLight();
                }
                #endregion
            }
        }
        /// <summary>
        /// Nothing clamps indexWorld. It stays in range only because next is hidden once indexWorld
        /// reaches maxWorld, and InitScreen2 handles only worlds 1 and 2.
        /// </summary>
        void OnNext()
        {
            LevelManager.ins.indexWorld += 1;
            if (LevelManager.ins.indexWorld >= LevelManager.ins.maxWorld)
            {
                nextBtn.gameObject.SetActive(false);
            }
            else
            {
                nextBtn.gameObject.SetActive(true);
            }
            backBtn.gameObject.SetActive(true);
            InitScreen2();
            // holdDiff is normally what the InitMap2 call inside InitScreen2 just stored, so this
            // applies the same difficulty again. If InitScreen2 made no call, it is the previous
            // world's difficulty.
            if (LevelManager.ins.indexWorld == 2)
            {
                toggleDiff[(int)LevelManager.ins.diff].isOn = true;
                InitMap2(holdDiff);
            }
        }

        /// <summary>
        /// Pages back. Back hides on world 1, and next always shows afterwards, since a lower world
        /// always has a next one.
        /// </summary>
        void OnBack()
        {
            LevelManager.ins.indexWorld -= 1;
            if (LevelManager.ins.indexWorld == 1)
            {
                backBtn.gameObject.SetActive(false);
            }
            else
            {
                backBtn.gameObject.SetActive(true);
            }
            nextBtn.gameObject.SetActive(true);
            InitScreen2();
            // As in OnNext, this applies holdDiff again to world 1. holdDiff comes from
            // InitScreen2's call, or from the previous world if InitScreen2 made none.
            if (LevelManager.ins.indexWorld == 1)
            {
                toggleDiff[(int)LevelManager.ins.diff].isOn = true;
                InitMap1(holdDiff);
            }
        }

        void OnSetting()
        {
            GameManager.ins.settingDialog.Show();
        }

        /// <summary>
        /// Refreshes every world 1 tile for diff, then fixes the highlights. CellMap.InitMap1
        /// leaves lightObj alone, so lights from an earlier difficulty persist. This block
        /// therefore switches off the tiles another difficulty would have lit and lights the one
        /// this difficulty needs. It uses the progressCode from the last InitScreen or InitScreen2.
        /// </summary>
        public void InitMap1(CONSTANTS.Difficulty diff)
        {
            for (int i = 0; i < cellMapsWorld1.Length; i++)
            {
                cellMapsWorld1[i].InitMap1(diff);
            }
            #region Map1

            if (progressCode < 10)
            {
                // Progress is still in Normal but Hard or Crazy is viewed, so Normal's lit tiles
                // go off. At 9, with Normal finished, Hard lights its tile 0 and Crazy switches it
                // off.
                if (diff != CONSTANTS.Difficulty.Normal)
                {
                    if (progressCode == 0)
                    {
                        cellMapsWorld1[0].OffLight();
                        cellMapsWorld1[1].OffLight();
                    }
                    else
                    {
                        if (progressCode < 9)
                        {
                            cellMapsWorld1[progressCode + 1].OffLight();
                            cellMapsWorld1[0].OffLight();
                        }
                        else
                        {
                            if (diff == CONSTANTS.Difficulty.Hard)
                            {
                                cellMapsWorld1[0].OpenLight();
                            }
                            else
                            {
                                cellMapsWorld1[0].OffLight();
                            }
                        }
                    }
                }
                else
                {
                    // Viewing Normal: at 0 the first saved entry picks tile 0 (nothing cleared) or
                    // tile 1. Otherwise the tile after the last cleared one lights, none at 9, and
                    // tile 0 goes off.
                    if (progressCode == 0)
                    {
                        if (Perloader.ins.World1Mission_Normal[0] == 0)
                        {
                            cellMapsWorld1[0].OpenLight();
                        }
                        else
                        {
                            cellMapsWorld1[1].OpenLight();
                        }
                    }
                    else
                    {
                        if (progressCode < 9)
                        {
                            cellMapsWorld1[progressCode + 1].OpenLight();
                        }
                        cellMapsWorld1[0].OffLight();
                    }

                }

            }
            else if (progressCode < 20)
            {
                // Progress is in Hard but another difficulty is viewed, so Hard's next tile goes
                // off. Example: progressCode 13 viewed in Normal switches off cellMapsWorld1[4].
                // At 19 only Crazy lights tile 0, and Normal changes nothing.
                if (diff != CONSTANTS.Difficulty.Hard)
                {
                    if (progressCode < 19)
                    {
                        cellMapsWorld1[progressCode - 10 + 1].OffLight();
                    }
                    else
                    {
                        if (diff == CONSTANTS.Difficulty.Crazy)
                        {
                            cellMapsWorld1[0].OpenLight();
                        }
                    }


                    
                }
                else
                {
                    // Viewing Hard lights the next tile, none at 19. Tile 0 goes off because the
                    // branches that open a difficulty light it.
                    if (progressCode < 19)
                    {
                        cellMapsWorld1[progressCode - 10 + 1].OpenLight();
                    }
                    cellMapsWorld1[0].OffLight();

                }

            }
            else
            {
                // Progress is in Crazy. Other difficulties switch off Crazy's next tile. Viewing
                // Crazy lights that tile, none at 29 or above, and switches off tile 0.
                if (diff != CONSTANTS.Difficulty.Crazy)
                {
                    if (progressCode < 29)
                    {
                        cellMapsWorld1[progressCode - 20 + 1].OffLight();
                    }
                }
                else
                {
                    if (progressCode < 29)
                    {
                        cellMapsWorld1[progressCode - 20 + 1].OpenLight();
                    }
                    cellMapsWorld1[0].OffLight();
                }
            }

            #endregion
            holdDiff = diff;
        }

        /// <summary>
        /// World 2 counterpart of InitMap1 with the same lighting rules, apart from the Normal case
        /// at progressCode 0.
        /// </summary>
        public void InitMap2(CONSTANTS.Difficulty diff)
        {
            Debug.Log(progressCode + " number");
            for (int i = 0; i < cellMapsWorld2.Length; i++)
            {
                cellMapsWorld2[i].InitMap2(diff);
            }
            #region Map2
            if (progressCode < 10)
            {
                if (diff != CONSTANTS.Difficulty.Normal)
                {
                    if (progressCode == 0)
                    {
                        cellMapsWorld2[0].OffLight();
                        cellMapsWorld2[1].OffLight();

                    }
                    else
                    {
                        if (progressCode < 9)
                        {
                            cellMapsWorld2[progressCode + 1].OffLight();
                            cellMapsWorld2[0].OffLight();
                        }
                        else
                        {
                            if (diff == CONSTANTS.Difficulty.Hard)
                            {
                                cellMapsWorld2[0].OpenLight();
                            }
                            else
                            {
                                cellMapsWorld2[0].OffLight();
                            }

                        }
                    }
                }
                else
                {
                    if (progressCode == 0)
                    {
                        // With no world 2 mission cleared, tile 0 lights only when world 1's Crazy
                        // entry at position 9 has stars. InitScreen2 uses the same condition.
                        if (Perloader.ins.World2Mission_Normal[0] == 0)
                        {
                            if (Perloader.ins.World1Mission_Crazy[9] > 0)
                            {
                                cellMapsWorld2[0].OpenLight();
                            }
                                Debug.Log("Test Mode Normal");
                      
                        }
                        else
                        {
                            cellMapsWorld2[1].OpenLight();
                        }
                    }
                    else
                    {
                        if (progressCode < 9)
                        {
                            cellMapsWorld2[progressCode + 1].OpenLight();
                        }
                        cellMapsWorld2[0].OffLight();
                    }

                }
            }
            else if (progressCode < 20)
            {
                if (diff != CONSTANTS.Difficulty.Hard)
                {
                    if (progressCode < 19)
                    {
                        cellMapsWorld2[progressCode - 10 + 1].OffLight();
                    }
                    else
                    {
                        if (diff == CONSTANTS.Difficulty.Crazy)
                        {
                            cellMapsWorld2[0].OpenLight();
                        }
                    }


                    
                }
                else
                {
                    if (progressCode < 19)
                    {
                        cellMapsWorld2[progressCode - 10 + 1].OpenLight();
                    }
                    cellMapsWorld2[0].OffLight();

                }

            }
            else
            {
                if (diff != CONSTANTS.Difficulty.Crazy)
                {
                    if (progressCode < 29)
                    {
                        cellMapsWorld2[progressCode - 20 + 1].OffLight();
                    }
                }
                else
                {
                    if (progressCode < 29)
                    {
                        cellMapsWorld2[progressCode - 20 + 1].OpenLight();
                    }
                    cellMapsWorld2[0].OffLight();
                }

            }
            #endregion
            holdDiff = diff;

        }
    }
}
