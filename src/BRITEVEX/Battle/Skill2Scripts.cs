/*
 * Runs a one-shot skill animation that damages enemies near a point. SetAnim places and flips the
 * skeleton for the hero's facing, starts the "War_Skill_02" animation and stores the damage. The
 * Spine Start and Complete events turn a flag on and off, and while it is on, Update hits each
 * living enemy within one unit of posDamage.
 */
using Spine.Unity;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class Skill2Scripts : MonoBehaviour
    {
        [SerializeField]
        private SkeletonAnimation skeletonAnimation;

        [SerializeField]
        public Transform posDamage;
        /// <summary>
        /// Set by the Spine Start event and cleared by the Complete event, so damage is dealt only
        /// while an animation on this skeleton is playing.
        /// </summary>
        bool isDamage;
        float damage;

        void Start()
        {
            if (skeletonAnimation != null)
            {
                skeletonAnimation.state.Complete += OnEndSpineAnimation;
                skeletonAnimation.state.Start += OnStartSpineAnimation;
            }

        }

        /// <summary>
        /// There is no per-enemy cooldown, so an enemy inside the radius is hit once per frame. At
        /// 60 frames per second, a 0.5 s animation deals about 30 hits.
        /// </summary>
        void Update()
        {
            if (isDamage)
            {
                var enemyAll = SpawnEnemyManager.ins.GetEnemyAlive();
                for (int i = 0; i < enemyAll.Count; i++)
                {
                    if (Vector3.Distance(posDamage.position, enemyAll[i].transform.position) < 1f)
                    {
                        // Mathf.Round sends halves to the even number, so 12.5 becomes 12 and 13.5
                        // becomes 14. The three false flags pass no crit.
                        enemyAll[i].TakeDamage(Mathf.Round(damage), false, false, false);
                    }
                }
            }
        }

        void OnEndSpineAnimation(Spine.TrackEntry trackEntry)
        {
            isDamage = false;
        }
        void OnStartSpineAnimation(Spine.TrackEntry trackEntry)
        {
            isDamage = true;
        }

        /// <summary>
        /// The skeleton's local x offset depends on facing: -0.75 when facing left and 2.06 when
        /// facing right. The y offset is -3.4 either way.
        /// </summary>
        public void SetAnim(bool isFacingRight, float damage)
        {
            if (!isFacingRight)
            {
                skeletonAnimation.transform.localPosition = new Vector2(-0.75f, -3.4f);
            }
            else
            {
                skeletonAnimation.transform.localPosition = new Vector2(2.06f, -3.4f);
            }
            // flipX takes the facing value itself, so the skeleton is flipped when the hero faces
            // right.
            skeletonAnimation.skeleton.flipX = isFacingRight;
            // The animation plays on track 0 without looping, so Complete fires once at its end
            // and stops the damage.
            skeletonAnimation.AnimationState.SetAnimation(0, "War_Skill_02", false);
            this.damage = damage;
        }
    }
}
