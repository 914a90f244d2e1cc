/*
 * Runs a melee enemy with two attacks chosen by count. At count 0 it uses Attack2 from the longer
 * Attack2Range; once that hit lands, count becomes 1 and the enemy closes to AttackRange for
 * Attack1. MoveAndAttack decides on each call whether to attack, wait or call Move, and
 * OnHitAttack applies damage when a swing lands. Count drops back to 0 once the hero is at
 * Attack2Range or farther. As a Miniboss, the enemy also keeps BattleManager's boss health bar in
 * step at launch, on each health change and at death.
 */
using UnityEngine;
using BRITEVEX.DB;
using BRITEVEX.Contans;
namespace BRITEVEX.Battle
{
    public class E5Enemy : UnitEnemyObject
    {
        /// <summary>
        /// Per-level stats, indexed by level - 1.
        /// </summary>
        [SerializeField] E5DB[] dbLv;
        public float Attack2Range;
        /// <summary>
        /// 0 means the opening Attack2 is next, and 1 means it has already hit. count picks both
        /// the reach and the animation trigger.
        /// </summary>
        int count = 0;
        float damage2;
        public override void LauchEnemy(int level, Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            damage = dbLv[level - 1].damage1;
            damage2 = dbLv[level - 1].damage2;
            // Walk and run speeds sit 0.2 below and above the table's speed; Move uses only
            // walkSpeed.
            walkSpeed = dbLv[level - 1].moveSpeed.MoveSpeed() - 0.2f;
            runSpeed = dbLv[level - 1].moveSpeed.MoveSpeed() + 0.2f;
            hitPoint = dbLv[level - 1].health;
            attackPersecond = 1 / dbLv[level - 1].timeperSec;
            exp = dbLv[level - 1].exp;
            base.LauchEnemy(level, diff, isSpawnHealth);
            // Shows the boss bar at full hitPoint, for Miniboss types only.
            ShowBarHitPoint();
        }
        void ShowBarHitPoint()
        {
            if (typeBeHitDown == CONSTANTS.TypeBeHitDown.Miniboss)
            {
                BattleManager.ins.BarHitPointBossFristTime(hitPoint);
            }
        }
        public override void BossHealthChange()
        {
            if (typeBeHitDown == CONSTANTS.TypeBeHitDown.Miniboss)
            {
                BattleManager.ins.BarHitPointBoss(currentHitPoint);
            }
        }
        public override void OnDeath()
        {
            base.OnDeath();
            if (typeBeHitDown == CONSTANTS.TypeBeHitDown.Miniboss)
            {
                BattleManager.ins.BatHitPointBossEnd();
            }
        }
        public override void Move()
        {
            var direction = heroPlayer.transform.position.x - transform.position.x;
            float step = walkSpeed * Time.deltaTime;
            // The enemy walks only while farther than the current reach and not attacking, and the
            // Move animation float gets the remaining distance.
            if (Mathf.Abs(direction) > (count == 0 ? Attack2Range : AttackRange))
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
                {
                    transform.position = Vector2.MoveTowards(transform.position, new Vector2(heroPlayer.transform.position.x, transform.position.y), step);
                    anim.SetFloat("Move", Mathf.Abs(direction));
                }
            }
        }
        public override void MoveAndAttack()
        {
            _distance = heroPlayer.transform.position.x - transform.position.x;
            var disY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            // Example: Attack2Range 4, AttackRange 2. After Attack2 lands, the reach shrinks to 2;
            // if the hero retreats to 4 or more, count returns to 0 and the long attack is used
            // again.
            if (count == 1 && Mathf.Abs(_distance) >= Attack2Range)
            {
                count = 0;
            }
            if (Mathf.Abs(_distance) <= ((count == 0) ? Attack2Range : AttackRange))
            {
                // For Ground types, the vertical gap must also be at most 0.5. The wait is 1 /
                // attackPersecond, which equals timeperSec; for example, timeperSec 2 means one
                // attack every 2 seconds.
                if ((type == CONSTANTS.EnemyType.Ground ? disY <= 0.5f : true) && timeToAttack >= 1 / attackPersecond)
                {
                    DoAttack();
                }
                else
                {
                    anim.SetFloat("Move", 0);
                }
            }
            else
            {
                Move();
            }
        }
        public override void OnHitAttack()
        {
            if (heroPlayer == null) return;
            float distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
            float disY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            // The test uses the full 3D distance, with 0.25 of slack over the current reach.
            if (distance <= ((count == 0 ? Attack2Range : AttackRange) + 0.25f))
            {
                if (type == CONSTANTS.EnemyType.Ground ? disY <= 0.5f : true)
                {
                    // Each landed hit calls TakeDamage twice. The opening hit deals damage plus
                    // damage2 and sets count to 1; every later hit deals damage twice.
                    heroPlayer.TakeDamage(damage, false);
                    if (count == 0)
                    {
                        count = 1;
                        heroPlayer.TakeDamage(damage2, false);
                    }
                    else
                    {
                        heroPlayer.TakeDamage(damage, false);
                    }
                }
            }
        }
        public override void DoAttack()
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                if (count == 0)
                {
                    anim.SetTrigger("Attack2");
                }
                else
                {
                    anim.SetTrigger("Attack1");
                }
                PlaySound(attackClip);
                timeToAttack = 0;
            }
        }
        public override void OnBack()
        {
            // Applies an impulse of 4 in the direction the enemy faces.
            rigid.AddForce(4f * (isFacingRight ? Vector2.right : Vector2.left), ForceMode2D.Impulse);
        }
    }
}
