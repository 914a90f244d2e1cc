/*
 * Settings screen whose background and effects sliders are set from the stored volumes in
 * Perloader.ins each time it opens.
 */
using BRITEVEX.Sound;
using BRITEVEX.UISystem;
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Setting
{
	public class SettingDialog : UISystemScreen
	{

		public Slider sliderBG;
		public Slider sliderFX;
		
		public override void Show()
		{
			sliderBG.value = Perloader.ins.bgVol;
			sliderFX.value = Perloader.ins.fxVol;
			base.Show();
		}

	}
}
