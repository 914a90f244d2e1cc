/*
 * Pause menu. Each Pause call flips isPause, and that flag sets Time.timeScale, the panel's
 * visibility and which audio mixer snapshot is active. The continue, play-again and menu buttons
 * all end by calling Pause again, which unpauses. Start loads the stored effect and background
 * volumes into the two sliders.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BRITEVEX.Battle;
using UnityEngine.Audio;
using TMPro;
namespace BRITEVEX.UI.InGame
{
    public class PanelPause : MonoBehaviour
    {
        [SerializeField]
        Button playAgianBtn;
        [SerializeField]
        Button menuBtn;
        [SerializeField]
        Button continueBtn;
        public Slider sliderVFX;
        public Slider sliderBackGround;
        public AudioMixerSnapshot paused;
        public AudioMixerSnapshot unpaused;
        bool isPause;
        // Start is called before the first frame update
        void Start()
        {
            playAgianBtn.onClick.AddListener(OnPlayAgian);
            menuBtn.onClick.AddListener(OnMenu);
            continueBtn.onClick.AddListener(OnResume);
            sliderVFX.value =Perloader.ins.fxVol;
            sliderBackGround.value = Perloader.ins.bgVol;
        }
        public void Pause()
        {
            isPause = !isPause;
            // A timeScale of 0 stops time-scaled game updates while paused; 1 restores normal
            // speed.
            Time.timeScale = isPause ? 0 : 1;
            if (isPause)
            {
                gameObject.SetActive(true);         
            }
            else
            {
                gameObject.SetActive(false);
            }
            LowPass();
        }
        void OnPlayAgian()
        {
            BattleManager.ins.PlayAgain();
            // Pause is called after the battle call and flips isPause back, so timeScale returns
            // to 1 and the unpaused snapshot is restored.
            OnResume();
        }
        void OnMenu()
        {
            BattleManager.ins.OnMenu();
            OnResume();
        }
        void OnResume()
        {
            Pause();
        }
        void LowPass()
        {
            // LowPass reads timeScale, which Pause has just set, and switches to the paused or
            // unpaused snapshot over 0.01 seconds.
            if (Time.timeScale == 0f)
            {
                paused.TransitionTo(.01f);
            }
            else
            {
                unpaused.TransitionTo(.01f);
            }
        }
    }
}
