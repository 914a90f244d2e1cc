/*
 * Plays a one-shot Spine animation when LauchEffect is called and destroys its object through
 * BattleManager when a track entry completes.
 */
using Spine.Unity;
using Spine;
using UnityEngine;
namespace BRITEVEX.Battle
{
    public class EffectHitScripts : MonoBehaviour
    {
        public SkeletonAnimation skeletonAnimation;
        void Start()
        {
            skeletonAnimation.state.Complete += delegate (TrackEntry trackEntry)
            {
                BattleManager.ins.DestroyGameObject(gameObject);
            };
        }
        public void LauchEffect()
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);
        }

    }
}
