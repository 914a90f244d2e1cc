/*
 * Runs a basic melee enemy: LauchEnemy loads level stats, and MoveAndAttack either attacks when
 * the hero is within AttackRange and the cooldown has passed, or calls Move to close in.
 * OnHitAttack then applies the damage. When typeBeHitDown is Miniboss, a boss bar is opened at
 * launch, updated on health changes and closed on death; other enemies skip it.
 */
using BRITEVEX.Contans;
using BRITEVEX.DB;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class E1Enemy : UnitEnemyObject
    {
        [SerializeField]
        private M1DB[] dbLv;

        /// <summary>
        /// Sets speeds 0.2 below and above the converted move speed. attackPersecond is the inverse
        /// of timeperSec, so the cooldown 1 / attackPersecond equals timeperSec: a value of 2
        /// allows an attack at most every 2 seconds.
        /// </summary>
        public override void LauchEnemy(int level, CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            damage = dbLv[level - 1].damage;

            walkSpeed = Extensions.MoveSpeed(dbLv[level - 1].moveSpeed) - 0.2f;
            runSpeed = Extensions.MoveSpeed(dbLv[level - 1].moveSpeed) + 0.2f;

            hitPoint = dbLv[level - 1].health;
            attackPersecond = 1f / dbLv[level - 1].timeperSec;
            exp = dbLv[level - 1].exp;

            base.LauchEnemy(level, diff, isSpawnHealth);

            ShowBarHitPoint();
        }

        private void ShowBarHitPoint()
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
            float distance = heroPlayer.transform.position.x - transform.position.x;
            // Runs when more than 3.5 units away and walks when closer.
            float step = (Mathf.Abs(distance) > 3.5f ? runSpeed : walkSpeed) * Time.deltaTime;
            if (Mathf.Abs(distance) > AttackRange)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack") == false)
                {
                    transform.position = Vector2.MoveTowards(transform.position, new Vector2(heroPlayer.transform.position.x, transform.position.y), step);
                    anim.SetFloat("Move", Mathf.Abs(distance));
                }
            }
        }

        public override void MoveAndAttack()
        {
            _distance = heroPlayer.transform.position.x - transform.position.x;
            float disY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (Mathf.Abs(_distance) <= AttackRange)
            {
                if (((type == CONSTANTS.EnemyType.Ground) ? (disY <= .5f) : true) && timeToAttack >= (1f / attackPersecond))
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
            if (heroPlayer == null)
            {
                return;
            }
            float distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
            float disY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            // Checks reach again when the blow lands, using the full 3D distance with 0.25 of
            // slack over AttackRange; ground types also need a vertical gap of at most 0.5.
            if (distance <= (AttackRange + 0.25f))
            {
                if ((type == CONSTANTS.EnemyType.Ground) ? (disY <= .5f) : true)
                {
                    heroPlayer.TakeDamage(damage, false);
                }
            }
        }

        /// <summary>
        /// Integer Random.Range(0, 2) returns 0 or 1, so Attack and Attack2 have equal odds, and
        /// both deal the same damage through OnHitAttack. Restarting timeToAttack begins the next
        /// cooldown.
        /// </summary>
        public override void DoAttack()
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack") == false)
            {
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
                timeToAttack = 0f;
            }
        }
    }
}
