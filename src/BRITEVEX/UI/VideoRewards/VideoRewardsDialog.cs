/*
 * Rewarded-video screen whose slots unlock in order; rewards are defined for slots 1 to 5. Init
 * runs on every Show, swapping each watched slot's button for its done object and disabling the
 * button after each unwatched slot. A finished Unity Ads video pays the reward for the slot chosen
 * in OnWatch, records it in Perloader.WatchVideo and enables the next slot's button. OnCloseCheck
 * shows the red marker while any slot is still unwatched.
 */
using UnityEngine;
using UnityEngine.UI;
using BRITEVEX.DailyQuest;
namespace BRITEVEX.UI.VideoRewards
{
    public class VideoRewardsDialog : BRITEVEX.UISystem.UISystemScreen
    {
        /// <summary>
        /// 1-based slot set by OnWatch and read when the ad result arrives.
        /// </summary>
        int number;
        [SerializeField]
        Button[] btn;
        [SerializeField]
        GameObject[] done;
        [SerializeField]
        GameObject videoRewardsRedImg;

        public override void Show()
        {
            Init();
            base.Show();
        }
        void Init()
        {
            for (int i = 0; i < Perloader.ins.WatchVideo.Length; i++)
            {
                if (Perloader.ins.WatchVideo[i] > 0)
                {
                    btn[i].gameObject.SetActive(false);
                    done[i].SetActive(true);
                }
                // Example: with WatchVideo {1,0,0,0,0}, slot 0 shows done, btn[1] stays as it is,
                // and btn[2] through btn[4] are disabled.
                if (i < Perloader.ins.WatchVideo.Length - 1 && Perloader.ins.WatchVideo[i] == 0)
                {
                    btn[i + 1].interactable = false;

                }
            }
        }
        /// <summary>
        /// number is 1-based, so slot 1 maps to btn[0], done[0] and WatchVideo[0].
        /// </summary>
        public void OnWatch(int number)
        {
            this.number = number;
            ShowAdWatch();
            Debug.Log("test");
        }
        public void ShowAdWatch()
        {
            if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {
                var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleAdResultWatchVideo };
                UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
            }
        }
        void HandleAdResultWatchVideo(UnityEngine.Advertisements.ShowResult result)
        {
            switch (result)
            {
                case UnityEngine.Advertisements.ShowResult.Finished:
                    {
                        // Each slot pays its own mix of gold, gems and CountBooster entries;
                        // GoldAll grows whenever Gold does.
                        switch (number)
                        {
                            case 1:
                                Perloader.ins.Gold += 300;
                                Perloader.ins.GoldAll += 300;
                                break;
                            case 2:
                                Perloader.ins.Gold += 500;
                                Perloader.ins.GoldAll += 500;
                                Perloader.ins.Gem += 3;
                                break;
                            case 3:
                                Perloader.ins.CountBooster[4] += 3;
                                Perloader.ins.CountBooster[3] += 5;
                                Perloader.ins.CountBooster[0] += 1;
                                break;
                            case 4:
                                Perloader.ins.Gold += 750;
                                Perloader.ins.GoldAll += 750;
                                Perloader.ins.CountBooster[1] += 1;
                                Perloader.ins.CountBooster[5] += 1;
                                Perloader.ins.CountBooster[2] += 1;
                                break;
                            case 5:
                                Perloader.ins.Gem += 10;
                                Perloader.ins.CountBooster[2] += 3;
                                Perloader.ins.CountBooster[5] += 3;
                                Perloader.ins.CountBooster[0] += 3;
                                Perloader.ins.CountBooster[1] += 3;
                                break;
                        }
                        // Example for slot 3: btn[2] is hidden, done[2] is shown, btn[3] is
                        // enabled and WatchVideo[2] is set to 1.
                        btn[number - 1].gameObject.SetActive(false);
                        done[number - 1].SetActive(true);
                        // The fifth slot has no next button to enable.
                        if (number < 5)
                        {
                            btn[number].interactable = true;
                        }
                        Perloader.ins.WatchVideo[number - 1] = 1;
                        // Adds one to daily-quest counter 24 in valueReallyDialyQuest.
                        DailyQuestManager.ins.valueReallyDialyQuest[24]+=1;
                        break;
                    }
                // Skipped and failed videos pay nothing and leave the slot available.
                case UnityEngine.Advertisements.ShowResult.Skipped:
                    {
                        break;
                    }
                case UnityEngine.Advertisements.ShowResult.Failed:
                    {
                        break;
                    }
            }
        }
        public void OnCloseCheck()
        {
            // The marker starts hidden and is turned on if any WatchVideo entry is still 0.
            videoRewardsRedImg.SetActive(false);
            for(int i=0;i<Perloader.ins.WatchVideo.Length;i++)
            {
                if(Perloader.ins.WatchVideo[i]==0)
                {
                    videoRewardsRedImg.SetActive(true);
                }
            }
        }
    }
}
