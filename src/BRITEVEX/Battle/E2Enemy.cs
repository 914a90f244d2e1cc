/*
 * Drives a ranged enemy that walks to a spot exactly AttackRange to one side of the hero and fires
 * from there. LauchEnemy loads the per-level stats. Update advances the attack timer and calls
 * Move. Move switches between two modes, held in isFindTarget and isAttack: walking to the chosen
 * spot, then standing still and calling DoAttack when the timer allows. DoAttack picks one of two
 * animation triggers, OnHitAttack and OnHitAttack2 spawn one or three projectiles, and each
 * projectile that lands calls ProjectOnHit to damage the hero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BRITEVEX.DB;

namespace BRITEVEX.Battle
{
    public class E2Enemy : UnitEnemyObject
    {
        /// <summary>
        /// Per-level stats are indexed by level - 1, so level is 1-based and must lie between 1 and
        /// the array length, or the lookups throw.
        /// </summary>
        [SerializeField] M2DB[] dblv;
        /// <summary>
        /// Key passed to BattleManager.CreateProjectile for every shot this enemy fires.
        /// </summary>
        public string nameWeapon;
        /// <summary>
        /// isAttack and isFindTarget form Move's two-mode state. The enemy starts out looking for a
        /// firing spot, reaching the spot flips both flags, and drifting out of range flips them
        /// back.
        /// </summary>
        bool isAttack = false;
        bool isFindTarget = true;
        float a;
        float playerTemp;
        float pos;
        IEnumerator coroutine;
        /// <summary>
        /// attackPersecond becomes 1 / timeperSec, and Move compares the timer directly against it,
        /// so the wait between attacks is that reciprocal.
        /// </summary>
        public override void LauchEnemy(int level, Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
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
            // FindHero runs at most once per frame, and only while no hero is known. Nothing runs
            // while the battle has none.
            if (heroPlayer == null)
            {
                FindHero();
            }
            if (heroPlayer == null || !heroPlayer.isAlive) return;
            if (!isCanDo) return;
            if (isAlive)
            {
                // The attack timer grows only while the enemy is alive, can act and has a living
                // hero, so the cooldown pauses at all other times.
                timeToAttack += Time.deltaTime;
                Move();
            }
        }
        public override void Move()
        {
            // Neither movement nor retargeting happens while the enemy is knocked down or in any
            // state tagged Attack, so walking never cuts into an attack in progress.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown")) return;
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack")) return;

            if (isFindTarget)
            {
                anim.ResetTrigger("Attack");
                // The two candidate spots lie AttackRange to either side of the hero. Example:
                // hero at 0, range 3, enemy at 5 gives spots 3 and -3; 3 is 2 away against 8, so
                // the enemy walks to 3.
                float posRight = heroPlayer.transform.position.x + AttackRange;
                float posLeft = heroPlayer.transform.position.x - AttackRange;

                // GetPosGate appears to hold the walkable x bounds, with x as the left edge and y
                // as the right edge. A spot past an edge is replaced by the other spot, so both
                // may end up equal.
                if (posLeft <= BattleManager.ins.GetPosGate().x)
                {
                    posLeft = posRight;
                }
                if (posRight >= BattleManager.ins.GetPosGate().y)
                {
                    posRight = posLeft;
                }

                // The strict comparison means a tie between the two spots picks the left one.
                if (Mathf.Abs(posRight - transform.position.x) < Mathf.Abs(posLeft - transform.position.x))
                {
                    this.pos = posRight;
                }
                else
                {
                    this.pos = posLeft;
                }
                // The enemy faces the spot before moving; a direction of exactly zero counts as
                // leftward.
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
                // A fixed value of 4 keeps the run animation playing, whatever the real speed.
                anim.SetFloat("Move", Mathf.Abs(4));
                float step = runSpeed * Time.deltaTime;
                // Only x changes, and the enemy keeps its own height. MoveTowards lands exactly on
                // the target once it is within one step, which is why the exact float comparison
                // below can succeed.
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(pos, transform.position.y), step);
                if (transform.position.x == pos)
                {
                    // On arrival the enemy turns to face the hero rather than the way it walked,
                    // then switches to attack mode and stops the run animation.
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

                // A walking frame never also attacks; the attack checks start on the next frame.
                return;
            }
            if (isAttack)
            {
                // The hero must stay within 0.01 of exactly AttackRange horizontally. Any move
                // outside that band, nearer or farther, sends the enemy back to finding a new
                // spot.
                if (Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) < AttackRange - 0.01f || Mathf.Abs(heroPlayer.transform.position.x - transform.position.x) > AttackRange + 0.01f)
                {
                    isFindTarget = true;
                    isAttack = false;
                    return;
                }
                isFindTarget = false;
                // Once the timer reaches attackPersecond, DoAttack is called every frame until it
                // actually starts an attack and resets the timer.
                if (timeToAttack >= attackPersecond)
                {
                    DoAttack();
                }
            }
        }

        public override void OnHitAttack()
        {
            if (heroPlayer == null) return;
            // The projectile starts at ShootBoneMap2, mirrored to match the enemy's facing, and is
            // parented to the BattleManager so it no longer follows the enemy. Its target is the
            // hero's position at the moment of firing.
            GameObject projectile = BattleManager.ins.CreateProjectile(nameWeapon);
            projectile.transform.position = ShootBoneMap2;
            projectile.transform.localScale = isFacingRight ? Contans.CONSTANTS.SubOne : Contans.CONSTANTS.One;
            projectile.transform.SetParent(BattleManager.ins.transform);
            projectile.GetComponent<ProjectileObject>().FlyToPostionM2(heroPlayer.transform.position, ProjectOnHit, 1);
        }
        public override void OnHitAttack2()
        {
            if (heroPlayer == null) return;
            // Three projectiles leave the same bone at -45, 0 and 45 degrees. All aim at the
            // hero's current position and differ only in rotation and in the last two arguments to
            // FlyToPostionE2.
            GameObject projectile = BattleManager.ins.CreateProjectile(nameWeapon);
            projectile.transform.position = ShootBoneMap2;
            projectile.transform.rotation = Quaternion.Euler(0f, 0f, -45f);
            projectile.transform.localScale = isFacingRight ? Contans.CONSTANTS.SubOne : Contans.CONSTANTS.One;
            projectile.transform.SetParent(BattleManager.ins.transform);
            projectile.GetComponent<ProjectileObject>().FlyToPostionE2(heroPlayer.transform.position, ProjectOnHit, 1, 38, 15);

            GameObject projectile2 = BattleManager.ins.CreateProjectile(nameWeapon);
            projectile2.transform.position = ShootBoneMap2;
            projectile2.transform.rotation = Quaternion.Euler(0f, 0f, 0);
            projectile2.transform.localScale = isFacingRight ? Contans.CONSTANTS.SubOne : Contans.CONSTANTS.One;
            projectile2.transform.SetParent(BattleManager.ins.transform);
            projectile2.GetComponent<ProjectileObject>().FlyToPostionE2(heroPlayer.transform.position, ProjectOnHit, 1, 35, 12);

            GameObject projectile3 = BattleManager.ins.CreateProjectile(nameWeapon);
            projectile3.transform.position = ShootBoneMap2;
            projectile3.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
            projectile3.transform.localScale = isFacingRight ? Contans.CONSTANTS.SubOne : Contans.CONSTANTS.One;
            projectile3.transform.SetParent(BattleManager.ins.transform);
            projectile3.GetComponent<ProjectileObject>().FlyToPostionE2(heroPlayer.transform.position, ProjectOnHit, 1, 32, 9);


        }
        /// <summary>
        /// Runs for each landed projectile and deals the current damage only if the hero still
        /// exists and is alive at impact. A volley from OnHitAttack2 can therefore hit up to three
        /// times.
        /// </summary>
        public void ProjectOnHit(ProjectileObject obj)
        {
            if (heroPlayer != null)
            {
                if (heroPlayer.isAlive)
                {
                    heroPlayer.TakeDamage(damage, false);
                }
            }
        }
        public override void DoAttack()
        {
            // The enemy attacks only when no Attack-tagged state is playing. Otherwise the timer
            // is left as it is, and the call repeats on later frames.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                // Random.Range with ints excludes the upper bound, so random is 0 or 1, giving an
                // even split between Attack and Attack2.
                int random = UnityEngine.Random.Range(0, 2);
                if (random > 0)
                {
                    anim.SetTrigger("Attack");
                }
                else
                {
                    anim.SetTrigger("Attack2");
                }
                PlaySound(attackClip);
                timeToAttack = 0;
            }
        }
    }
    
}
