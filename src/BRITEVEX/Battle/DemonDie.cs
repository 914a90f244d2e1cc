/*
 * Plays one Spine animation once when the object starts and, once an animation on that skeleton
 * completes, tells the battle manager the battle is lost.
 */
using UnityEngine;
using Spine.Unity;

namespace BRITEVEX.Battle
{
    public class DemonDie : MonoBehaviour
    {
        [SerializeField]
        private SkeletonAnimation skeletonAnimation;

        [SerializeField]
        private string animationName;

        void Start()
        {
            if (skeletonAnimation != null)
            {
                // The handler is attached before the animation starts so that its completion is
                // caught.
                skeletonAnimation.state.Complete += OnEndSpineAnimation;
                skeletonAnimation.AnimationState.SetAnimation(0, animationName, false);
            }
        }
        void OnEndSpineAnimation(Spine.TrackEntry trackEntry)
        {
            BattleManager.ins.Lose();
        }
    }
}
