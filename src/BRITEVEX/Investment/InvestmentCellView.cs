/*
 * Shows one day's row of a daily gem-claim plan inside an EnhancedScroller list and lets the
 * player claim that row. SetData reads Perloader.ins.InvestmentType to choose a 7-row plan paying
 * 50 gems (type 1) or a 30-row plan paying 70 (any other type). It works out the current row from
 * the day argument and sets the row's sprite, claim button and done image from the plan's per-row
 * claim array. OnClaim is wired once in Start and acts on the row stored by the latest SetData
 * call, adding gems and marking that row in the same array.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.Events;
using TMPro;
namespace BRITEVEX.Investment
{
    public class InvestmentCellView : EnhancedScrollerCellView
    {
        [SerializeField]
        Image panelAll;
        [SerializeField]
        TextMeshProUGUI dayText;
        [SerializeField]
        TextMeshProUGUI gemText;
        [SerializeField]
        Button btnClaim;
        [SerializeField]
        Image imgDone;
        [SerializeField]
        Sprite[] doneOrNot;
        // 0 is has not been completed, 1 done
        int index;
        /// <summary>
        /// spriteAll[1] is used for the row whose 1-based number equals the derived current row;
        /// spriteAll[0] is used for every other row.
        /// </summary>
        [SerializeField]
        Sprite[] spriteAll;
        // Start is called before the first frame update
        void Start()
        {
            btnClaim.onClick.AddListener(OnClaim);
        }
        public void SetData(int dataIndex,int day)
        {
            index = dataIndex;
            // The label is 1-based: dataIndex 0 shows "Day1".
            dayText.text = "Day" + (dataIndex + 1).ToString();
            switch (Perloader.ins.InvestmentType)
            {
                case 1:
                    gemText.text = "50";                  
                    // Example with day 4: indexDayView1 is 3, so dataIndex 2 ("Day3") is the
                    // current row, dataIndex 0 and 1 come before it and dataIndex 3 onward come
                    // after it.
                    int indexDayView1 = 7 - day;
                    Debug.Log(indexDayView1.ToString());
                    // SetData first resets the button and hides the done image, so nothing left
                    // over from an earlier SetData call on this view carries into this row.
                    btnClaim.gameObject.SetActive(true);
                    btnClaim.interactable = true;
                    imgDone.gameObject.SetActive(false);
                    if (indexDayView1 == dataIndex + 1)
                    {
                        panelAll.sprite = spriteAll[1];
                    }
                    else
                    {
                        panelAll.sprite = spriteAll[0];
                    }
                    // Rows after the current one keep a visible button but cannot be pressed.
                    if (dataIndex > indexDayView1-1)
                    {
                        btnClaim.interactable = false;
                    }
                    // This covers the current row and every row before it.
                    if (dataIndex < indexDayView1)
                    {
                        if (Perloader.ins.claimInvestment1[dataIndex] == 0)
                        {
                            // An unclaimed current row returns here, leaving its button active and
                            // pressable; earlier unclaimed rows fall through to doneOrNot[0].
                            if(indexDayView1== dataIndex + 1)
                            {
                                return;
                            }
                            imgDone.sprite = doneOrNot[0];
                        }
                        else
                        {
                            imgDone.sprite = doneOrNot[1];
                        }
                        btnClaim.gameObject.SetActive(false);
                        imgDone.gameObject.SetActive(true);
                    }
                    break;
                default:
                    gemText.text = "70";                   
                    // Same rules as type 1 but over 30 rows: with day 10, dataIndex 19 ("Day20")
                    // is the current row.
                    int indexDayView2 = 30 - day;
                    btnClaim.gameObject.SetActive(true);
                    btnClaim.interactable = true;
                    imgDone.gameObject.SetActive(false);
                    if (indexDayView2 == dataIndex + 1)
                    {
                        panelAll.sprite = spriteAll[1];
                    }
                    else
                    {
                        panelAll.sprite = spriteAll[0];
                    }
                    if (dataIndex > indexDayView2-1)
                    {
                        btnClaim.interactable = false;
                    }
                    if (dataIndex < indexDayView2)
                    {
                        if (Perloader.ins.claimInvestment2[dataIndex] == 0)
                        {
                            if (indexDayView2 == dataIndex + 1)
                            {
                                // The early return skips the sprite reset after the if block, so
                                // the highlight is set again here.
                                panelAll.sprite = spriteAll[1];
                                return;
                            }
                            imgDone.sprite = doneOrNot[0];
                        }
                        else
                        {
                            imgDone.sprite = doneOrNot[1];
                        }
                        btnClaim.gameObject.SetActive(false);
                        imgDone.gameObject.SetActive(true);
                        
                    }
                    // Rows that did not return early get the plain sprite, except the current day,
                    // which keeps its highlight as with type 1.
                    if (indexDayView2 != dataIndex + 1)
                    {
                        panelAll.sprite = spriteAll[0];
                    }
                    break;
            }
        }
        /// <summary>
        /// Pays the plan's gem amount and sets the stored row's claim flag to 1, so the next
        /// SetData for that row shows doneOrNot[1] instead of the button.
        /// </summary>
        void OnClaim()
        {
            if (Perloader.ins.InvestmentType == 1)
            {
                Perloader.ins.Gem += 50;
                Perloader.ins.claimInvestment1[index] = 1;
            }
            else
            {
                Perloader.ins.Gem += 70;
                Perloader.ins.claimInvestment2[index] = 1;
            }
            btnClaim.gameObject.SetActive(false);
            imgDone.gameObject.SetActive(true);
            imgDone.sprite = doneOrNot[1];
        }
    }
}
