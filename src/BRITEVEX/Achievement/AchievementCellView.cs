/*
 * Shows one achievement row in an EnhancedScroller list and pays out its reward when claimed.
 * SetData looks up the row's current level and progress in AchievementManager by dataIndex. It
 * fills the texts and icons for that tier and caches the first reward item's type and amount plus
 * the tier's exp. OnClaim reads those cached values, credits them to Perloader, advances the level
 * and records the row in a three-entry recent list. It then calls SetData again so the row shows
 * the next tier.
 */
using EnhancedUI.EnhancedScroller;
using BRITEVEX.Achievement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.Achievement
{
    public class AchievementCellView : EnhancedScrollerCellView
    {
        public Image achievementImg;
        public TextMeshProUGUI achievementNameTxt;
        public TextMeshProUGUI achievementLevelTxt;
        public TextMeshProUGUI achievementDesTxt;
        public TextMeshProUGUI achievementValueTxt;
        public TextMeshProUGUI remun1Txt;
        public Image remun2Img;
        public TextMeshProUGUI remun2Txt;
        public Image remun3Img;
        public TextMeshProUGUI remun3Txt;
        public Button btnClaim;
        public Sprite[] iconRemunerative;
        /// <summary>
        /// Scratch slot written by CheckImg; it keeps its last value between calls.
        /// </summary>
        Sprite icon;
        int index;
        /// <summary>
        /// Cached by SetData so OnClaim can redraw the same row after crediting.
        /// </summary>
        AchievementContainer holdAchievement;
        /// <summary>
        /// Set by SetData from the shown tier's first reward item; OnClaim credits only this item
        /// plus numberExp.
        /// </summary>
        TypeAchievement typeBonus;
        int numberBonus;
        int numberExp;

        // Start is called before the first frame update
        void Start()
        {
            // The listener is added once; because the scroller reuses cell views, SetData keeps
            // refreshing the fields OnClaim reads.
            btnClaim.onClick.AddListener(OnClaim);
        }

        public void SetData(AchievementContainer data, int dataIndex)
        {
            index = dataIndex;
            holdAchievement = data;
            // The stored level is zero based and doubles as the tier index into data.number,
            // data.exp and data.achivements, so level 0 is shown as "Level 1".
            int level = AchievementManager.ins.levelAchievement[dataIndex];

            achievementImg.sprite = Resources.Load<Sprite>(string.Format("UI/Achievement/LeaderBoard/{0}", data.nameAchievement));
            achievementNameTxt.text = data.nameAchievement;
            achievementLevelTxt.text = "Level " + (level + 1).ToString();
            // Check Claim
            if (level < data.number.Length)
            {
                if (AchievementManager.ins.valueReallyAchievement[dataIndex] >= data.number[level])
                    btnClaim.interactable = true;
                else
                    btnClaim.interactable = false;
            }
            else
            {
                btnClaim.interactable = false;
            }


            // Once every tier is claimed, the level is clamped to the last tier so the array reads
            // below stay in range. With 3 targets and level 3, the row shows tier 2 again, and the
            // claim button was already disabled above.
            if (level >= data.number.Length)
                level = data.number.Length - 1;

            achievementDesTxt.text = data.description + data.number[level] + data.description2;
            achievementValueTxt.text = AchievementManager.ins.valueReallyAchievement[dataIndex] + "/" + data.number[level];

            // Assumes every tier lists at least one reward item.
            typeBonus = data.achivements[level].lsAchievementItem[0].type;
            numberBonus = data.achivements[level].lsAchievementItem[0].number;
            numberExp = data.exp[level];
            remun1Txt.text = "X" + numberExp.ToString();
            remun2Img.sprite = CheckImg(typeBonus);
            remun2Txt.text = "X" + numberBonus.ToString();

            // The second reward item is shown only when the tier has exactly two items; otherwise
            // the parent object of that slot is hidden.
            if (data.achivements[level].lsAchievementItem.Count == 2)
            {
                remun3Txt.transform.parent.gameObject.SetActive(true);
                remun3Img.sprite = CheckImg(data.achivements[level].lsAchievementItem[1].type);
                remun3Txt.text = "X" + data.achivements[level].lsAchievementItem[1].number.ToString();
            }
            else
            {
                remun3Txt.transform.parent.gameObject.SetActive(false);
            }
        }

        void SetAchievement()
        {

        }

        public void OnClaim()
        {
            Debug.Log("Nhan Phan Thuong");
            // The level rises before the rewards are credited; the interactable state set in
            // SetData is what decides whether the button can raise this call.
            AchievementManager.ins.levelAchievement[index] += 1;
            // Each booster type adds to a fixed slot of Perloader.CountBooster; coins also add to
            // the GoldAll total.
            if (typeBonus == TypeAchievement.Coin)
            {
                Perloader.ins.Gold += numberBonus;
                Perloader.ins.GoldAll += numberBonus;
            }
            else if (typeBonus == TypeAchievement.Gem)
            {
                Perloader.ins.Gem += numberBonus;
            }
            else if (typeBonus == TypeAchievement.Critical)
            {
                Perloader.ins.CountBooster[5] += numberBonus;
            }
            else if (typeBonus == TypeAchievement.Damage)
            {
                Perloader.ins.CountBooster[2] += numberBonus;
            }
            else if (typeBonus == TypeAchievement.Hp)
            {
                Perloader.ins.CountBooster[0] += numberBonus;
            }
            else if (typeBonus == TypeAchievement.Magnet)
            {
                Perloader.ins.CountBooster[3] += numberBonus;
            }
            else if (typeBonus == TypeAchievement.Power)
            {
                Perloader.ins.CountBooster[1] += numberBonus;
            }
            else if (typeBonus == TypeAchievement.Speed)
            {
                Perloader.ins.CountBooster[4] += numberBonus;
            }

            Perloader.ins.Exp += numberExp;
            Perloader.ins.ExpAll += numberExp;

            // Shifts the three most recently claimed indices down one place, dropping the oldest,
            // and puts this row first.
            AchievementManager.ins.achievenment3Close[2] = AchievementManager.ins.achievenment3Close[1];
            AchievementManager.ins.achievenment3Close[1] = AchievementManager.ins.achievenment3Close[0];
            AchievementManager.ins.achievenment3Close[0] = index;

            // Redraws from the new level so the texts, rewards and button reflect the next tier.
            SetData(holdAchievement, index);
        }

        /// <summary>
        /// Maps a reward type to its icon in iconRemunerative, which needs at least eight entries
        /// in this order; a type not listed returns whatever icon the previous call stored.
        /// </summary>
        Sprite CheckImg(TypeAchievement type)
        {
            switch (type)
            {
                case TypeAchievement.Coin:
                    icon = iconRemunerative[0];
                    break;
                case TypeAchievement.Gem:
                    icon = iconRemunerative[1];
                    break;
                case TypeAchievement.Hp:
                    icon = iconRemunerative[2];
                    break;
                case TypeAchievement.Power:
                    icon = iconRemunerative[3];
                    break;
                case TypeAchievement.Damage:
                    icon = iconRemunerative[4];
                    break;
                case TypeAchievement.Magnet:
                    icon = iconRemunerative[5];
                    break;
                case TypeAchievement.Speed:
                    icon = iconRemunerative[6];
                    break;
                case TypeAchievement.Critical:
                    icon = iconRemunerative[7];
                    break;
            }
            return icon;

        }

    }
}
