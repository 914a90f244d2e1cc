/*
 * Drives a mini-boss foe. LauchEnemy loads its stats for a level from dbLv before the base setup
 * runs. MoveAndAttack either closes the gap through Move or starts the base attack, and
 * OnHitAttack deals the damage when the blow lands. Die plays the death clip, hands the experience
 * to BattleManager and marks the foe dead.
 */
using System.Collections;
using DG.Tweening;
using BRITEVEX.DB;
using BRITEVEX.Contans;
using UnityEngine;


namespace BRITEVEX.Battle
{
    public class M1MiniBossEnemy : UnitEnemyObject
    {
        [SerializeField] private M1DB[] dbLv;

        /// <summary>
        /// level counts from 1, so level 1 reads dbLv[0] and level must lie between 1 and
        /// dbLv.Length or the index throws.
        /// </summary>
        public override void LauchEnemy(int level, CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            damage = dbLv[level - 1].damage;
            // Walk and run speeds straddle the table speed by 0.2: if MoveSpeed() gives 2, walking
            // is 1.8 and running 2.2.
            walkSpeed = dbLv[level-1].moveSpeed.MoveSpeed()-0.2f;
            runSpeed = dbLv[level-1].moveSpeed.MoveSpeed()+0.2f;
            hitPoint = dbLv[level - 1].health;
            // This is the reciprocal of timeperSec, and MoveAndAttack inverts it again. With
            // timeperSec 2, attackPersecond is 0.5 and an attack waits until timeToAttack reaches
            // 2.
            attackPersecond = (1 / dbLv[level-1].timeperSec);
            exp = dbLv[level - 1].exp;

          
            base.LauchEnemy(level, diff, isSpawnHealth);
        }

        public override void Move()
        {
            var distance = heroPlayer.transform.position.x - transform.position.x;
            // Only the x gap counts: a hero 5 units away makes the foe run, and one 2 units away
            // makes it walk.
            var isRun = Mathf.Abs(distance) > 3.5f;
            var speed = isRun ? runSpeed : walkSpeed;
            var step = speed * Time.deltaTime;


            if (Mathf.Abs(distance) > AttackRange)
            {
                
                 // The foe holds still while an animation tagged Attack plays, so it does not
                 // slide during a swing.
                 var isPlaying = anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack");

                if(!isPlaying)
                {
                    transform.position = Vector2.MoveTowards(transform.position,
                new Vector2(heroPlayer.transform.position.x, transform.position.y), step);
                   anim.SetFloat("Move", Mathf.Abs(distance));
                }
            }
        }

        public override void MoveAndAttack()
        {
            _distance = heroPlayer.transform.position.x - transform.position.x;
            var offsetY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (Mathf.Abs(_distance) <= AttackRange)
            {
                // A Ground enemy needs the hero within 0.5 units vertically;
                // other types skip the vertical check.
                if ((type == CONSTANTS.EnemyType.Ground
                        ? offsetY <= 0.5f
                        : true) &&
                    timeToAttack >= 1 / attackPersecond)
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

        public void SetDead()
        {
            Die();
        }

        public override void OnHitAttack()
        {
            if (heroPlayer == null)
            {
                return;
            }

            // The landing check uses the full distance, x and y together, with 0.25 of slack past
            // AttackRange: with AttackRange 1, a hero up to 1.25 away is still struck.
            var distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
            var offsetY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);

            if (distance <= AttackRange + 0.25f && (type == CONSTANTS.EnemyType.Ground ? offsetY <= 0.5f : true))
            {
                heroPlayer.TakeDamage(damage);
            }
        }

        /// <summary>
        /// Plays the entry: the Appear trigger, an upward impulse of 30, then a wait frame by frame
        /// while x is 1 or more, then the IsGround trigger.
        /// </summary>
        IEnumerator LauchMiniBoss()
        {
            anim.SetFloat("Move", 0);

            anim.SetTrigger("Appear");
            rigid.AddForce(30 * Vector2.up,ForceMode2D.Impulse);
            while (transform.position.x >= 1)
            {
                yield return new WaitForEndOfFrame();
            }
            anim.SetTrigger("IsGround");
            
            yield return null;
        }

        public override void Die()
        {
            PlaySound(dieClip);
            
            BattleManager.ins.ExpHitPoint(exp);
           
                    anim.SetTrigger("Dead");
                    isAlive = false;
                    Reset();
        }
    }
}
