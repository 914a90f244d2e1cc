/*
 * Runs a ranged foe that picks a standing spot exactly AttackRange to the left or right of the
 * hero, runs there, then fires while that gap holds. Update adds to the attack timer and calls
 * Move each frame. Move switches between a seeking state (isFindTarget) and an attacking state
 * (isAttack). OnHitAttack launches the projectile named nameWeapon, and its hit callback
 * ProjectOnHit deals the damage. The per-level table dblv supplies the stats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BRITEVEX.Contans;
using BRITEVEX.DB;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Sequence = DG.Tweening.Sequence;
using Button = UnityEngine.UI.Button;

namespace BRITEVEX.Battle
{
    public class M2Enemy : UnitEnemyObject
    {
        
        [SerializeField] private M2DB[] dblv;

        private bool isAttack;
        private bool isFindTarget = true;

        private float a;
        private float playerTemp;
        private float pos;

        private IEnumerator coroutine;
        public string nameWeapon;

        /// <summary>
        /// level counts from 1 and reads dblv[level - 1]. attackPersecond becomes the reciprocal of
        /// timeperSec, so timeperSec 2 gives 0.5.
        /// </summary>
        public override void LauchEnemy(int level, CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            hitPoint = dblv[level - 1].health;
            damage = dblv[level - 1].damage;
            runSpeed = dblv[level - 1].moveSpeed.MoveSpeed();
            attackPersecond = 1 / dblv[level - 1].timeperSec;
            exp = dblv[level - 1].exp;
            base.LauchEnemy(level, diff, isSpawnHealth);
        }

        public override void Update()
        {
            if (heroPlayer == null)
            {
                FindHero();
            }
            
            // Nothing runs while the battle has no hero.
            if (heroPlayer == null || !heroPlayer.isAlive)
            {
                return;
            }
            
            if (!isCanDo)
            {
                return;
            }
            if (isAlive)
            {
                timeToAttack += Time.deltaTime;
                Move();
            }
           
        }

        public override void Move()
        {
            // While the HitDown or Attack animation plays, the foe neither moves nor changes
            // state.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown"))
                return;

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
                return;

            if (isFindTarget)
            {
                // Clearing a pending Attack trigger keeps a queued swing from firing while the foe
                // runs to its new spot.
                anim.ResetTrigger("Attack");
                // Example: a hero at x 0 with AttackRange 3 gives spots -3 and 3. A foe at 5 takes
                // 3, being 2 away rather than 8.
                var posRight = heroPlayer.transform.position.x + AttackRange;
                var posLeft = heroPlayer.transform.position.x - AttackRange;

               

                // GetPosGate's x acts as the left edge and y as the right edge; a spot past an
                // edge is swapped for the other side's spot.
                if (posLeft <= BattleManager.ins.GetPosGate().x)
                {

                    posLeft = posRight;
                   
                }

                // If both edges are passed, posLeft already holds posRight, so both end at the
                // right-hand spot.
                if (posRight >= BattleManager.ins.GetPosGate().y)
                {
                  
                    posRight = posLeft;
                }

                // On a tie the left spot (posLeft) is chosen.
                if (Mathf.Abs(posRight - transform.position.x) < Mathf.Abs(posLeft - transform.position.x))
                {
                    pos = posRight;
                }else
                {
                    pos = posLeft;
                }
                
                var direction = pos - transform.position.x;
                
                if (direction > 0)
                {
                    if (!isFacingRight)
                    {
                        Flip();
                    }
                }
                else
                {
                    if (isFacingRight)
                    {
                        Flip();
                    }
                }


                // The Move parameter is held at 4 for the whole run and set to 0 on arrival.
                anim.SetFloat("Move", Mathf.Abs(4));
                var step = runSpeed * Time.deltaTime;
                
                transform.position = Vector2.MoveTowards(transform.position
                    , new Vector2(pos, transform.position.y),
                    step);

                // MoveTowards returns the target itself once the gap is within one step, so this
                // exact compare is met on arrival.
                if (transform.position.x == pos)
                {
                    var distance = heroPlayer.transform.position.x - transform.position.x;
                
                    if (distance > 0)
                    {
                        if (!isFacingRight)
                        {
                            Flip();
                        }
                    }
                    else
                    {
                        if (isFacingRight)
                        {
                            Flip();
                        }
                    }
                    
                    isAttack = true;
                    isFindTarget = false;
                    anim.SetFloat("Move", 0);
                   
                }
            }

            else if (isAttack)
            {
                // The foe goes back to seeking once the hero has moved off AttackRange; the 0.01
                // slack covers the rounding of the spot, the hero's x plus AttackRange.
                if (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) < AttackRange - 0.01f || (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) > AttackRange + 0.01f))
                {
                    isFindTarget = true;
                    isAttack = false;
                    return;
                }

                isFindTarget = false;

                // The attack starts once timeToAttack, which Update adds to, reaches
                // attackPersecond; with timeperSec 2 that is 0.5 seconds.
                if (timeToAttack >=  attackPersecond)
                {
                    DoAttack();
                }
            }
        }
        
        public override void OnHitAttack()
        {
            
            if (heroPlayer == null)
            {
                return;
            }
            GameObject projectile = BattleManager.ins.CreateProjectile(nameWeapon);

            projectile.transform.position = ShootBone;
            // The projectile's scale is mirrored to match the facing.
            projectile.transform.localScale = isFacingRight ? CONSTANTS.SubOne : CONSTANTS.One  ;
            projectile.transform.SetParent(BattleManager.ins.transform);
            // Damage is not dealt here but in ProjectOnHit, passed as the hit callback, which
            // checks again that the hero is alive when the projectile lands.
            projectile.GetComponent<ProjectileObject>().FlyToPostionM2(heroPlayer.transform.position, ProjectOnHit, 1f);
        }

        public void ProjectOnHit(ProjectileObject obj)
        {
            if (heroPlayer != null && heroPlayer.isAlive)
            {
                heroPlayer.TakeDamage(damage);
            }

        }
    }
}
