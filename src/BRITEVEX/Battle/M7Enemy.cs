/*
 * Runs a melee enemy with a fixed combo and a jump attack, and takes over the per-frame Update to
 * add a ground check and jump handling. Update keeps the enemy facing the hero and hands off to
 * MoveAndAttack, which calls DoAttack. DoAttack picks the next attack and stores its damage in
 * currentDamage. OnHitAttack later applies that damage and, after a missed Attack2, arms the jump
 * attack for the next DoAttack. When typeBeHitDown is Miniboss, a boss bar follows its health.
 */
using DarkTonic.MasterAudio;
using DarkTonic.MasterAudio.Examples;
using BRITEVEX.Contans;
using BRITEVEX.DB;
using BRITEVEX.UI;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BRITEVEX.Battle
{
    public class M7Enemy : UnitEnemyObject
    {
        [SerializeField]
        private M7DB[] dbLv;
        [SerializeField]
        private Transform groundCheck;
        [SerializeField]
        private LayerMask groundLayer;

        private Collider2D groundCollider;

        private bool isGround;

        private float damage2;

        private float speedJump;

        private float damage3;

        private float groundCheckRadius = 0.05f;

        /// <summary>
        /// Damage of the attack DoAttack last started; OnHitAttack applies it.
        /// </summary>
        private float currentDamage;
        /// <summary>
        /// Position in the combo: calls 1 to 3 play Attack1, and the 4th plays Attack2 and resets
        /// this to 0.
        /// </summary>
        private int numberCount;

        /// <summary>
        /// Set after a missed Attack2; the next DoAttack plays Attack3 in place of the combo and
        /// clears it.
        /// </summary>
        private bool isJumpAttack;

        /// <summary>
        /// True only while the last attack started was Attack2, so only its miss arms the jump
        /// attack.
        /// </summary>
        private bool isStep3;

        public override void LauchEnemy(int level, CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            damage = dbLv[level - 1].damage;
            damage2 = dbLv[level - 1].damage2;
            speedJump = dbLv[level - 1].speedJump;
            damage3 = dbLv[level - 1].damage3;
            walkSpeed = Extensions.MoveSpeed(dbLv[level - 1].moveSpeed) - 0.2f;
            runSpeed = Extensions.MoveSpeed(dbLv[level - 1].moveSpeed) + 0.2f;
            hitPoint = dbLv[level - 1].health;
            // Inverse of timeperSec, so the cooldown equals timeperSec seconds: 1.5 gives 1.5 s.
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

        /// <summary>
        /// Updates ground contact each frame, then stops early during EndJump, HitDown and
        /// Attack-tagged states, so the attack cooldown only advances outside them. Only after
        /// those checks does it turn to face the hero and call MoveAndAttack.
        /// </summary>
        public override void Update()
        {
            // Nothing runs while the battle has no hero.
            if (heroPlayer == null)
            {
                FindHero();
            }
            if (heroPlayer == null || heroPlayer.isAlive == false)
            {
                return;
            }
            if (isCanDo == false)
            {
                return;
            }
            if (isAlive)
            {
                // A circle of radius 0.05 at groundCheck, tested against groundLayer, decides
                // contact, which the animator reads as IsGround.
                groundCollider = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
                if (groundCollider != null)
                {
                    isGround = true;
                }
                else
                {
                    isGround = false;
                }
                anim.SetBool("IsGround", isGround);
                // While in Jump1, being above y 0.5 fires JumpAttack, and the trigger is set again
                // on each frame that holds.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump1"))
                {
                    if (transform.position.y > 0.5f)
                    {
                        anim.SetTrigger("JumpAttack");
                    }
                }

                if (anim.GetCurrentAnimatorStateInfo(0).IsName("EndJump"))
                {
                    return;
                }
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown"))
                {
                    return;
                }
                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
                {
                    return;
                }
                timeToAttack += Time.deltaTime;
                float distranceFlip = (heroPlayer.transform.position.x - this.transform.position.x);
                // A hero at the same x counts as being on the right.
                if (distranceFlip >= 0)
                {
                    if (isFacingRight == false)
                    {
                        Flip();
                    }
                }
                else
                {
                    if (isFacingRight == true)
                    {
                        Flip();
                    }
                }
                MoveAndAttack();
            }
        }

        public override void Move()
        {
            float distance = heroPlayer.transform.position.x - transform.position.x;
            float step = (Mathf.Abs(distance) > 3.5f ? runSpeed : walkSpeed) * Time.deltaTime;
            if (Mathf.Abs(distance) >= AttackRange)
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
                    // No new attack starts from the Jump1 state.
                    if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump1"))
                    {
                        return;
                    }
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

        /// <summary>
        /// Runs only when no Attack-tagged state plays. Outside a jump attack it steps the combo:
        /// calls 1 to 3 play Attack1 with damage, and call 4 plays Attack2 with damage2 and
        /// restarts the count. With isJumpAttack set, it plays Attack3 with damage3, adds an upward
        /// impulse of 90 to rigid and leaves the combo count unchanged.
        /// </summary>
        public override void DoAttack()
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack") == false)
            {
                if (isJumpAttack == false)
                {
                    numberCount += 1;
                    timeToAttack = 0;
                    if (numberCount <= 3)
                    {
                        currentDamage = damage;
                        anim.SetTrigger("Attack1");
                        isStep3 = false;
                    }
                    else
                    {
                        currentDamage = damage2;
                        isStep3 = true;
                        anim.SetTrigger("Attack2");
                        numberCount = 0;
                    }
                }
                else
                {
                    isStep3 = false;
                    timeToAttack = 0;
                    anim.SetTrigger("Attack3");
                    rigid.AddForce(90f * Vector2.up, ForceMode2D.Impulse);
                    currentDamage = damage3;
                    Debug.Log(damage3.ToString());
                    isJumpAttack = false;
                }
                PlaySound(attackClip);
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
            Debug.Log(currentDamage.ToString() + "//////");
            // This compares values, not attack kinds. Any hit whose currentDamage equals damage3
            // shakes the camera.
            if (currentDamage == damage3)
            {
                CameraExtension.Shake(Camera.main, CameraShake.Types.LOW, CameraShake.TypesAxis.All);
            }



            // A hit returns here, so the jump attack is armed only when an Attack2 blow misses:
            // beyond AttackRange + 0.25 in 3D or, for ground types, more than 0.5 apart
            // vertically.
            if (distance <= (AttackRange + 0.25f))
            {
                if ((type == CONSTANTS.EnemyType.Ground) ? (disY <= .5f) : true)
                {
                    heroPlayer.TakeDamage(currentDamage, false);
                    return;
                }
            }
            if (isStep3)
            {
                isJumpAttack = true;
            }
        }
    }
}
