using BRITEVEX.UISystem;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Rank
{
	public class RankAndStatsDialog : UISystemScreen {
		[SerializeField]
		Toggle toogleRank, toogleStats;
		[SerializeField]
		RankDialog rankFrame;
		[SerializeField]
		StatFrame statsFrame;
		// Use this for initialization
		void Start()
		{
			// Each toggle shows its frame when switched on and hides it when switched off, so the
			// two frames follow the toggle states.
			toogleRank.onValueChanged.AddListener(on =>
			{
				if(on){
					rankFrame.Show();
				}else{
					rankFrame.gameObject.SetActive(false);
				}
			});
			toogleStats.onValueChanged.AddListener(on =>
			{
				if(on){
					statsFrame.Show();
				}else{
					statsFrame.gameObject.SetActive(false);
				}
			});
		}
		public override void Show()
		{
			// The rank frame is shown every time the dialog opens; its toggle is switched back on,
			// which turns the stats toggle and frame off.
			toogleRank.isOn = true;
			rankFrame.Show();
			base.Show();
		}
	}
}
