/*
 * Drives a two-phase boss that chases the hero along x, strikes in melee and, in its first phase,
 * vanishes and reappears to fire volleys. MoveAndAttack makes the per-frame decisions. It stands
 * aside while isAttack2 or isAttack2Rage is set: OnHitAttack sets these flags, and the Step2 and
 * CreateProjectile coroutines clear them. OnHitAttack, OnSkill and OnAttack2RageB20 start those
 * sequences, and the two ProjectOnHit overloads apply projectile damage and decide what follows.
 * TakeDamage fires State2 once health drops below half. Only PullOn sets IsRage, hands the
 * animator from layer 0 to layer 1 and stops every coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using BRITEVEX.Contans;
using BRITEVEX.DB;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class B20Enemy : UnitEnemyObject
    {
        [SerializeField]
        private AudioClip[] clipRunAttack;

        [SerializeField]
        private AudioClip[] clipSkillAttack;

        [SerializeField]
        private B20DB[] dblv;

        private float timeRunAttack;

        private string nameWeapon;

        private float damage2;

        private float speedAttack2;

        private float speedFlash;

        private float damage3;

        private float attackPersecond2;

        private float attackPersecond3;

        private float damage4;

        private float damage5;

        private float speedLazer;

        private float timeToRunAttack = 5;
        private float timeToTakeDamageRun = 0.25f;
        private float timeTakeDamageRun = 0.25f;

        /// <summary>
        /// Set from the start of a phase-one Step2 until that Step2 ends or the parameterless
        /// ProjectOnHit clears it; while it is set, phase-one MoveAndAttack returns at once.
        /// </summary>
        private bool isAttack2;

        /// <summary>
        /// Phase-two counterpart: OnHitAttack sets it when starting Step3 and CreateProjectile
        /// clears it after its barrage; while it is set, phase-two MoveAndAttack returns at once.
        /// </summary>
        private bool isAttack2Rage;

        /// <summary>
        /// Counts phase-one OnHitAttack calls since the last reset; reaching 2 starts Step2 even
        /// without a hit.
        /// </summary>
        private int countStep1;

        /// <summary>
        /// Counts parameterless ProjectOnHit hits and is not reset when a Step2 ends, so hits from
        /// separate volleys add up toward the charge at 2.
        /// </summary>
        private int countStep2;

        /// <summary>
        /// Phase flag that only PullOn sets. Every phase branch reads this one, while the damage
        /// and speed bonuses read isRage below.
        /// </summary>
        private bool IsRage;

        private IEnumerator coroutine;

        private float timeAttackRun;

        /// <summary>
        /// Set by the ProjectOnHit(ProjectileObject) overload when a shot reaches a living hero;
        /// decides how CreateProjectile ends.
        /// </summary>
        private bool isAttack2RageHit;

        /// <summary>
        /// Recomputed from health on every read, so the bonuses below can start before PullOn
        /// switches phases.
        /// </summary>
        private bool isRage => currentHitPoint / hitPoint < 0.5f;

        /// <summary>
        /// Melee damage with a 20% bonus while isRage holds: a base of 50 gives 60.
        /// </summary>
        private float Damage1
        {
            get
            {
                if (isRage) return damage + damage * 0.2f;
                return this.damage;
            }
        }

        private float Damage2
        {
            get
            {
                if (isRage) return damage2 + damage2 * 0.2f;
                return this.damage2;
            }
        }

        /// <summary>
        /// Charge damage used by both Attack_Run branches of MoveAndAttack, with the same 20%
        /// bonus.
        /// </summary>
        private float Damage3
        {
            get
            {
                if (isRage) return damage3 + damage3 * 0.2f;
                return this.damage3;
            }
        }

        private float Damage4
        {
            get
            {
                if (isRage) return damage4 + damage4 * 0.2f;
                return this.damage4;
            }
        }

        /// <summary>
        /// Chase speed with a 5% bonus while isRage holds: 4 becomes 4.2; the charges add 1 on top.
        /// </summary>
        private float RunSpeed
        {
            get
            {
                if (isRage) return runSpeed + (runSpeed * 0.05f);
                return this.runSpeed;
            }
        }

        /// <summary>
        /// Fills the fields from this level's entry before base.LauchEnemy, so that call runs with
        /// them already set, then opens the boss bar. attackPersecond is kept as stored, and
        /// MoveAndAttack waits 1 / attackPersecond seconds between attacks: a stored 0.5 means 2
        /// seconds.
        /// </summary>
        public override void LauchEnemy(int level, CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            hitPoint = dblv[level - 1].health;
            runSpeed = Extensions.MoveSpeed(dblv[level - 1].moveSpeed);
            damage = dblv[level - 1].damage1;
            damage2 = dblv[level - 1].damage2;
            speedAttack2 = Extensions.MoveSpeed(dblv[level - 1].speedAttackFar);
            attackPersecond = dblv[level - 1].timeperAttackFar;
            speedFlash = dblv[level - 1].speedFlash;
            damage3 = dblv[level - 1].damage3;
            attackPersecond2 = dblv[level - 1].timeperAttack4;
            damage4 = dblv[level - 1].damage4;
            damage5 = dblv[level - 1].damage5;
            attackPersecond3 = dblv[level - 1].timeperDamage5;
            speedLazer = Extensions.MoveSpeed(dblv[level - 1].speedLaser);
            base.LauchEnemy(level, diff, isSpawnHealth);
            ShowBarHitPoint();
            // Holds the Step2 instance that ProjectOnHit stops. OnHitAttack stores each Step2 that
            // it starts here.
            coroutine = Step2();
        }

        /// <summary>
        /// Steps toward the hero's x at RunSpeed, keeping y, while the horizontal gap is at least
        /// AttackRange - 1.25 (with an AttackRange of 3, down to 1.75), and only while neither
        /// animator layer is in an Attack-tagged state.
        /// </summary>
        public override void Move()
        {
            float distance = heroPlayer.transform.position.x - transform.position.x;
            float step = RunSpeed * Time.deltaTime;
            if (Mathf.Abs(distance) >= AttackRange - 1.25f)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack") == false &&
                    anim.GetCurrentAnimatorStateInfo(1).IsTag("Attack") == false)
                {
                    transform.position = Vector2.MoveTowards(transform.position, new Vector2(heroPlayer.transform.position.x, transform.position.y), step);
                    anim.SetFloat("Move", Mathf.Abs(distance));
                }
            }
        }

        /// <summary>
        /// The IsRage false and true branches mirror each other, reading animator layer 0 or layer
        /// 1. Each one yields while its sequence flag is set, steers an Attack_Run charge, attacks
        /// when in range with the cooldown done, and otherwise chases.
        /// </summary>
        public override void MoveAndAttack()
        {
            _distance = heroPlayer.transform.position.x - transform.position.x;
            float disY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (IsRage == false)
            {
                // Holds still while layer 0 is in ChangeState2.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("ChangeState2"))
                {
                    return;
                }
                if (isAttack2)
                {
                    return;
                }
                // Charge at RunSpeed + 1 (5 when RunSpeed is 4) until within AttackRange - 1.5,
                // then deal Damage3 and fire DoneAttackRun. The return keeps normal attacks and
                // chasing out while the charge state lasts.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack_Run"))
                {
                    timeAttackRun += Time.deltaTime;
                    float speedRun3 = (RunSpeed + 1) * Time.deltaTime;
                    float distance3 = heroPlayer.transform.position.x - transform.position.x;
                    if (Mathf.Abs(distance3) > (AttackRange - 1.5f))
                    {
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(heroPlayer.transform.position.x, transform.position.y), speedRun3);
                    }
                    else
                    {
                        heroPlayer.TakeDamage(Damage3, false);
                        anim.SetTrigger("DoneAttackRun");
                    }
                    return;
                }
                if (Mathf.Abs(_distance) <= AttackRange)
                {
                    // Ground types also need a vertical gap of at most 0.5, and other types skip
                    // that test; timeToAttack must reach 1 / attackPersecond.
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
            else
            {
                // Same flow on layer 1, but attacks go through AttackRage, and neither
                // ChangeState2 nor isAttack2 is checked.
                if (isAttack2Rage)
                {
                    return;
                }
                if (anim.GetCurrentAnimatorStateInfo(1).IsName("Attack_Run"))
                {
                    timeAttackRun += Time.deltaTime;
                    float speedRun3 = (RunSpeed + 1) * Time.deltaTime;
                    float distance3 = heroPlayer.transform.position.x - transform.position.x;
                    if (Mathf.Abs(distance3) > (AttackRange - 1.5f))
                    {
                        transform.position = Vector2.MoveTowards(transform.position, new Vector2(heroPlayer.transform.position.x, transform.position.y), speedRun3);
                    }
                    else
                    {
                        heroPlayer.TakeDamage(Damage3, false);
                        anim.SetTrigger("DoneAttackRun");
                    }
                    return;
                }

                if (Mathf.Abs(_distance) <= AttackRange)
                {
                    if (((type == CONSTANTS.EnemyType.Ground) ? (disY <= .5f) : true) && timeToAttack >= (1f / attackPersecond))
                    {
                        AttackRage();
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
        }

        /// <summary>
        /// Fires AttackRage only while layer 1 is not in an Attack-tagged state, then restarts the
        /// cooldown.
        /// </summary>
        private void AttackRage()
        {
            if (anim.GetCurrentAnimatorStateInfo(1).IsTag("Attack") == false)
            {
                anim.SetTrigger("AttackRage");
                PlaySound(attackClip);
                timeToAttack = 0f;
            }
        }

        /// <summary>
        /// Checks reach with the full 3D distance and 0.25 of slack over AttackRange. In phase one
        /// each call bumps countStep1: a hit deals Damage1 and starts Step2 at once, and a miss
        /// starts Step2 only on the second call since the last reset. In phase two a miss does
        /// nothing, and a hit deals Damage1, starts Step3 and sets isAttack2Rage.
        /// </summary>
        public override void OnHitAttack()
        {
            if (heroPlayer == null)
            {
                return;
            }
            float distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
            float disY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (IsRage == false)
            {
                countStep1 += 1;
                if (distance <= (AttackRange + 0.25f))
                {
                    if ((type == CONSTANTS.EnemyType.Ground) ? (disY <= .5f) : true)
                    {
                        heroPlayer.TakeDamage(Damage1, false);
                        isAttack2 = true;
                        countStep1 = 0;
                        StartCoroutine(coroutine = Step2());
                        return;
                    }
                }
                if (countStep1 == 2)
                {
                    isAttack2 = true;
                    countStep1 = 0;
                    StartCoroutine(coroutine = Step2());
                }
            }
            else
            {
                
                if (distance <= (AttackRange + 0.25f))
                {
                    if ((type == CONSTANTS.EnemyType.Ground) ? (disY <= .5f) : true)
                    {
                        heroPlayer.TakeDamage(Damage1, false);
                        StartCoroutine(Step3());
                        isAttack2Rage = true;
                    }
                }
            }
        }

        /// <summary>
        /// Hides, waits 1.5 s, reappears 3 or 4 units away, then triggers 2 or 3 Attack2 volleys
        /// one second apart before clearing isAttack2.
        /// </summary>
        private IEnumerator Step2()
        {
            // In phase two this only delays by one frame; the sequence still runs.
            if (IsRage)
            {
                yield return null;
            }
            anim.SetTrigger("Hide");
            yield return new WaitForSeconds(1.5f);
            float posXTarget = heroPlayer.transform.position.x;
            float posXAppear = 0f;
            // Integer Random.Range excludes the maximum, so this is 3 or 4.
            float distance = UnityEngine.Random.Range(3, 5);
            // The gate pair that holds the hero's x, with both bounds excluded, clamps the landing
            // spot 0.5 inside that section. Not facing right moves toward the right gate and
            // facing right toward the left: from x 10 with distance 4 toward a right gate at 13,
            // it lands at 12.5.
            if (posXTarget > CONSTANTS.gate1_1.x && posXTarget < CONSTANTS.gate1_2.x)
            {
                if (isFacingRight == false)
                {
                    posXAppear = transform.position.x + distance;
                    if (posXAppear > CONSTANTS.gate1_2.x - 0.5f)
                    {
                        posXAppear = CONSTANTS.gate1_2.x - 0.5f;
                    }
                }
                else
                {
                    posXAppear = transform.position.x - distance;
                    if (posXAppear < CONSTANTS.gate1_1.x + 0.5f)
                    {
                        posXAppear = CONSTANTS.gate1_1.x + 0.5f;
                    }
                }
            }
            else if (posXTarget > CONSTANTS.gate2_1.x && posXTarget < CONSTANTS.gate2_2.x)
            {
                if (isFacingRight == false)
                {
                    posXAppear = transform.position.x + distance;
                    if (posXAppear > CONSTANTS.gate2_2.x - 0.5f)
                    {
                        posXAppear = CONSTANTS.gate2_2.x - 0.5f;
                    }
                }
                else
                {
                    posXAppear = transform.position.x - distance;
                    if (posXAppear < CONSTANTS.gate2_1.x + 0.5f)
                    {
                        posXAppear = CONSTANTS.gate2_1.x + 0.5f;
                    }
                }
            }
            else if (posXTarget > CONSTANTS.gate3_1.x && posXTarget < CONSTANTS.gate3_2.x)
            {
                if (isFacingRight == false)
                {
                    posXAppear = transform.position.x + distance;
                    if (posXAppear > CONSTANTS.gate3_2.x - 0.5f)
                    {
                        posXAppear = CONSTANTS.gate3_2.x - 0.5f;
                    }
                }
                else
                {
                    posXAppear = transform.position.x - distance;
                    if (posXAppear < CONSTANTS.gate3_1.x + 0.5f)
                    {
                        posXAppear = CONSTANTS.gate3_1.x + 0.5f;
                    }
                }
            }
            // If the hero is in no listed section, posXAppear stays 0 and the boss reappears at x 0.
            this.transform.position = new Vector3(posXAppear, this.transform.position.y, this.transform.position.z);
            anim.SetTrigger("Appear");
            // Integer range, so 2 or 3 volleys.
            int volleyCount = UnityEngine.Random.Range(2, 4);


            int count = 0;
            while (count < volleyCount)
            {
                count++;
                anim.SetTrigger("Attack2");
                yield return new WaitForSeconds(1f);
            }
            isAttack2 = false;
            yield return null;
        }

        /// <summary>
        /// Phase-two relocation, the same as Step2's but using Hide2; after reappearing it waits
        /// 0.5 s and fires Attack2Rage. isAttack2Rage stays set here until CreateProjectile clears
        /// it.
        /// </summary>
        private IEnumerator Step3()
        {
            anim.SetTrigger("Hide2");
            yield return new WaitForSeconds(1.5f);
            float posXTarget = heroPlayer.transform.position.x;
            float posXAppear = 0f;
            float distance = UnityEngine.Random.Range(3, 5);
            if (posXTarget > CONSTANTS.gate1_1.x && posXTarget < CONSTANTS.gate1_2.x)
            {
                if (isFacingRight == false)
                {
                    posXAppear = transform.position.x + distance;
                    if (posXAppear > CONSTANTS.gate1_2.x - 0.5f)
                    {
                        posXAppear = CONSTANTS.gate1_2.x - 0.5f;
                    }
                }
                else
                {
                    posXAppear = transform.position.x - distance;
                    if (posXAppear < CONSTANTS.gate1_1.x + 0.5f)
                    {
                        posXAppear = CONSTANTS.gate1_1.x + 0.5f;
                    }
                }
            }
            else if (posXTarget > CONSTANTS.gate2_1.x && posXTarget < CONSTANTS.gate2_2.x)
            {
                if (isFacingRight == false)
                {
                    posXAppear = transform.position.x + distance;
                    if (posXAppear > CONSTANTS.gate2_2.x - 0.5f)
                    {
                        posXAppear = CONSTANTS.gate2_2.x - 0.5f;
                    }
                }
                else
                {
                    posXAppear = transform.position.x - distance;
                    if (posXAppear < CONSTANTS.gate2_1.x + 0.5f)
                    {
                        posXAppear = CONSTANTS.gate2_1.x + 0.5f;
                    }
                }
            }
            else if (posXTarget > CONSTANTS.gate3_1.x && posXTarget < CONSTANTS.gate3_2.x)
            {
                if (isFacingRight == false)
                {
                    posXAppear = transform.position.x + distance;
                    if (posXAppear > CONSTANTS.gate3_2.x - 0.5f)
                    {
                        posXAppear = CONSTANTS.gate3_2.x - 0.5f;
                    }
                }
                else
                {
                    posXAppear = transform.position.x - distance;
                    if (posXAppear < CONSTANTS.gate3_1.x + 0.5f)
                    {
                        posXAppear = CONSTANTS.gate3_1.x + 0.5f;
                    }
                }
            }
            this.transform.position = new Vector3(posXAppear, this.transform.position.y, this.transform.position.z);
            anim.SetTrigger("Appear");
            yield return new WaitForSeconds(0.5f);
            anim.SetTrigger("Attack2Rage");
            yield return null;
        }


        /// <summary>
        /// Fires the phase-one effect from BoneAttack2B20 with the base damage2, not Damage2, and
        /// does nothing in phase two or without a hero. Facing right sets the scale to SubOne. The
        /// effect is parented under BattleManager and removed after 3 s.
        /// </summary>
        public override void OnSkill()
        {
            if (heroPlayer == null)
            {
                return;
            }
            if (IsRage)
            {
                return;
            }
            GameObject weapon1 = BattleManager.ins.CreateVFX("VFXAttack2B20");
            weapon1.transform.position = BoneAttack2B20;
            weapon1.transform.localScale = isFacingRight ? CONSTANTS.SubOne : CONSTANTS.One;
            weapon1.transform.SetParent(BattleManager.ins.transform);

            weapon1.GetComponent<VFXAttack2B20>().LauchAttack(damage2, speedAttack2, isFacingRight, new VFXAttack2B20.CallbackOnHitTarget(ProjectOnHit));
            weapon1.GetComponent<VFXObject>().AutoDestroyAfter(3f);
        }

        public override void OnAttack2RageB20()
        {
            if (heroPlayer == null)
            {
                return;
            }
            StartCoroutine(CreateProjectile());
        }

        /// <summary>
        /// Fires one shot at the hero's current position, then, after 0.25 s, ten more 0.4 s apart,
        /// about 4.25 s in all. Shot i aims 10 units past the hero in the facing direction and i
        /// plus a random -3 to 3 units higher, so shot 4 aims 1 to 7 units above.
        /// </summary>
        private IEnumerator CreateProjectile()
        {
            // Clears any Appear trigger still pending, such as one set by Step3, before the
            // barrage.
            anim.ResetTrigger("Appear");
            GameObject weapon = BattleManager.ins.CreateProjectile("WeaponB20");
            weapon.transform.position = BoneAttack2RageB20;
            weapon.transform.localScale = isFacingRight ? CONSTANTS.SubOne : CONSTANTS.One;
            weapon.transform.SetParent(BattleManager.ins.transform);
            weapon.GetComponent<ProjectileObject>().FlyTranslate(heroPlayer.transform.position, speedLazer, new ProjectileObject.CallbackOnHitTarget(ProjectOnHit), isFacingRight);

            yield return new WaitForSeconds(0.25f);

            for (int i = 0; i < 10; i++)
            {
                GameObject weapon1 = BattleManager.ins.CreateProjectile("WeaponB20");
                weapon1.transform.position = BoneAttack2RageB20;
                weapon1.transform.localScale = isFacingRight ? CONSTANTS.SubOne : CONSTANTS.One;
                weapon1.transform.SetParent(BattleManager.ins.transform);
                weapon1.GetComponent<ProjectileObject>().FlyTranslate(heroPlayer.transform.position + new Vector3(isFacingRight ? 10 : -10, i + UnityEngine.Random.Range(-3f, 3f)), speedLazer, new ProjectileObject.CallbackOnHitTarget(ProjectOnHit), isFacingRight);
                weapon1.GetComponent<ProjectileObject>().AutoDestroyAfter(3f);
                yield return new WaitForSeconds(0.40f);
            }
            // isAttack2RageHit is set by any projectile hit and never cleared here. Once true, every
            // later barrage ends with a teleport onto the hero instead of a charge.
            if (isAttack2RageHit == false)
            {
                anim.SetTrigger("RunAttackRage");
                isAttack2Rage = false;
            }
            else
            {
                anim.SetTrigger("Hide2");
                yield return new WaitForSeconds(2.5f);
                transform.position = heroPlayer.transform.position;
                anim.SetTrigger("Appear");
                // Both branches clear isAttack2Rage, which gives control back to MoveAndAttack.
                isAttack2Rage = false;
            }
            yield return null;
        }

        /// <summary>
        /// Deals the base damage, with no rage bonus, to a living hero and records the hit for
        /// CreateProjectile.
        /// </summary>
        public virtual void ProjectOnHit(ProjectileObject obj)
        {
            if (heroPlayer != null)
            {
                if (heroPlayer.isAlive)
                {
                    heroPlayer.TakeDamage(damage, false);
                    isAttack2RageHit = true;
                }
            }
        }

        /// <summary>
        /// Ignores damage while layer 0 is in a CantAttack-tagged state. After the base call, if
        /// health is below half and IsRage is still false, it fires State2 unless ChangeState2 is
        /// playing. isWeapon2 always reaches the base as false.
        /// </summary>
        public override void TakeDamage(float amount, bool critical, bool stillCombo, bool isWeapon2 = false)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("CantAttack"))
            {
                return;
            }
            base.TakeDamage(amount, critical, stillCombo, false);
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("ChangeState2"))
                {
                    return;
                }
                if (IsRage == false)
                {
                    if (isRage)
                    {
                        anim.SetTrigger("State2");
                    }
                }
            }
        }

        public override void OnHitAttack2()
        {
        }

        /// <summary>
        /// Layer 1 replaces layer 0, and any running Step2, Step3 or CreateProjectile is cancelled.
        /// The phase-two branches never read isAttack2, so a value left by a stopped Step2 does not
        /// block them.
        /// </summary>
        public override void PullOn()
        {
            anim.SetLayerWeight(0, 0f);
            anim.SetLayerWeight(1, 1f);
            StopAllCoroutines();
            IsRage = true;
        }

        /// <summary>
        /// Deals the base damage2 to a living hero and is ignored in phase two. On the second
        /// counted hit it resets the counter, fires RunAttack, clears isAttack2 and stops the
        /// stored Step2, which cuts its remaining volleys.
        /// </summary>
        private void ProjectOnHit()
        {
            if (IsRage)
            {
                return;
            }
            if (heroPlayer != null)
            {
                if (heroPlayer.isAlive)
                {
                    heroPlayer.TakeDamage(damage2, false);
                    countStep2 += 1;
                    if (countStep2 >= 2)
                    {
                        timeAttackRun = 0;
                        anim.SetTrigger("RunAttack");
                        countStep2 = 0;
                        isAttack2 = false;
                        StopCoroutine(coroutine);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the boss bar with hitPoint at launch; BossHealthChange then reports
        /// currentHitPoint.
        /// </summary>
        private void ShowBarHitPoint()
        {
            BattleManager.ins.BarHitPointBossFristTime(hitPoint);
        }

        public override void BossHealthChange()
        {
            BattleManager.ins.BarHitPointBoss(currentHitPoint);
        }

        /// <summary>
        /// Closes the boss bar before the base death handling runs.
        /// </summary>
        public override void OnDeath()
        {
            BattleManager.ins.BatHitPointBossEnd();
            base.OnDeath();
        }
    }
}
