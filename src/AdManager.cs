using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ad service of the persistent root: a rewarded video that revives the hero once watched to
/// the end.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager ins;

    void Awake()
    {
        ins = this;
    }

    public void RequestRewardsVideoRevive()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleRevive });
        }
    }

    void HandleRevive(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            BRITEVEX.Battle.BattleManager.ins.Revive(false);
        }
    }
}
