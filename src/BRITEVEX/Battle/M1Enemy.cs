/*
 * Drives a basic melee enemy. LauchEnemy loads one level's stats. MoveAndAttack either strikes
 * when the hero is in range and the cooldown has passed, or calls Move to close the x gap.
 * OnHitAttack then applies the damage if the hero is still near.
 */
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class M1Enemy : UnitEnemyObject
    {
        [SerializeField]
        DB.M1DB[] dbLv;
        public override void LauchEnemy(int level, BRITEVEX.Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            // level is 1-based into dbLv. attackPersecond holds 1 / timeperSec, so the cooldown
            // test in MoveAndAttack waits timeperSec, e.g. 1.5 seconds.
            damage = dbLv[level - 1].damage;
            walkSpeed = dbLv[level - 1].moveSpeed.MoveSpeed() - 0.2f;
            runSpeed = dbLv[level - 1].moveSpeed.MoveSpeed() + 0.2f;
            hitPoint = dbLv[level - 1].health;
            attackPersecond = 1 / (dbLv[level - 1].timeperSec);
            exp = dbLv[level - 1].exp;
            base.LauchEnemy(level, diff, isSpawnHealth);
        }

        public override void Move()
        {
            float distance = heroPlayer.transform.position.x - transform.position.x;
            Vector2 opositionPosition = new Vector2(heroPlayer.transform.position.x, this.transform.position.y);
            // The enemy runs when more than 3.5 units away on x, walks otherwise, and never
            // changes y.
            var step = (Mathf.Abs(distance) > 3.5f ? runSpeed : walkSpeed) * Time.deltaTime;
            if (Mathf.Abs(distance) > this.AttackRange)
            {
                if (!(anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack")))
                {
                    this.transform.position = Vector2.MoveTowards(transform.position, opositionPosition, step);
                    anim.SetFloat("Move", Mathf.Abs(distance));
                }
            }
        }
        public override void MoveAndAttack()
        {
            _distance = heroPlayer.transform.position.x - transform.position.x;
            var disY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (Mathf.Abs(_distance) <= AttackRange)
            {
                // Ground enemies also need the hero within 0.5 vertically. When in range but not
                // ready, the enemy stands still by zeroing Move.
                if ((type == BRITEVEX.Contans.CONSTANTS.EnemyType.Ground ? disY <= 0.5f : true) && timeToAttack >= (1 / attackPersecond))
                {
                    DoAttack();
                }
                else
                    anim.SetFloat("Move", 0);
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
            var distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
            var disY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            // The 0.25 slack over AttackRange on the full distance lets a hit land after a small
            // retreat.
            if (distance <= AttackRange + 0.25f)
            {
                if (type == BRITEVEX.Contans.CONSTANTS.EnemyType.Ground ? disY <= 0.5f : true)
                {
                    this.heroPlayer.TakeDamage(damage, false);
                }
            }
        }
    }
}
