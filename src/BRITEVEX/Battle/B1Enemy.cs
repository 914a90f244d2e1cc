/*
 * Runs a boss with a two-step attack: a close strike from DoAttack, then a hammer blow when the
 * hero backs off to AttackRange2 or farther. isStep1 links the two steps. Each strike clears it
 * and triggering Attack2 sets it again, so each strike allows one hammer blow. While the Attack2
 * state plays, AttackStep2 damages a grounded hero standing at the hammer's x. LauchEnemy loads
 * stats and opens the boss health bar, which BossHealthChange updates and OnDeath closes.
 */
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class B1Enemy : UnitEnemyObject
    {
        [SerializeField]
        private DB.B1DB[] dblv1;

        public float AttackRange2;
        bool isStep1 = true;

        /// <summary>
        /// level indexes dblv1 from 1. Walk and run speeds sit 0.2 below and above the table speed.
        /// attackPersecond is stored as 1 / timeperSec, so the cooldown check in MoveAndAttack
        /// compares timeToAttack with timeperSec itself, e.g. 2 seconds for a value of 2.
        /// </summary>
        public override void LauchEnemy(int level, BRITEVEX.Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            damage = dblv1[level - 1].damage;
            walkSpeed = dblv1[level - 1].moveSpeed.MoveSpeed() - 0.2f;
            runSpeed = dblv1[level - 1].moveSpeed.MoveSpeed() + 0.2f;
            hitPoint = dblv1[level - 1].health;
            attackPersecond = 1 / (dblv1[level - 1].timeperSec);
            exp = dblv1[level - 1].exp;
            base.LauchEnemy(level, diff, isSpawnHealth);
            ShowBarHitPoint();
        }
        void ShowBarHitPoint()
        {
            BattleManager.ins.BarHitPointBossFristTime(hitPoint);
        }
        public override void BossHealthChange()
        {
            BattleManager.ins.BarHitPointBoss(this.currentHitPoint);
        }
        public override void OnDeath()
        {
            BattleManager.ins.BatHitPointBossEnd();
            base.OnDeath();
        }
        public override void Move()
        {
            var distance = heroPlayer.transform.position.x - transform.position.x;
            var opositionPosition = new Vector2(heroPlayer.transform.position.x, this.transform.position.y);
            // The boss runs when more than 3.5 units away on x and walks when nearer.
            var step = (Mathf.Abs(distance) > 3.5f ? runSpeed : walkSpeed) * Time.deltaTime;
            if (Mathf.Abs(distance) >= this.AttackRange)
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
            var offsetY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);

            // While Attack2 plays, the hammer check repeats on every call and nothing else is
            // decided.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack2"))
            {
                AttackStep2();
                return;
            }
            else if (Mathf.Abs(_distance) >= AttackRange2 && !isStep1)
            {
                anim.SetTrigger("Attack2");
                isStep1 = true;
                return;
            }
            if (Mathf.Abs(_distance) <= AttackRange)
            {
                if ((type == BRITEVEX.Contans.CONSTANTS.EnemyType.Ground ? offsetY <= 0.5f : true) && timeToAttack >= (1 / attackPersecond))
                {
                    DoAttack();
                    isStep1 = false;
                }
                else
                    anim.SetFloat("Move", 0);
            }
            else
            {
                Move();
            }
        }

        void AttackStep2()
        {
            var distancePlayerWithHammer = heroPlayer.transform.position.x - HammerBone.x;
            Debug.Log(heroPlayer.transform.position.y.ToString() + "/" + HammerBone.y.ToString());
            Debug.Log(distancePlayerWithHammer.ToString()+"dffdfd");
            // Hits only when the hero's x is within 0.1 of the hammer bone and the hero is on the
            // ground; a hero off the ground is not hit.
            if (Mathf.Abs(distancePlayerWithHammer) < 0.1 & heroPlayer.isGround)
            {
                heroPlayer.TakeDamage(damage, false);
                Debug.Log("test Attack step2");
            }
        }
        public override void OnHitAttack()
        {
            if (heroPlayer == null)
            {
                return;
            }
            var distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
            var offsetY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            // Uses the full distance with 0.25 of slack, and ground enemies also need the hero
            // within 0.5 vertically.
            if (distance <= AttackRange + 0.25f)
            {
                if (type == BRITEVEX.Contans.CONSTANTS.EnemyType.Ground ? offsetY <= 0.5f : true)
                {
                    this.heroPlayer.TakeDamage(damage, false);
                }
            }
        }
    }
}
