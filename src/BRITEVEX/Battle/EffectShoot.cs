/*
 * Plays its Spine animation once on Start and destroys its object through BattleManager when the
 * track entry ends; with no SkeletonAnimation assigned, nothing plays and this script never
 * removes the object.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
namespace BRITEVEX.Battle
{
    public class EffectShoot : MonoBehaviour
    {
        [SerializeField]
        private SkeletonAnimation skeletonAnimation;

        private void Start()
        {
            if (skeletonAnimation != null)
            {
                skeletonAnimation.state.End += OnEndSpineAnimation;
                skeletonAnimation.AnimationState.SetAnimation(0, "animation", false);
            }
        }

        private void OnEndSpineAnimation(TrackEntry trackEntry)
        {
            BattleManager.ins.DestroyGameObject(gameObject);
        }
    }
}
