/*
 * Drives a ranged enemy that takes up position like E2Enemy, standing AttackRange from the hero.
 * It fires a projectile aimed at the hero's head that shows an explosion effect and deals damage
 * on impact. It adds a death sequence: Die turns on gravity and knocks the body away from the
 * hero, and Update watches the falling body and fires the Dead2 trigger once it drops to y -1.75.
 * LauchEnemy undoes that physics and clears reallyDie, so the same object can be launched again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BRITEVEX.DB;
using BRITEVEX.Contans;


namespace BRITEVEX.Battle
{
    public class E3Enemy : UnitEnemyObject
    {
        /// <summary>
        /// Per-level stats, indexed by level - 1, using the same M2DB type as E2Enemy.
        /// </summary>
        [SerializeField] M2DB[] dblv;
        /// <summary>
        /// Projectile key given to BattleManager.CreateProjectile.
        /// </summary>
        public string nameWeapon3;
        bool isAttack = false;
        bool isFindTarget = true;
        float a;
        float playerTemp;
        float pos;
        IEnumerator coroutine;
        /// <summary>
        /// Makes sure the Dead2 trigger fires only once per death; LauchEnemy clears it.
        /// </summary>
        bool reallyDie = false;

        public override void LauchEnemy(int level, Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            hitPoint = dblv[level - 1].health;
            damage = dblv[level - 1].damage;
            runSpeed = dblv[level - 1].moveSpeed.MoveSpeed();
            // Move compares the timer directly to this value, so the wait between attacks is 1 /
            // timeperSec.
            attackPersecond = 1 / dblv[level - 1].timeperSec;
            exp = dblv[level - 1].exp;
            if (rigid != null)
            {
                // Gravity and the fall's speed are reset on every launch because Die sets them.
                // Without this, a reused enemy would fall.
                rigid.gravityScale = 0;
                rigid.velocity = Vector2.zero;
            }
            reallyDie = false;
            base.LauchEnemy(level, diff, isSpawnHealth);
        }
        public override void Update()
        {
            if (heroPlayer == null)
            {
                FindHero();
            }
            // A dead enemy skips everything else, including the isCanDo and hero checks, so the
            // fall and Dead2 still play after the hero has died. Dead2 fires on the first frame
            // the body is at or below y -1.75.
            if (!isAlive)
            {
                if (transform.position.y <= -1.75f && !reallyDie)
                {
                    anim.SetTrigger("Dead2");
                    reallyDie = true;
                    Debug.Log("dead");
                }
                return;
            }
            // Unlike E2Enemy, isCanDo is checked before the hero.
            if(!isCanDo) return;
            if (heroPlayer == null || !heroPlayer.isAlive) return;
            if (isAlive)
            {
                timeToAttack += Time.deltaTime;
                Move();
            }
        }
        public override void Move()
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown")) return;
            // This tests the state name Attack rather than a tag, so only that exact state blocks
            // movement.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack")) return;

            if (isFindTarget)
            {
                anim.ResetTrigger("Attack");
                float posRight = heroPlayer.transform.position.x + AttackRange;
                float posLeft = heroPlayer.transform.position.x - AttackRange;

                // The spot selection works as in E2Enemy: one AttackRange either side of the hero,
                // kept inside the GetPosGate x bounds, choosing the nearer spot.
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
                    if (!isFacingRight) Flip();
                }
                else
                {
                    if (isFacingRight) Flip();
                }
                anim.SetFloat("Move", Mathf.Abs(4));
                float step = runSpeed * Time.deltaTime;
                // Only x changes. MoveTowards snaps onto pos once within one step, so the equality
                // test below can pass.
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(pos, transform.position.y), step);
                if (transform.position.x == pos)
                {
                    var distance = heroPlayer.transform.position.x - transform.position.x;
                    if (distance > 0)
                    {
                        if (!isFacingRight) Flip();
                    }
                    else
                    {
                        if (isFacingRight) Flip();
                    }
                    isAttack = true;
                    isFindTarget = false;
                    anim.SetFloat("Move", 0);
                }

                return;
            }
            if (isAttack)
            {
                // The enemy leaves attack mode when the hero is more than 0.01 off AttackRange in
                // either direction, and also whenever the hero is closer than 1.5, whatever
                // AttackRange is.
                if (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) < 1.5f || (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) > AttackRange + 0.01f || Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) < AttackRange - 0.01f))
                {
                    isFindTarget = true;
                    isAttack = false;
                    return;
                }

                // When the timer reaches attackPersecond, the inherited DoAttack is called.
                if (timeToAttack >= attackPersecond)
                {
                    DoAttack();
                }
            }
        }

        public override void OnHitAttack()
        {
            if (heroPlayer == null) return;
            GameObject projectile = BattleManager.ins.CreateProjectile(nameWeapon3);

            projectile.transform.position = ShootBoneMap2;
            projectile.transform.localScale = isFacingRight ? CONSTANTS.SubOne : CONSTANTS.One;
            projectile.transform.SetParent(BattleManager.ins.transform);
            // The projectile aims at the hero's HeadPosition, captured at the moment of firing,
            // rather than at the hero's transform position.
            projectile.GetComponent<ProjectileObject>().FlyToPostionE3(heroPlayer.HeadPosition, ProjectOnHit, 1);
        }
        /// <summary>
        /// Runs when a projectile lands, and only if the hero still exists and is alive. It spawns
        /// the VFXBombE3 effect at the hero's transform position, parents it to the BattleManager,
        /// then deals damage. Being virtual, subclasses can replace this impact behaviour.
        /// </summary>
        public virtual void ProjectOnHit(ProjectileObject obj)
        {
            if (heroPlayer != null)
            {
                if (heroPlayer.isAlive)
                {
                    GameObject vfxBoom = BattleManager.ins.CreateVFX("VFXBombE3");
                    vfxBoom.transform.position = heroPlayer.transform.position;
                    vfxBoom.transform.SetParent(BattleManager.ins.transform);
                    heroPlayer.TakeDamage(damage, false);
                }
            }
        }
        public override void Die()
        {
            // After the base death logic, a gravity scale of 1 makes the body fall toward the y
            // -1.75 check in Update. The 15 × halfOneX impulse pushes it away from the hero: with
            // the hero to the right, the push is negative, toward the left.
            base.Die();
            rigid.gravityScale = 1;
            if (heroPlayer.transform.position.x > transform.position.x)
            {
                rigid.AddForce(-CONSTANTS.halfOneX * 15, ForceMode2D.Impulse);
            }
            else
            {
                rigid.AddForce(CONSTANTS.halfOneX * 15, ForceMode2D.Impulse);
            }
        }
    }
}
