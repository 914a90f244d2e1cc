/*
 * Runs a foe that seeks a spot AttackRange from the hero, throws WeaponM5 projectiles from there
 * and blasts when it dies. Update adds to the attack timer and calls Move, which switches between
 * seeking (isFindTarget) and attacking (isAttack). OnHitAttack throws a projectile whose lifetime
 * is timeExp, and ProjectOnHit deals damage with a VFXBomb blast. OnDeath adds a VFXBombDie blast
 * that also hurts a hero within 6 units.
 */
using System;
using BRITEVEX.Contans;
using BRITEVEX.DB;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BRITEVEX.Battle
{
    public class M5Enemy : UnitEnemyObject
    {
        
        [SerializeField] private M5DB[] dblv5;

        private bool isAttack;
        private bool isFindTarget = true;

        private float a;
        private float playerTemp;
        private float pos;
        private float timeExp;
       
        
        /// <summary>
        /// level counts from 1. timeExplosive from the same row sets each thrown projectile's
        /// lifetime, and attackPersecond is the reciprocal of timeperSec.
        /// </summary>
        public override void LauchEnemy(int level, CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            hitPoint = dblv5[level - 1].health;
            damage = dblv5[level - 1].damage;
            runSpeed = dblv5[level - 1].moveSpeed.MoveSpeed() ;
            attackPersecond = 1 / dblv5[level - 1].timeperSec ;
            exp = dblv5[level - 1].exp;
            timeExp = dblv5[level - 1].timeExplosive;
            
            base.LauchEnemy(level, diff, isSpawnHealth);
            Debug.Log(hitPoint.ToString());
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
            // The foe stands still while HitDown or Attack plays.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown"))
                return;

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
                return;

            if (isFindTarget)
            {
                // Clearing the Attack trigger keeps a swing queued earlier from firing during the
                // run.
                anim.ResetTrigger("Attack");

                var posRight = heroPlayer.transform.position.x + AttackRange;
                var posLeft = heroPlayer.transform.position.x - AttackRange;



                // Worked case: a hero at 8 with AttackRange 3 and gate y 10 puts the right spot,
                // 11, past the edge, so both spots become 5. Ties between the spots go to the left
                // one.
                if (posLeft <= BattleManager.ins.GetPosGate().x)
                {

                    posLeft = posRight;

                }

                if (posRight >= BattleManager.ins.GetPosGate().y)
                {

                    posRight = posLeft;
                }

                if (Mathf.Abs(posRight - transform.position.x) < Mathf.Abs(posLeft - transform.position.x))
                {
                    pos = posRight;
                }
                else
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


                anim.SetFloat("Move", Mathf.Abs(4));
                var step = runSpeed * Time.deltaTime;

                transform.position = Vector2.MoveTowards(transform.position
                   , new Vector2(pos, transform.position.y),
                   step);

                // The exact compare works because MoveTowards lands on the target when it is
                // within one step. The foe then faces the hero and stops its run animation.
                if (transform.position.x == pos)
                {
                    isAttack = true;
                    isFindTarget = false;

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

                    anim.SetFloat("Move", 0);

                }
            }

            else if (isAttack)
            {
                // With no slack here, the foe seeks again once the x gap drops below 1.5 or
                // exceeds AttackRange.
                if (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) < 1.5f || (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) > AttackRange))
                {
                    isFindTarget = true;
                    isAttack = false;
                    return;
                }

                isFindTarget = false;

                // An attack begins once timeToAttack reaches attackPersecond; timeperSec 2 gives
                // 0.5 seconds.
                if (timeToAttack >= attackPersecond)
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


            GameObject projectile = BattleManager.ins.CreateProjectile("WeaponM5");
            // The projectile is thrown from BombBone at the hero's HeadPosition, and its scale is
            // mirrored by facing.
            projectile.transform.position = BombBone;
            projectile.transform.localScale = isFacingRight ? CONSTANTS.SubOne : CONSTANTS.One;
            projectile.transform.SetParent(BattleManager.ins.transform);
            ProjectileObject projectileObject = projectile.GetComponent<ProjectileObject>();
            projectileObject.FlyToPostionM5(heroPlayer.HeadPosition, ProjectOnHit, 1f);

            // The projectile's lifetime comes from the level row's timeExplosive.
            projectileObject.AutoDestroyAfter(timeExp);
            
        }
        
        /// <summary>
        /// Runs on a projectile hit: if the hero is alive, a VFXBomb blast appears at the hero's
        /// position and the damage is dealt.
        /// </summary>
        private void ProjectOnHit(ProjectileObject obj)
        {
            if (heroPlayer != null && heroPlayer.isAlive)
            {
                GameObject vfxBoom = BattleManager.ins.CreateVFX("VFXBomb");
                vfxBoom.transform.position = heroPlayer.transform.position;
                vfxBoom.transform.SetParent(BattleManager.ins.transform);
                heroPlayer.TakeDamage(damage);

            }

        }

        /// <summary>
        /// Before the base death handling runs, a VFXBombDie blast appears where the foe stands. A
        /// hero less than 6 units away, x and y together, takes the foe's damage.
        /// </summary>
        public override void OnDeath()
        {
            GameObject vfxBoomDie = BattleManager.ins.CreateVFX("VFXBombDie");
            vfxBoomDie.transform.position = transform.position;
            vfxBoomDie.transform.SetParent(BattleManager.ins.transform);
            if (Vector3.Distance(transform.position, heroPlayer.transform.position) < 6)
            {
                heroPlayer.TakeDamage(damage);
            }

            base.OnDeath();
        }
    }
}
