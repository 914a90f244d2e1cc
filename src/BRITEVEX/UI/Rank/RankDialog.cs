using BRITEVEX.Contans;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Rank
{
    /// <summary>
    /// The ranks of Perloader.rankInformations, one row each: name, rewards and perks. A rank
    /// reached (index below level) and not yet claimed pays number1 gems and number2 coins once;
    /// rank 0, the starting rank, pays nothing.
    /// </summary>
    public class RankDialog : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI[] nameTexts, gemTexts, goldTexts, desTexts;
        [SerializeField]
        private Button[] claimBtns;
        [SerializeField]
        private GameObject[] claimedObjs;
        /// <summary>
        /// the hub's rank badge
        /// </summary>
        [SerializeField]
        private GameObject rankImg;

        void Start()
        {
            for (int i = 0; i < claimBtns.Length; i++)
            {
                int n = i;
                claimBtns[i].onClick.AddListener(() => OnClaim(n));
            }
        }

        public void Show()
        {
            for (int i = 0; i < Perloader.ins.rankInformations.Count; i++)
            {
                RankInformation rank = Perloader.ins.rankInformations[i];
                nameTexts[i].text = CONSTANTS.NameLevel[i];
                gemTexts[i].text = "X" + rank.number1;
                goldTexts[i].text = "X" + rank.number2;
                desTexts[i].text = (rank.des1 + " " + rank.des2 + " " + rank.des3 + " " + rank.des4).Trim();
                claimBtns[i].gameObject.SetActive(Perloader.ins.ClaimRank[i] == 0);
                claimBtns[i].interactable = CanClaim(i);
                claimedObjs[i].SetActive(Perloader.ins.ClaimRank[i] != 0);
            }
            gameObject.SetActive(true);
        }

        bool CanClaim(int i)
        {
            return i != 0 && i < Perloader.ins.level && Perloader.ins.ClaimRank[i] == 0;
        }

        void OnClaim(int i)
        {
            Perloader.ins.ClaimRank[i] = 1;
            Perloader.ins.Gem += Perloader.ins.rankInformations[i].number1;
            Perloader.ins.Gold += Perloader.ins.rankInformations[i].number2;
            Perloader.ins.GoldAll += Perloader.ins.rankInformations[i].number2;
            Show();
            // The badge stays lit while another reached rank is unclaimed.
            rankImg.SetActive(false);
            for (int j = 0; j < Perloader.ins.ClaimRank.Length; j++)
            {
                if (CanClaim(j))
                    rankImg.SetActive(true);
            }
        }
    }
}
