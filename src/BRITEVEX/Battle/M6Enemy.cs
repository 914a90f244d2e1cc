/*
 * Runs a foe with three phases. It first walks toward the hero until the x gap is within
 * attackRange2. It then puts physicsMaterial on its collider and rolls from gate edge to gate edge
 * at runSpeed, hurting a hero it touches within AttackRange. Reaching an edge without having hit
 * the hero starts the second attack phase: there it triggers Attack2 near the hero, and after
 * three of them it rolls again. OnHitAttack throws a WeaponM6 projectile whose hit deals damage2.
 */
using System;
using BRITEVEX.Contans;
using BRITEVEX.DB;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BRITEVEX.Battle
{
    public class M6Enemy : UnitEnemyObject
    {

        [SerializeField] private M6DB[] dblv;
        [SerializeField] private Transform shoot;

        public AudioClip[] ballClip;

        public float speedAttack;
        public float attackRange2;
        public PhysicsMaterial2D physicsMaterial;

        private bool isAttack;
        private bool isAttack1;
        private bool isAttackHero;

        private float damage2;
        private int countAttack2;

        private CapsuleCollider2D coll;


        /// <summary>
        /// The foe starts in the approach phase, with rolling set as the first attack phase and no
        /// physics material on the collider. coll must be fetched before ChangeMaterial uses it.
        /// </summary>
        public override void Start()
        {
            base.Start();
            coll = GetComponent<CapsuleCollider2D>();
            isAttack = false;
            isAttack1 = true;
            anim.SetBool("IsAttack1", isAttack1);
            ChangeMaterial(true);
        }


        public override void Update()
        {
            
                // Unlike the other foes, this one never calls FindHero here; nothing runs while
                // the battle has no hero.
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
           

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown"))
            {
                return;
            }

            // isAttack is private and only Start and LauchEnemy clear it, so once the approach
            // ends the foe stays in the attack phases.
            if (!isAttack)
            {
                _distance = heroPlayer.transform.position.x - transform.position.x;
                if (_distance >= 0 && !isFacingRight)
                {
                    Flip();
                }

                else if (_distance < 0 && isFacingRight)
                {
                    Flip();
                }

                

                float step = walkSpeed * Time.deltaTime;

            if (Mathf.Abs(_distance) > attackRange2)
                {
                    transform.position = Vector2.MoveTowards(transform.position,
                        new Vector2(heroPlayer.transform.position.x, transform.position.y), step);
                }
                else
                {
                    isAttack = true;
                    // Passing !isAttack, now false, puts physicsMaterial on the collider for the
                    // attack phases.
                    ChangeMaterial(!isAttack);
                }

            }

            else
            {
                float speed = runSpeed * Time.deltaTime;
                if (isAttack1)
                {
                    
                    // The roll target is the gate edge in the facing direction: GetPosGate().y
                    // when facing right, GetPosGate().x when facing left.
                    if (isFacingRight)
                    {
                        
                        
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(BattleManager.ins.GetPosGate().y,
                            transform.position.y), speed);
                        
                    }
                    else
                    {
                      
                            
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(BattleManager.ins.GetPosGate().x,
                            transform.position.y), speed);
                        
                    }

                    // MoveTowards lands exactly on the edge, so this compare holds on arrival, and
                    // the flip sends the next roll back the other way. Attack2 takes over only if
                    // isAttackHero is false. That flag changes only on a contact check made with
                    // the cooldown ready, so one hit keeps the foe rolling at later edges until a
                    // later ready check misses.
                    if (transform.position.x == BattleManager.ins.GetPosGate().y || transform.position.x == BattleManager.ins.GetPosGate().x)
                    {
                        Flip();
                        if (!isAttackHero )
                        {
                            isAttack1 = false;
                            anim.SetBool("IsAttack1", isAttack1);
                        }

                    }

                    var distanceHero = heroPlayer.transform.position.x - transform.position.x;

                    // Contact damage needs the x gap within AttackRange and the cooldown ready,
                    // then the full distance within AttackRange; a hit resets timeToAttack.
                    if (Mathf.Abs(distanceHero) <= AttackRange && timeToAttack >= attackPersecond)
                    {
                        var distance = Vector3.Distance(heroPlayer.transform.position, transform.position);
                        if (distance <= AttackRange)
                        {
                            heroPlayer.TakeDamage(damage);
                            isAttackHero = true;
                            timeToAttack = 0;
                        }
                        else
                        {
                            isAttackHero = false;
                        }
                    }
                }

                else
                {
                    // Attack2 fires when the full distance is under attackRange2 and the cooldown
                    // is ready. The third one returns the foe to rolling with the ballClip sound
                    // and resets the count.
                    if (Vector3.Distance(heroPlayer.transform.position, transform.position) < attackRange2 && timeToAttack >= attackPersecond)
                    {
                        anim.SetTrigger("Attack2");
                        PlaySound(attackClip);
                        countAttack2++;
                        if (countAttack2 >= 3)
                        {
                            isAttack1 = true;
                            anim.SetBool("IsAttack1", isAttack1);
                            PlaySound(ballClip);
                            countAttack2 = 0;
                        }

                        timeToAttack = 0;
                        return;
                    }
                    // Otherwise the foe heads for the edge it faces. This phase has no edge check,
                    // so the foe waits at that edge until three Attack2 triggers resume rolling.
                    if (isFacingRight)
                    {
                        
                        
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(BattleManager.ins.GetPosGate().y,
                            transform.position.y), speed);
                        
                    }
                    else
                    {
                      
                            
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(BattleManager.ins.GetPosGate().x,
                            transform.position.y), speed);
                        
                    }

                }


            }
        }

        public override void OnHitAttack()
        {
            if (heroPlayer == null)
            {
                return;
            }


            // The WeaponM6 projectile starts at the shoot transform, aims at the hero's
            // HeadPosition and is handed to AutoDestroyAfter with 2.
            GameObject projectile = BattleManager.ins.CreateProjectile("WeaponM6");
                projectile.transform.position = shoot.position;
                projectile.transform.localScale = isFacingRight ? CONSTANTS.SubOne : CONSTANTS.One;
            projectile.transform.SetParent(BattleManager.ins.transform);

                ProjectileObject projectileObject = projectile.GetComponent<ProjectileObject>();
            projectileObject.FlyToPostionM6(heroPlayer.HeadPosition, ProjectOnHit, 1f);
                projectileObject.AutoDestroyAfter(2);

            Debug.Log("Attack M6");
        }

        /// <summary>
        /// Projectile hits deal damage2, read from damageThorns, while rolling contact deals
        /// damage, read from damageRoll.
        /// </summary>
        public virtual void ProjectOnHit(ProjectileObject obj)
        {
            if (heroPlayer != null && heroPlayer.isAlive)
            {

                heroPlayer.TakeDamage(damage2);
            }

        }

        /// <summary>
        /// The speeds are offset by 0.2 before MoveSpeed() converts them. timeperSec is kept as is,
        /// because Move compares timeToAttack straight against it, so 1.5 means an attack at most
        /// every 1.5 seconds. isAttack is cleared after the base setup so each launch starts in the
        /// approach phase.
        /// </summary>
        public override void LauchEnemy(int level, CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            hitPoint = dblv[level - 1].health;
            damage = dblv[level - 1].damageRoll;
            damage2 = dblv[level - 1].damageThorns;
            walkSpeed = (dblv[level - 1].moveSpeed - 0.2f).MoveSpeed();
            runSpeed = (dblv[level - 1].moveSpeed + 0.2f).MoveSpeed();
            attackPersecond = dblv[level - 1].timeperSec;
            exp = dblv[level - 1].exp;
            base.LauchEnemy(level, diff, isSpawnHealth);

            isAttack = false;
        }

        /// <summary>
        /// isNone true removes the collider's material; false puts physicsMaterial on it.
        /// </summary>
        private void ChangeMaterial(bool isNone)
        {
            if (isNone)
            {
                coll.sharedMaterial = null;
            }
            else
            {
                coll.sharedMaterial = physicsMaterial;
            }
        }
    }
}
