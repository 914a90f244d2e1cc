/*
 * Runs a ranged foe that stands exactly AttackRange to one side of the hero and launches a
 * WeaponM3 projectile from its head bone at the hero's head. Update adds to the attack timer and
 * calls Move, which alternates between seeking a spot (isFindTarget) and attacking from it
 * (isAttack). OnHitAttack launches the projectile, and its hit callback ProjectOnHit shows a
 * VFXBombM3 blast and deals the damage. The stats come from an M2DB table indexed by level.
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
    public class M3Enemy : UnitEnemyObject
    {
        
        [SerializeField] private M2DB[] dblv;

        private bool isAttack;
        private bool isFindTarget = true;
      
        private float a;
        private float playerTemp;
        private float pos;

        private IEnumerator coroutine;
        
        
        /// <summary>
        /// level counts from 1. attackPersecond is the reciprocal of timeperSec, so timeperSec 4
        /// makes the foe fire each time timeToAttack reaches 0.25.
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
            if(heroPlayer == null || !heroPlayer.isAlive)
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
            // No movement or state change happens while the HitDown or Attack animation plays.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown"))
                return;

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
                return;
            

            if (isFindTarget)
            {
                 anim.ResetTrigger("Attack");
     

                // Example: a hero at x 2 with AttackRange 4 gives spots -2 and 6. With gate x at
                // -1, -2 is past the left edge, so both spots become 6.
                var posRight = heroPlayer.transform.position.x + AttackRange;
                var posLeft = heroPlayer.transform.position.x - AttackRange;

               

                // GetPosGate's x and y are used as the left and right limits for the standing
                // spot.
                if (posLeft <= BattleManager.ins.GetPosGate().x)
                {

                    posLeft = posRight;
                   
                }

                if (posRight >= BattleManager.ins.GetPosGate().y)
                {
                  
                    posRight = posLeft;
                }

                // The nearer spot wins, judged by x alone; on a tie the left one is taken.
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


                // Move is held at 4 while running toward the spot and is set to 0 once there.
                anim.SetFloat("Move", Mathf.Abs(4));
                var step = runSpeed * Time.deltaTime;
                
                transform.position = Vector2.MoveTowards(transform.position
                    , new Vector2(pos, transform.position.y),
                    step);

                // MoveTowards returns the target itself when it is within one step, so the exact
                // compare holds on arrival. The foe then turns to face the hero before switching
                // to attack.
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
                // These clauses are true once the hero is within 1.5 or has moved off AttackRange;
                // the 0.01 slack covers the rounding of the spot, the hero's x plus AttackRange.
                if (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) < 1.5f || (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) > AttackRange + 0.01f)
                    || (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) < AttackRange - 0.01f))
                {
                    isFindTarget = true;
                    isAttack = false;
                    return;
                }

                isFindTarget = false;

                // A shot starts once timeToAttack reaches attackPersecond.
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

            GameObject projectile = BattleManager.ins.CreateProjectile("WeaponM3");

            // The shot leaves from HeadShootBone, aims at the hero's HeadPosition and is parented
            // under BattleManager; its scale is mirrored by facing.
            projectile.transform.position = HeadShootBone;
            projectile.transform.localScale = isFacingRight ? CONSTANTS.SubOne : CONSTANTS.One  ;
            projectile.transform.SetParent(BattleManager.ins.transform);
            projectile.GetComponent<ProjectileObject>().FlyToPostionM3(heroPlayer.HeadPosition, ProjectOnHit, 1f);
           
        }

        /// <summary>
        /// Runs when the projectile hits. If the hero is still alive, a VFXBombM3 blast is placed
        /// at the hero's transform position rather than the head, and the damage is dealt.
        /// </summary>
        public virtual void ProjectOnHit(ProjectileObject obj)
        {
            if (heroPlayer != null && heroPlayer.isAlive)
            {
                  GameObject vfxBoom = BattleManager.ins.CreateVFX("VFXBombM3");
                vfxBoom.transform.position = heroPlayer.transform.position;
                vfxBoom.transform.SetParent(BattleManager.ins.transform);
                heroPlayer.TakeDamage(damage);
            }

        }
    }
}
