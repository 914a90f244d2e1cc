/*
 * Plays a one-shot Spine skill animation that hurts enemies on one side of its parent. SetAnim
 * places and mirrors the skeleton, stores the facing and damage, and starts the clip. The Spine
 * start event opens a damage window and the complete event closes it. While the window is open,
 * Update damages each alive enemy on the facing side every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace BRITEVEX.Battle
{
    public class Skill1Scripts : MonoBehaviour
    {
        [SerializeField] private SkeletonAnimation skeletonAnimation;
        private bool isDamage;
        private float damage;
        private bool isFacingRight;

        private void Start()
        {
            if (skeletonAnimation != null)
            {
                skeletonAnimation.state.Complete += OnEndSpineAnimation;
                skeletonAnimation.state.Start += OnStartSpineAnimation;
            }
        }

        /// <summary>
        /// Damage lands once per frame rather than once per cast, so the total grows with clip
        /// length and frame rate. Each hit is rounded first, e.g. 12.4 becomes 12 per frame.
        /// </summary>
        private void Update()
        {
            if (isDamage)
            {
                List<UnitEnemyObject> enemys = SpawnEnemyManager.ins.GetEnemyAlive();
                for (int i = 0; i < enemys.Count; i++)
                {
                    if (isFacingRight)
                    {
                        // The enemy's world x is compared against the parent's world x.
                        if (enemys[i].transform.position.x > transform.parent.position.x)
                        {
                            enemys[i].TakeDamage(Mathf.Round(damage), false, false);
                        }
                    }
                    else
                    {
                        if (enemys[i].transform.position.x < transform.parent.position.x)
                        {
                            enemys[i].TakeDamage(Mathf.Round(damage), false, false);
                        }
                    }
                }
            }
        }


        void OnEndSpineAnimation(TrackEntry trackEntry)
        {
            isDamage = false;
        }

        void OnStartSpineAnimation(TrackEntry trackEntry)
        {
            isDamage = true;
        }

        public void SetAnim(bool isFacingRight, float damage)
        {
            // Facing left puts the parent at x 0.44 and flips the skeleton; facing right puts it
            // at -0.44 unflipped. The y offset is 0.36 either way.
            if (!isFacingRight)
            {
                skeletonAnimation.transform.parent.localPosition = new Vector2(0.44f, 0.36f);
            }
            else
            {
                skeletonAnimation.transform.parent.localPosition = new Vector2(-0.44f, 0.36f);
            }
            skeletonAnimation.skeleton.flipX = !isFacingRight;
            this.isFacingRight = isFacingRight;
            skeletonAnimation.AnimationState.SetAnimation(0, "skill1", false);
            this.damage = damage;
        }
    }
}
