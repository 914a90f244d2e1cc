/*
 * Drives the skill-tree upgrade panel for the selected hero, reading and writing skill levels,
 * SkillPoint and Gem on Perloader.ins. Init locks every node, finds the highest skill with a level
 * above zero, replays the tree's unlocks around it through UnlockSkillAfter and UnlockSkillBefore,
 * then shows that skill through SetSkill. SetSkill fills the detail texts, sets the buy button
 * through UnLockButton and stores the shown skill in skillWantUnlockOrUp. The button handler
 * UnlockOrUp reads that skill, takes payment, raises its level and refreshes the panel. Skills are
 * numbered from 1 in these methods, while the level arrays, skillInfomations, spirteSkill and
 * itemSkills are indexed from 0, so each lookup subtracts one.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace BRITEVEX.UI.Upgrade
{
    /// <summary>
    /// Unity component whose serialized references are assigned in the Inspector; the levels,
    /// SkillPoint and Gem it shows are held on Perloader.ins, not here.
    /// </summary>
    public class SkillUpgrade : MonoBehaviour
    {
        /// <summary>
        /// Shown in place of the buy button once a skill reaches level 5; MaxSkill toggles the two
        /// as a pair.
        /// </summary>
        [SerializeField] GameObject maxText;

        [SerializeField] Button btnBuy;
        /// <summary>
        /// UnLockButton sets this group to alpha 0.5 and non-interactable when the shown skill
        /// can't be bought, and back to 1 and interactable when it can; the Button object itself
        /// stays active.
        /// </summary>
        [SerializeField] CanvasGroup grButtonBuy;
        /// <summary>
        /// Refreshed only by SetSkillPoint, from Init and after a first unlock in UnlockOrUp.
        /// </summary>
        [SerializeField] TextMeshProUGUI skillPointText;

        [SerializeField] TextMeshProUGUI skillNameText;
        [SerializeField] TextMeshProUGUI desText;
        [SerializeField] TextMeshProUGUI costText;
        [SerializeField] TextMeshProUGUI levelText;
        /// <summary>
        /// Currency icon beside costText: SetSkill puts spriteGemOrCP[1] for a level-0 skill, whose
        /// first unlock is paid with SkillPoint, and spriteGemOrCP[0] for later levels, paid with
        /// Gem, so the array needs at least two entries.
        /// </summary>
        [SerializeField] Image gemOrCheckPoint;
        [SerializeField] Sprite[] spriteGemOrCP;


        [SerializeField] Image skillImg;
        /// <summary>
        /// One sprite per skill, indexed by skill number minus one.
        /// </summary>
        [SerializeField] Sprite[] spirteSkill;

        /// <summary>
        /// One entry per skill node in tree order, so skill n is itemSkills[n - 1]. UnLockItem
        /// calls Unlock and UnLockLine calls UnLockLight on these entries, UnLockButton reads
        /// isUnLock to decide whether the shown node can be bought, and Click returns the highlight
        /// object kept in objLight.
        /// </summary>
        [SerializeField] SkillItemScript[] itemSkills;
        /// <summary>
        /// Marker shown or hidden by OnCloseCheck.
        /// </summary>
        [SerializeField] GameObject upgradeRedImg;
        /// <summary>
        /// Highlight object of the selected node, as returned by Click(); Init sets it before
        /// SetSkill runs, because OpenCircle calls SetActive on it first.
        /// </summary>
        GameObject objLight;

        /// <summary>
        /// 1-based number of the skill shown in the panel; written by SetSkill and read by
        /// UnlockOrUp, so the buy button always acts on whatever SetSkill showed last.
        /// </summary>
        int skillWantUnlockOrUp;
        /// <summary>
        /// 0-based index of the highest skill with a level above zero; recomputed by Init and
        /// OnCloseCheck.
        /// </summary>
        int lastOwnedSkill;

        // Use this for initialization
        void Start()
        {
            // UnlockOrUp takes no argument; it acts on skillWantUnlockOrUp.
            btnBuy.onClick.AddListener(UnlockOrUp);
        }

        /// <summary>
        /// Rebuilds the whole tree from the saved levels and can be called again, since LockAllItem
        /// first resets every node and line. Example: levels {1,1,0,...} give lastOwnedSkill 1, so
        /// both unlock passes run for skill 2 and skill 2 is shown.
        /// </summary>
        public void Init()
        {
            // Resets every node so the unlock calls below build the state from nothing instead of
            // adding to what a previous call left.
            LockAllItem();
            // With no owned skill this stays 0, so skill 1 is highlighted and UnlockSkillAfter(1)
            // lights its line and unlocks items 1 and 2.
            lastOwnedSkill = 0;

            // Only indexHero 0 and 1 are handled. For any other value lastOwnedSkill stays 0.
            if(Perloader.ins.indexHero == 0)
            {
                // The loop keeps overwriting lastOwnedSkill, so it ends on the highest index with
                // a level above zero. For example, levels {3,1,0,2,0} give lastOwnedSkill = 3.
                for (int i = 0; i < Perloader.ins.SkillLevel.Length; i++)
                {
                    if (Perloader.ins.SkillLevel[i] > 0)
                    {
                        lastOwnedSkill = i;
                    }
                }
            }
            else if(Perloader.ins.indexHero == 1)
            {
                // Same scan over the second hero's levels.
                for (int i = 0; i < Perloader.ins.SkillLevelHero2.Length; i++)
                {
                    if (Perloader.ins.SkillLevelHero2[i] > 0)
                    {
                        lastOwnedSkill = i;
                    }
                }
            }


            // Diagnostic output only.
            Debug.Log(lastOwnedSkill.ToString()+"////");
            Debug.Log(itemSkills.Length.ToString()+"////");
            // itemSkills needs at least lastOwnedSkill + 1 entries here.
            objLight = itemSkills[lastOwnedSkill].Click();
            // Shows the current SkillPoint total.
            SetSkillPoint();
            // Both unlock passes take the 1-based number of the highest owned skill: the After
            // pass opens the nodes that follow it, the Before pass restores the path that leads to
            // it.
            UnlockSkillAfter(lastOwnedSkill + 1 );
            UnlockSkillBefore(lastOwnedSkill + 1);

            // SetSkill also calls OpenCircle, which turns off the highlight that was just set
            // above and highlights the same item again.
            SetSkill(lastOwnedSkill + 1);


        }

        /// <summary>
        /// Moves the selection highlight to 1-based skill numberSkill. The previously highlighted
        /// object is hidden before the new one is taken from Click().
        /// </summary>
        void OpenCircle(int numberSkill)
        {
            objLight.SetActive(false);
            objLight = itemSkills[numberSkill - 1].Click();
        }

        /// <summary>
        /// Shows 1-based skill numberSkill in the detail area, sets the buy button, moves the
        /// highlight to its node and makes it the target of the buy button. Init calls it for the
        /// highest owned skill and UnlockOrUp calls it after each purchase.
        /// </summary>
        public void SetSkill(int numberSkill)
        {
            // Reads only Perloader.ins and the node's isUnLock, so it doesn't depend on the texts
            // set below.
            UnLockButton(numberSkill);

            // numberSkill must lie between 1 and the lengths of skillInfomations, spirteSkill and
            // the level arrays, or these lookups throw IndexOutOfRangeException.
            skillNameText.text = Perloader.ins.skillInfomations[numberSkill - 1].NameSkill;
            skillImg.sprite = spirteSkill[numberSkill - 1];
            // Stays 0 for an indexHero other than 0 or 1, so the skill then shows as not bought.
            int skillLevel = 0;
            if(Perloader.ins.indexHero == 0)
            {
                skillLevel = Perloader.ins.SkillLevel[numberSkill - 1];
            }
            else if(Perloader.ins.indexHero == 1)
            {
                skillLevel = Perloader.ins.SkillLevelHero2[numberSkill - 1];
            }

            // Example: level 3 shows "3/5".
            levelText.text = skillLevel + "/5";
            // At level 5 or more CostSkill and ValueSkill aren't read, so those arrays only need
            // entries for levels 0 to 4.
            if (skillLevel >= 5)
            {
              
                MaxSkill(true);

            }
            else
            {
                // Level 0 means the next purchase is the first unlock, paid in SkillPoint; higher
                // levels are paid in Gem, which is also what UnLockButton and UnlockOrUp check.
                // Both branches print CostSkill[skillLevel]; only the icon differs.
                if (skillLevel == 0)
                {
                    costText.text = Perloader.ins.skillInfomations[numberSkill - 1].CostSkill[skillLevel].ToString();
                    gemOrCheckPoint.sprite = spriteGemOrCP[1];
                }
                else
                {
                    costText.text = Perloader.ins.skillInfomations[numberSkill - 1].CostSkill[skillLevel].ToString();
                    gemOrCheckPoint.sprite = spriteGemOrCP[0];
                }

                // Shows the bonus of the level being bought next, e.g. ValueSkill[2] for a level-2
                // skill, as "+ " then the value then DesSkill with nothing between them.
                desText.text = "+ " + Perloader.ins.skillInfomations[numberSkill - 1].ValueSkill[skillLevel] + Perloader.ins.skillInfomations[numberSkill - 1].DesSkill;
                MaxSkill(false);
            }


                
            
            // The highlight moves to this node, and the buy target is set last so UnlockOrUp
            // raises this skill and reads the cost just written to costText.
            OpenCircle(numberSkill);
            skillWantUnlockOrUp = numberSkill;
        }

        /// <summary>
        /// Lights the connecting line of the first Perloader.ins.MaxSkill nodes without changing
        /// whether they can be bought; MaxSkill must not exceed itemSkills.Length.
        /// </summary>
        public void UnLockAllSkill()
        {   
            for (int i = 0; i < Perloader.ins.MaxSkill; i++)
            {
                itemSkills[i].UnLockLight();
            }
        }

        /// <summary>
        /// Opens the nodes reachable once skill numberSkill is owned: each case lights that skill's
        /// own line and unlocks its node, then unlocks following nodes, some only when a sibling
        /// already has a level. The level arrays are 0-based, so SkillLevel[numberSkill] is the
        /// level of skill numberSkill + 1 and SkillLevel[numberSkill - 2] that of skill numberSkill
        /// - 1. UnlockOrUp calls it before raising the bought skill's level; Init calls it with
        /// levels already saved. Numbers outside 1 to 17 do nothing.
        /// </summary>
        public void UnlockSkillAfter(int numberSkill)
        {

            switch (numberSkill)
            {
                // Skill 1 opens skill 2.
                case 1:
                    {
                        UnLockLine(numberSkill);
                        UnLockItem(numberSkill);
                        UnLockItem(numberSkill + 1);
                        
                        break;
                    }
                // Skill 2 opens skills 3 and 4 as two siblings.
                case 2:
                    {
                        UnLockLine(numberSkill);                        
                        UnLockItem(numberSkill);                       
                        UnLockItem(numberSkill + 1);

                        UnLockItem(numberSkill + 2);
                        break;
                    }
                // Skill 3 opens skill 5 only if its sibling, skill 4 (SkillLevel[3]), already has
                // a level.
                case 3:
                    {
                        UnLockLine(numberSkill);                       
                        UnLockItem(numberSkill);                      
                        UnLockItem(numberSkill + 1);



                        // This hero 0 / hero 1 pair repeats through both switches: the same rule
                        // read from SkillLevel or from SkillLevelHero2.
                        if(Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill] > 0)
                            {                               
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        else if(Perloader.ins.indexHero == 1 && Perloader.ins.SkillLevelHero2[numberSkill] > 0)
                        {                           
                            UnLockItem(numberSkill + 2);
                        }

                        Debug.Log("test 3 slot");
                        break;
                    }
                // Skill 4 mirrors case 3: it opens skill 5 only if skill 3 (index numberSkill - 2
                // = 2) has a level, so skill 5 opens on buying whichever of 3 and 4 comes second.
                case 4:
                    {
                        UnLockLine(numberSkill);                        
                        UnLockItem(numberSkill);
                        
                        if(Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 2] > 0)
                            {                                
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        else if(Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 2] > 0)
                            {                               
                                UnLockItem(numberSkill + 1);
                            }
                        }
                       
                        break;
                    }
                // Skill 5 opens skills 6 and 7.
                case 5:
                    {
                        UnLockLine(numberSkill);
                       
                        UnLockItem(numberSkill);
                        UnLockItem(numberSkill + 1);
                        UnLockItem(numberSkill + 2);
                        break;
                    }
                // Skill 6 opens skill 8, both directly and again through the check on
                // SkillLevel[7] below.
                case 6:
                    {
                        UnLockLine(numberSkill);                        
                        UnLockItem(numberSkill);
                        UnLockItem(numberSkill + 2);
                        
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill + 1] > 0)
                            {                               
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill + 1] > 0)
                            {                                
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        break;
                    }
                // Skill 7 opens skill 9, and skill 8 only when SkillLevel[6], skill 7's own level,
                // is above 0.
                case 7:
                    {                     
                        UnLockLine(numberSkill);                        
                        UnLockItem(numberSkill);                       
                        UnLockItem(numberSkill + 2);
                        
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 1] > 0)
                            {                                
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 1] > 0)
                            {                               
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        break;
                    }
                // Skill 8 opens skill 10 only if skill 9 (SkillLevel[8]) has a level.
                case 8:
                    {
                        UnLockLine(numberSkill);                       
                        UnLockItem(numberSkill);
                        
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill] > 0)
                            {                                
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill] > 0)
                            {                               
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        break;
                    }
                // Skill 9 opens skill 10 only if skill 8 (SkillLevel[7]) has a level; together
                // with case 8 this makes skill 10 open once both 8 and 9 are owned.
                case 9:
                    {
                        UnLockLine(numberSkill);                      
                        UnLockItem(numberSkill);                        
                       
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 2] > 0)
                            {                               
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 2] > 0)
                            {                               
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        break;
                    }
                // Skill 10 opens the four siblings 11 to 14.
                case 10:
                    {
                        UnLockLine(numberSkill);                        
                        UnLockItem(numberSkill);                        
                        UnLockItem(numberSkill + 1);

                        UnLockItem(numberSkill + 2);
                        UnLockItem(numberSkill + 3);
                        UnLockItem(numberSkill + 4);
                        break;
                    }
                // Skill 11 opens skill 15 if skill 12 (SkillLevel[11]) has a level.
                case 11:
                    {
                        UnLockLine(numberSkill);                       
                        UnLockItem(numberSkill);
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill] > 0)
                            {                                
                                UnLockItem(numberSkill + 4);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill] > 0)
                            {                               
                                UnLockItem(numberSkill + 4);
                            }
                        }
                        break;
                    }
                // Skill 12 opens skill 15 if skill 11 (SkillLevel[10]) has a level, so with case
                // 11 skill 15 opens once both 11 and 12 are owned.
                case 12:
                    {
                        UnLockLine(numberSkill);                       
                        UnLockItem(numberSkill);
                        
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 2] > 0)
                            {                                
                                UnLockItem(numberSkill + 3);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 2] > 0)
                            {                               
                                UnLockItem(numberSkill + 3);
                            }
                        }
                        break;
                    }
                // Skill 13 opens skill 16 if skill 14 (SkillLevel[13]) has a level, and skill 15
                // if both SkillLevel[12] (skill 13 itself) and SkillLevel[11] (skill 12) are above
                // 0.
                case 13:
                    {
                        UnLockLine(numberSkill);                       
                        UnLockItem(numberSkill);

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill] > 0)
                            {                               
                                UnLockItem(numberSkill + 3);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill] > 0)
                            {                               
                                UnLockItem(numberSkill + 3);
                            }
                        }
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 1] > 0
                            && Perloader.ins.SkillLevel[numberSkill - 2] > 0)
                            {                                
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 1] > 0
                            && Perloader.ins.SkillLevelHero2[numberSkill - 2] > 0)
                            {                                
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        break;
                    }
                // Skill 14 opens skill 16 if skill 13 (SkillLevel[12]) has a level, and skill 15
                // if skills 13 and 12 (SkillLevel[12] and SkillLevel[11]) both do.
                case 14:
                    {
                        UnLockLine(numberSkill);                        
                        UnLockItem(numberSkill);
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 2] > 0)
                            {                               
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 2] > 0)
                            {                                
                                UnLockItem(numberSkill + 2);
                            }
                        }

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 2] > 0
                            && Perloader.ins.SkillLevel[numberSkill - 3] > 0)
                            {                               
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 2] > 0
                            && Perloader.ins.SkillLevelHero2[numberSkill - 3] > 0)
                            {                               
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        break;
                    }
                // Skill 15 opens skill 17 if skill 16 (SkillLevel[15]) has a level.
                case 15:
                    {
                        UnLockLine(numberSkill);                        
                        UnLockItem(numberSkill);

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill] > 0
                            )
                            {                                
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill] > 0
                            )
                            {                              
                                UnLockItem(numberSkill + 2);
                            }
                        }
                        break;
                    }
                // Skill 16 opens skill 17 if skill 15 (SkillLevel[14]) has a level.
                case 16:
                    {
                        UnLockLine(numberSkill);                       
                        UnLockItem(numberSkill);
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 2] > 0
                            )
                            {                                
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 2] > 0
                            )
                            {                               
                                UnLockItem(numberSkill + 1);
                            }
                        }
                        break;
                    }
                // Skill 17 is the last node and opens nothing further.
                case 17:
                    {
                        UnLockLine(numberSkill);                       
                        UnLockItem(numberSkill);
                        break;
                    }


            }

        }

        /// <summary>
        /// Replays the unlocks that lead up to skill numberSkill, which Init needs after
        /// LockAllItem has cleared the tree. Nodes on its path get both their line and their node;
        /// sibling branches are unlocked as nodes, and their lines are lit only when their own
        /// level is above 0. No case touches skill numberSkill itself, which Init leaves to
        /// UnlockSkillAfter.
        /// </summary>
        public void UnlockSkillBefore(int numberSkill)
        {

            switch (numberSkill)
            {
                // Skill 1 has nothing before it.
                case 1:
                    {
                   
                        break;
                    }
                // Skill 2 sits directly under skill 1.
                case 2:
                    {                       
                        UnLockLine(1);                        
                        UnLockItem(1);
                        break;
                    }
                // Skill 3 follows skills 1 and 2.
                case 3:
                    {                       
                        UnLockLine(1);                       
                        UnLockItem(1);
                        UnLockLine(2);                        
                        UnLockItem(2);
                        break;
                    }
                // Skill 4: the path 1, 2 is lit, sibling skill 3 is unlocked, and its line is lit
                // only if SkillLevel[2] shows skill 3 owned.
                case 4:
                    {                      
                        UnLockLine(1);                        
                        UnLockItem(1);
                        UnLockLine(2);                       
                        UnLockItem(2);
                        UnLockItem(3);
                        
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[numberSkill - 2] > 0)
                            {                              
                                UnLockLine(numberSkill - 1);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[numberSkill - 2] > 0)
                            {                              
                                UnLockLine(numberSkill - 1);
                            }
                        }
                        break;
                    }
                // Skill 5 follows the whole path 1 to 4, both siblings 3 and 4 lit, since the
                // After pass opens 5 only once both are owned.
                case 5:
                    {
                        UnLockLine(1);                        
                        UnLockItem(1);
                        UnLockLine(2);
                     
                        UnLockItem(2);
                        UnLockLine(3);
                     
                        UnLockItem(3);
                        UnLockLine(4);
                        
                        UnLockItem(4);
                        break;
                    }
                // Skill 6: path 1 to 5 lit, and its sibling skill 7 unlocked without lighting its
                // line.
                case 6:
                    {                        
                        UnLockLine(1);
                       
                        UnLockItem(1);
                        UnLockLine(2);
                        
                        UnLockItem(2);
                        UnLockLine(3);
                      
                        UnLockItem(3);
                        UnLockLine(4);
                        
                        UnLockItem(4);
                        UnLockLine(5);
                      
                        UnLockItem(5);
                      
                        UnLockItem(7);
                        break;
                    }
                // Skill 7: path 1 to 5 lit, sibling skill 6 unlocked, and skill 6's line lit only
                // if SkillLevel[5] shows it owned.
                case 7:
                    {                        
                        UnLockLine(1);                     
                        UnLockItem(1);
                        UnLockLine(2);                        
                        UnLockItem(2);
                        UnLockLine(3);                       
                        UnLockItem(3);
                        UnLockLine(4);                        
                        UnLockItem(4);
                        UnLockLine(5);
                       
                        UnLockItem(5);
                        UnLockItem(6);

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[5] > 0)
                            {                               
                                UnLockLine(6);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[5] > 0)
                            {                              
                                UnLockLine(6);
                            }
                        }
                        break;
                    }
                // Skill 8: path 1 to 6 lit, skill 7 unlocked with its line lit if SkillLevel[6] is
                // above 0, and skill 9 unlocked if SkillLevel[7], skill 8's own level, is above 0.
                case 8:
                    {
                        UnLockLine(1);                      
                        UnLockItem(1);
                        UnLockLine(2);                       
                        UnLockItem(2);
                        UnLockLine(3);
                      
                        UnLockItem(3);
                        UnLockLine(4);
                       
                        UnLockItem(4);
                        UnLockLine(5);
                    
                        UnLockItem(5);
                        UnLockLine(6);
                        UnLockItem(6);
                        UnLockItem(7);

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[6] > 0)
                            {                                
                                UnLockLine(7);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[6] > 0)
                            {                              
                                UnLockLine(7);
                            }
                        }

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[7] > 0)
                            {                               
                                UnLockItem(9);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[7] > 0)
                            {                                
                                UnLockItem(9);
                            }
                        }
                        break;
                    }
                // Skill 9 is reached through skill 7: path 1 to 5 and 7 lit, skill 6 unlocked. If
                // skill 6 (SkillLevel[5]) is owned its line is lit and skill 8 unlocked; skill 8's
                // line is lit if SkillLevel[7] is above 0.
                case 9:
                    {                        
                        UnLockLine(1);
                        
                        UnLockItem(1);
                       
                        UnLockLine(2);

                        UnLockItem(2);
                      
                        UnLockLine(3);
                      
                        UnLockItem(3);
                      
                        UnLockLine(4);
     
                        UnLockItem(4);
                        UnLockLine(5);
                
                        UnLockItem(5);
                        UnLockLine(7);

                        UnLockItem(7);
                        UnLockItem(6);
               
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[5] > 0)
                            {
                                
                                UnLockLine(6);
                                UnLockItem(8);
                            }

                            if (Perloader.ins.SkillLevel[7] > 0)
                            {                               
                                UnLockLine(8);
                            }                 
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[5] > 0)
                            {                           
                                UnLockLine(6);
                                UnLockItem(8);
                            }

                            if (Perloader.ins.SkillLevelHero2[7] > 0)
                            {                               
                                UnLockLine(8);
                            }
                        }
                            break;
                    }
                // Skill 10: every line and node from 1 to 9 is opened, so both branches 6/8 and
                // 7/9 show as owned.
                case 10:
                    {
                        
                        UnLockLine(1);
                        UnLockItem(1);
                        UnLockLine(2);
                        UnLockItem(2);
                        UnLockLine(3);
                        UnLockItem(3);
                        UnLockLine(4);
                        
                        UnLockItem(4);
                        UnLockLine(5);                        
                        UnLockItem(5);
                        UnLockLine(6);
                      
                        UnLockItem(6);
                        UnLockLine(7);
                      
                        UnLockItem(7);
                        UnLockLine(8);
                       
                        UnLockItem(8);
                        UnLockLine(9);                        
                        UnLockItem(9);
                        break;
                    }
                // Skill 11: path 1 to 10 lit, siblings 12 to 14 unlocked, and each sibling's line
                // lit only when its own level (indices 11 to 13) is above 0.
                case 11:
                    {                        
                        UnLockLine(1);
                        UnLockItem(1);
                        UnLockLine(2);                        
                        UnLockItem(2);
                        UnLockLine(3);                       
                        UnLockItem(3);
                        UnLockLine(4);                      
                        UnLockItem(4);
                        UnLockLine(5);                        
                        UnLockItem(5);
                        UnLockLine(6);                        
                        UnLockItem(6);
                        UnLockLine(7);                       
                        UnLockItem(7);
                        UnLockLine(8);                       
                        UnLockItem(8);
                        UnLockLine(9);                      
                        UnLockItem(9);
                        UnLockLine(10);                       
                        UnLockItem(10);
                        
                        UnLockItem(12);                        
                        UnLockItem(13);
                        
                        UnLockItem(14);

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[11] > 0)
                            {                               
                                UnLockLine(12);
                            }
                            if (Perloader.ins.SkillLevel[12] > 0)
                            {                               
                                UnLockLine(13);
                            }
                            if (Perloader.ins.SkillLevel[13] > 0)
                            {                               
                                UnLockLine(14);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[11] > 0)
                            {                                
                                UnLockLine(12);
                            }
                            if (Perloader.ins.SkillLevelHero2[12] > 0)
                            {                               
                                UnLockLine(13);
                            }
                            if (Perloader.ins.SkillLevelHero2[13] > 0)
                            {                               
                                UnLockLine(14);
                            }
                            // Leaves the switch for hero 1; the break after the block does the
                            // same for hero 0 and any other hero.
                            break;
                        }
                            break;
                    }
                // Skill 12: same pattern as case 11 with siblings 11, 13 and 14, checked at
                // indices 10, 12 and 13.
                case 12:
                    {                       
                        UnLockLine(1);
                        UnLockItem(1);
                        UnLockLine(2);                        
                        UnLockItem(2);
                        UnLockLine(3);                       
                        UnLockItem(3);
                        UnLockLine(4);                        
                        UnLockItem(4);
                        UnLockLine(5);                        
                        UnLockItem(5);
                        UnLockLine(6);                        
                        UnLockItem(6);
                        UnLockLine(7);                       
                        UnLockItem(7);
                        UnLockLine(8);                       
                        UnLockItem(8);
                        UnLockLine(9);                      
                        UnLockItem(9);
                        UnLockLine(10);                       
                        UnLockItem(10);

                        UnLockItem(11);
                        
                        UnLockItem(13);                        
                        UnLockItem(14);

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[10] > 0)
                            {                               
                                UnLockLine(11);
                            }
                            if (Perloader.ins.SkillLevel[12] > 0)
                            {                               
                                UnLockLine(13);
                            }
                            if (Perloader.ins.SkillLevel[13] > 0)
                            {                              
                                UnLockLine(14);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[10] > 0)
                            {                                
                                UnLockLine(11);
                            }
                            if (Perloader.ins.SkillLevelHero2[12] > 0)
                            {                             
                                UnLockLine(13);
                            }
                            if (Perloader.ins.SkillLevelHero2[13] > 0)
                            {                                
                                UnLockLine(14);
                            }
                            break;
                        }
                        break;
                    }
                // Skill 13: same pattern with siblings 11, 12 and 14, checked at indices 10, 11
                // and 13.
                case 13:
                    {
                        UnLockLine(1);
                        UnLockItem(1);
                        UnLockLine(2);
                        
                        UnLockItem(2);
                        UnLockLine(3);                     
                        UnLockItem(3);
                        UnLockLine(4);
                
                        UnLockItem(4);
                        UnLockLine(5);                
                        UnLockItem(5);
                        UnLockLine(6);
                      
                        UnLockItem(6);
                        UnLockLine(7);
                   
                        UnLockItem(7);
                        UnLockLine(8);
                       
                        UnLockItem(8);
                        UnLockLine(9);
                       
                        UnLockItem(9);
                        UnLockLine(10);
                      
                        UnLockItem(10);
                        UnLockItem(11);

                        UnLockItem(12);
                        
                        UnLockItem(14);
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[10] > 0)
                            {                              
                                UnLockLine(11);
                            }
                            if (Perloader.ins.SkillLevel[11] > 0)
                            {                               
                                UnLockLine(12);
                            }
                            if (Perloader.ins.SkillLevel[13] > 0)
                            {                              
                                UnLockLine(14);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[10] > 0)
                            {                              
                                UnLockLine(11);
                            }
                            if (Perloader.ins.SkillLevelHero2[11] > 0)
                            {                              
                                UnLockLine(12);
                            }
                            if (Perloader.ins.SkillLevelHero2[13] > 0)
                            {                             
                                UnLockLine(14);
                            }
                            break;
                        }
                            break;

                       
                    }
                // Skill 14: same pattern with siblings 11, 12 and 13, checked at indices 10 to 12.
                case 14:
                    {                        
                        UnLockLine(1);
                        UnLockItem(1);
                        UnLockLine(2);                        
                        UnLockItem(2);
                        UnLockLine(3);                       
                        UnLockItem(3);
                        UnLockLine(4);                        
                        UnLockItem(4);
                        UnLockLine(5);                        
                        UnLockItem(5);
                        UnLockLine(6);                        
                        UnLockItem(6);
                        UnLockLine(7);                       
                        UnLockItem(7);
                        UnLockLine(8);                       
                        UnLockItem(8);
                        UnLockLine(9);                      
                        UnLockItem(9);
                        UnLockLine(10);                       
                        UnLockItem(10);

                        UnLockItem(11);                       
                        UnLockItem(12);
                        
                        UnLockItem(13);
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[10] > 0)
                            {                                
                                UnLockLine(11);
                            }
                            if (Perloader.ins.SkillLevel[11] > 0)
                            {                               
                                UnLockLine(12);
                            }
                            if (Perloader.ins.SkillLevel[12] > 0)
                            {                                
                                UnLockLine(13);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[10] > 0)
                            {                              
                                UnLockLine(11);
                            }
                            if (Perloader.ins.SkillLevelHero2[11] > 0)
                            {                            
                                UnLockLine(12);
                            }
                            if (Perloader.ins.SkillLevelHero2[12] > 0)
                            {                               
                                UnLockLine(13);
                            }
                            break;
                        }
                            break;
                    }
                // Skill 15: path 1 to 12 lit, nodes 13 and 14 unlocked, and their lines lit only
                // when indices 12 and 13 are above 0.
                case 15:
                    {
                        UnLockLine(1);
                        UnLockItem(1);
                        UnLockLine(2);                        
                        UnLockItem(2);
                        UnLockLine(3);                       
                        UnLockItem(3);
                        UnLockLine(4);                        
                        UnLockItem(4);
                        UnLockLine(5);                        
                        UnLockItem(5);
                        UnLockLine(6);                        
                        UnLockItem(6);
                        UnLockLine(7);                       
                        UnLockItem(7);
                        UnLockLine(8);                       
                        UnLockItem(8);
                        UnLockLine(9);                      
                        UnLockItem(9);
                        UnLockLine(10);                       
                        UnLockItem(10);
                        UnLockLine(11);                       
                        UnLockItem(11);
                        UnLockLine(12);                        
                        UnLockItem(12);                        
                        UnLockItem(13);
                        UnLockItem(14);
                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[12] > 0)
                            {                             
                                UnLockLine(13);
                            }
                            if (Perloader.ins.SkillLevel[13] > 0)
                            {                              
                                UnLockLine(14);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[12] > 0)
                            {                             
                                UnLockLine(13);
                            }
                            if (Perloader.ins.SkillLevelHero2[13] > 0)
                            {                             
                                UnLockLine(14);
                            }
                            break;
                        }
                            break;
                    }
                // Skill 16: path 1 to 10 plus 13 and 14 lit, as the After pass opens 16 from
                // skills 13 and 14; nodes 11, 12 and 15 unlocked, their lines lit only when
                // indices 10, 11 and 14 are above 0.
                case 16:
                    {                        
                        UnLockLine(1);
                        UnLockItem(1);
                        UnLockLine(2);
                        UnLockItem(2);
                        UnLockLine(3);
                        UnLockItem(3);
                        UnLockLine(4);
                        UnLockItem(4);
                        UnLockLine(5);
                        UnLockItem(5);
                        UnLockLine(6);
                        UnLockItem(6);
                        UnLockLine(7);
                        UnLockItem(7);
                        UnLockLine(8);
                        UnLockItem(8);
                        UnLockLine(9);
                        UnLockItem(9);
                        UnLockLine(10);
                        UnLockItem(10);

                        UnLockLine(13);                       
                        UnLockItem(13);
                        UnLockLine(14);                        
                        UnLockItem(14);

                        UnLockItem(11);
                        UnLockItem(12);
                        UnLockItem(15);

                        if (Perloader.ins.indexHero == 0)
                        {
                            if (Perloader.ins.SkillLevel[10] > 0)
                            {                                
                                UnLockLine(11);
                            }
                            if (Perloader.ins.SkillLevel[11] > 0)
                            {                              
                                UnLockLine(12);
                            }
                            if (Perloader.ins.SkillLevel[14] > 0)
                            {                              
                                UnLockLine(15);
                            }
                        }
                        else if (Perloader.ins.indexHero == 1)
                        {
                            if (Perloader.ins.SkillLevelHero2[10] > 0)
                            {                             
                                UnLockLine(11);
                            }
                            if (Perloader.ins.SkillLevelHero2[11] > 0)
                            {                             
                                UnLockLine(12);
                            }
                            if (Perloader.ins.SkillLevelHero2[14] > 0)
                            {                              
                                UnLockLine(15);
                            }
                            break;
                        }
                            break;
                    }
                // Skill 17 is the last node: every line and node from 1 to 16 is opened without
                // any level check.
                case 17:
                    {
                        UnLockLine(1);
                        UnLockItem(1);
                        UnLockLine(2);                        
                        UnLockItem(2);
                        UnLockLine(3);                       
                        UnLockItem(3);
                        UnLockLine(4);                        
                        UnLockItem(4);
                        UnLockLine(5);                        
                        UnLockItem(5);
                        UnLockLine(6);                        
                        UnLockItem(6);
                        UnLockLine(7);                       
                        UnLockItem(7);
                        UnLockLine(8);                       
                        UnLockItem(8);
                        UnLockLine(9);                      
                        UnLockItem(9);
                        UnLockLine(10);                       
                        UnLockItem(10);
                        UnLockLine(11);                       
                        UnLockItem(11);
                        UnLockLine(12);                        
                        UnLockItem(12);
                        UnLockLine(13);                       
                        UnLockItem(13);
                        UnLockLine(14);                       
                        UnLockItem(14);
                        UnLockLine(15);                      
                        UnLockItem(15);
                        UnLockLine(16);                      
                        UnLockItem(16);
                        break;
                    }


            }

        }

        /// <summary>
        /// Lights the connecting line of 1-based node number; number must be 1 to
        /// itemSkills.Length.
        /// </summary>
        public void UnLockLine(int number)
        {
            itemSkills[number - 1].UnLockLight();

        }

        /// <summary>
        /// Unlocks 1-based node number; UnLockButton later reads isUnLock on the same entry.
        /// </summary>
        public void UnLockItem(int number)
        {
            itemSkills[number - 1].Unlock();
        }

        /// <summary>
        /// Locks every node and turns off every line, across all of itemSkills rather than the
        /// first MaxSkill, so the two unlock passes in Init start from nothing.
        /// </summary>
        void LockAllItem()
        {
            for (int i = 0; i < itemSkills.Length; i++)
            {
                itemSkills[i].Lock();
                itemSkills[i].LockLight();
            }
        }

        /// <summary>
        /// Sets the buy button's look and interactivity for skill numberSkill. A skill at level 5
        /// or more returns at once, leaving the CanvasGroup as it was, since SetSkill hides the
        /// button in that case. Otherwise a locked node is dimmed, and an unlocked one is enabled
        /// only if the matching currency covers CostSkill[level]. Example: at level 2 with
        /// CostSkill[2] = 30 and Gem = 25 the button is dimmed to 0.5 and not interactable.
        /// </summary>
        public void UnLockButton(int numberSkill)
        {
            if (Perloader.ins.indexHero == 0)
            {
                // A level above 4 means the skill is maxed.
                if (Perloader.ins.SkillLevel[numberSkill - 1] > 4)
                    return;
            }
            else if (Perloader.ins.indexHero == 1)
            {
                if (Perloader.ins.SkillLevelHero2[numberSkill - 1] > 4)
                    return;
            }
            // First pass: unlocked nodes are enabled and locked ones dimmed; for an unlocked node
            // the affordability check below then decides the final state.
            if (itemSkills[numberSkill - 1].isUnLock)
            {
               
                grButtonBuy.alpha = 1f;
                grButtonBuy.interactable = true;
            }
            else
            {
               
                grButtonBuy.alpha = 0.5f;
                grButtonBuy.interactable = false;
                Debug.Log("Test inter button");
            }
            // An indexHero other than 0 or 1 leaves 0 here, which sends the check to SkillPoint.
            int skillLevel = 0;
            if (Perloader.ins.indexHero == 0)
            {
                skillLevel = Perloader.ins.SkillLevel[numberSkill - 1];
            }
            else if (Perloader.ins.indexHero == 1)
            {
                skillLevel = Perloader.ins.SkillLevelHero2[numberSkill - 1];
            }


            if (itemSkills[numberSkill - 1].isUnLock)
            {
                // Level 0 (first unlock) is priced in SkillPoint and later levels in Gem, matching
                // the icon SetSkill picks.
                if (skillLevel <= 0)
                {
                    if (Perloader.ins.SkillPoint >= Perloader.ins.skillInfomations[numberSkill - 1].CostSkill[skillLevel])
                    {
                        grButtonBuy.alpha = 1f;
                        grButtonBuy.interactable = true;
                    }
                    else
                    {
                        grButtonBuy.alpha = 0.5f;
                        grButtonBuy.interactable = false;
                    }

                }
                else
                    if (Perloader.ins.Gem >= Perloader.ins.skillInfomations[numberSkill - 1].CostSkill[skillLevel])
                {
                    grButtonBuy.alpha = 1f;
                    grButtonBuy.interactable = true;
                }
                else
                {
                    grButtonBuy.alpha = 0.5f;
                    grButtonBuy.interactable = false;
                }
            }

        }

        /// <summary>
        /// Buys the next level of skillWantUnlockOrUp. The price is read back from costText as
        /// SetSkill wrote it rather than from skillInfomations, so SetSkill must have run for the
        /// same skill first. If the currency doesn't cover it the method returns before touching
        /// the level; otherwise it raises the level by one and calls SetSkill to reprice and
        /// repaint the panel.
        /// </summary>
        public void UnlockOrUp()
        {
            int skillLevel = 0;
            if (Perloader.ins.indexHero == 0)
            {
                skillLevel = Perloader.ins.SkillLevel[skillWantUnlockOrUp - 1];
            }
            else if (Perloader.ins.indexHero == 1)
            {
                skillLevel = Perloader.ins.SkillLevelHero2[skillWantUnlockOrUp - 1];
            }

            // Upgrade of an already owned skill: paid in Gem.
            if (skillLevel > 0)
            {
                // int.Parse throws a FormatException if costText isn't a plain integer.
                if (Perloader.ins.Gem >= int.Parse(costText.text))
                {
                    Perloader.ins.Gem -= int.Parse(costText.text);
                    // Counts the purchase in valueReallyDialyQuest at index 17; the SkillPoint
                    // branch does the same.
                    BRITEVEX.DailyQuest.DailyQuestManager.ins.valueReallyDialyQuest[17]++;
                }
                else
                {
                    return;
                }
            }
            else
            {
                // First unlock: paid in SkillPoint. Split() with no arguments breaks on
                // whitespace, so only the leading number in costText is parsed.
                if (Perloader.ins.SkillPoint >= int.Parse(costText.text.Split()[0]))
                {
                    Perloader.ins.SkillPoint -= int.Parse(costText.text.Split()[0]);
                    BRITEVEX.DailyQuest.DailyQuestManager.ins.valueReallyDialyQuest[17]++;
                    // Only this branch refreshes the skill point display and opens the follow-on
                    // nodes, and it does so while the skill's level is still 0, before the
                    // increment below.
                    SetSkillPoint();
                    UnlockSkillAfter(skillWantUnlockOrUp);
                }
                else
                {
                    return;
                }
            }

            // The level is raised only after a successful payment in either branch.
            if (Perloader.ins.indexHero == 0)
            {
                Perloader.ins.SkillLevel[skillWantUnlockOrUp - 1]++;
            }
            else if (Perloader.ins.indexHero == 1)
            {
                Perloader.ins.SkillLevelHero2[skillWantUnlockOrUp - 1]++;
            }


            // Shows the new level, the next cost, icon and button state, or the max display once
            // level 5 is reached.
            SetSkill(skillWantUnlockOrUp);
        }

        /// <summary>
        /// Copies the current SkillPoint total to skillPointText.
        /// </summary>
        void SetSkillPoint()
        {
            skillPointText.text = Perloader.ins.SkillPoint.ToString();
        }



        /// <summary>
        /// true hides the buy button and shows maxText; false does the reverse.
        /// </summary>
        void MaxSkill(bool isMax)
        {
            btnBuy.gameObject.SetActive(!isMax);
            maxText.SetActive(isMax);
        }
        /// <summary>
        /// Sets the upgradeRedImg marker: hidden first, then shown only if the highest owned skill
        /// is below level 5 and SkillPoint covers CostSkill at its current level. Example: highest
        /// owned index 2 at level 1 with CostSkill[1] = 10 and SkillPoint 12 shows the marker.
        /// lastOwnedSkill is only overwritten when an owned skill is found, so with none owned it
        /// keeps its earlier value.
        /// </summary>
        public void OnCloseCheck()
        {
            upgradeRedImg.SetActive(false);
            if (Perloader.ins.indexHero == 0)
            {
                for (int i = 0; i < Perloader.ins.SkillLevel.Length; i++)
                {
                    if (Perloader.ins.SkillLevel[i] > 0)
                    {
                        lastOwnedSkill = i;
                    }
                }
                // CostSkill is indexed by the current level, i.e. the price of the next one; the <
                // 5 check keeps that index within 0 to 4.
                if (Perloader.ins.SkillLevel[lastOwnedSkill] < 5)
                {
                    int costBuySkill = Perloader.ins.skillInfomations[lastOwnedSkill].CostSkill[Perloader.ins.SkillLevel[lastOwnedSkill]];
                    if (Perloader.ins.SkillPoint >= costBuySkill)
                    {
                        upgradeRedImg.SetActive(true);
                    }
                }
            }
            else if (Perloader.ins.indexHero == 1)
            {
                // Same check against the second hero's levels.
                for (int i = 0; i < Perloader.ins.SkillLevelHero2.Length; i++)
                {
                    if (Perloader.ins.SkillLevelHero2[i] > 0)
                    {
                        lastOwnedSkill = i;
                    }
                }
                if (Perloader.ins.SkillLevelHero2[lastOwnedSkill] < 5)
                {
                    int costBuySkill = Perloader.ins.skillInfomations[lastOwnedSkill].CostSkill[Perloader.ins.SkillLevelHero2[lastOwnedSkill]];
                    if (Perloader.ins.SkillPoint >= costBuySkill)
                    {
                        upgradeRedImg.SetActive(true);
                    }
                }
            }
            
        }

    }
}
