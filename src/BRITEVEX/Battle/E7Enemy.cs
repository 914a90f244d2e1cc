/*
 * Runs a melee enemy that, like E5Enemy, opens with Attack2 from Attack2Range and then uses Attack
 * from AttackRange, chosen by count; its opening hit can also drag the hero. A landed opening hit
 * sets beAttack2. PullOn then sets bePullOn only if that hit landed, Update moves the hero toward
 * the enemy every frame while bePullOn holds, and OnEndAttack2 clears both flags. Update also
 * turns the enemy to face the hero and calls MoveAndAttack, which attacks, waits or calls Move.
 * Miniboss types drive BattleManager's boss health bar.
 */
using UnityEngine;
using BRITEVEX.Contans;
using BRITEVEX.DB;

namespace BRITEVEX.Battle
{
    public class E7Enemy : UnitEnemyObject
    {
        /// <summary>
        /// Per-level stats, indexed by level - 1.
        /// </summary>
        [SerializeField] E7DB[] dbLv;
        public float Attack2Range;
        /// <summary>
        /// Only 0 and 1 are ever assigned: 0 selects Attack2 and its longer reach, and 1 selects
        /// the normal Attack.
        /// </summary>
        float count = 0;
        /// <summary>
        /// beAttack2 records that the opening hit landed. bePullOn is the active drag, which PullOn
        /// allows only after that hit.
        /// </summary>
        bool beAttack2, bePullOn;
        float damage2;
        public override void LauchEnemy(int level, Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            damage = dbLv[level - 1].damage1;
            damage2 = dbLv[level - 1].damage2;
            walkSpeed = dbLv[level - 1].moveSpeed.MoveSpeed() - 0.2f;
            runSpeed = dbLv[level - 1].moveSpeed.MoveSpeed() + 0.2f;
            hitPoint = dbLv[level - 1].health;
            attackPersecond = 1 / dbLv[level - 1].timeperSec;
            exp = dbLv[level - 1].exp;
            base.LauchEnemy(level, diff, isSpawnHealth);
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
        public override void Update()
        {
            if (heroPlayer == null)
            {
                FindHero();
            }
            if (heroPlayer == null || !heroPlayer.isAlive) return;
            if(!isCanDo) return;
            if (isAlive)
            {
                // The pull runs before the animation checks, so the hero keeps being dragged
                // during HitDown or Attack states.
                if (bePullOn)
                {
                    BeAttack2();
                }
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown")) return;
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack")) return;
                // The timer advances only when the enemy is neither knocked down nor in the Attack
                // state.
                timeToAttack += Time.deltaTime;
                var direction = heroPlayer.transform.position.x - transform.position.x;
                // A direction of exactly zero counts as facing right.
                if (direction >= 0 && !isFacingRight)
                {
                    Flip();
                }
                else if (direction < 0 && isFacingRight)
                {
                    Flip();
                }
                MoveAndAttack();
            }
        }
        public override void Move()
        {
            var direction = heroPlayer.transform.position.x - transform.position.x;
            // The enemy runs when the hero is more than 6.5 away horizontally and walks otherwise.
            float step = (Mathf.Abs(direction) > 6.5f ? runSpeed : walkSpeed) * Time.deltaTime;
            if (Mathf.Abs(direction) > ((count == 0f) ? Attack2Range : AttackRange))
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
            // As in E5Enemy, count returns to 0 once the hero is at Attack2Range or farther, so
            // the opening attack is used again.
            if (count == 1f && Mathf.Abs(_distance) >= Attack2Range)
            {
                count = 0f;
            }
            if (Mathf.Abs(_distance) <= ((count == 0f) ? Attack2Range : AttackRange))
            {
                // The wait is 1 / attackPersecond, which equals timeperSec seconds. Ground types
                // also need a vertical gap of 0.5 or less.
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
            // The test uses the full 3D distance, with 0.5 of slack over the current reach.
            if (distance <= ((count == 0f ? Attack2Range : AttackRange) + 0.5f))
            {
                if (type == CONSTANTS.EnemyType.Ground ? disY <= 0.5f : true)
                {
                    // The opening hit deals damage and arms the pull, and later hits deal only
                    // damage2. Each hit makes a single TakeDamage call.
                    if (count == 0f)
                    {
                        count = 1f;
                        beAttack2 = true;
                        heroPlayer.TakeDamage(damage, false);
                    }
                    else
                    {
                        heroPlayer.TakeDamage(damage2, false);
                    }
                }
            }
        }
        public override void DoAttack()
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                if (count == 0f)
                {
                    anim.SetTrigger("Attack2");
                }
                else
                {
                    anim.SetTrigger("Attack");
                }
                PlaySound(attackClip);
                timeToAttack = 0;
            }
        }
        public void BeAttack2()
        {
            // Moves the hero toward the enemy on both axes at four times walkSpeed per second; a
            // walkSpeed of 1.5, for example, gives 6 units per second.
            heroPlayer.transform.position = Vector2.MoveTowards(heroPlayer.transform.position, transform.position, walkSpeed * 4 * Time.deltaTime);
        }
        public override void OnEndAttack2()
        {
            // Clearing both flags stops the drag, so another landed opening hit is needed before
            // PullOn works again.
            beAttack2 = bePullOn = false;
        }
        public override void PullOn()
        {
            if (beAttack2)
            {
                bePullOn = true;
            }
        }
    }
}
