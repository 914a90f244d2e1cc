/*
 * Drives a boss enemy whose damage grows as its health falls, with melee, run and jump attacks
 * that hand off to one another through flags and animator states. LauchEnemy loads one level's
 * stats from dblv and opens the boss health bar. MoveAndAttack chases along x by a
 * Time.deltaTime-scaled step or starts attacks, and OnHitAttack, OnBack and OnSkill apply hits,
 * knockback and the thrown weapon. OnHitAttack sets isAttack1 so the next MoveAndAttack call fires
 * the AttackStyle trigger. isJumpAttack, set when a run attack ends in a jump, makes the next
 * melee hit deal Damage4.
 */
using UnityEngine;


namespace BRITEVEX.Battle
{
    public class B10Enemy : UnitEnemyObject
    {
        [SerializeField]
        private AudioClip[] clipRunAttack;
        [SerializeField]
        private AudioClip[] clipSkillAttack;
        [SerializeField]
        private DB.B10DB[] dblv;
        float timeToRunAttack = 5f;
        float timeToTakeDamageRun = 0.25f;
        float timeTakeDamageRun = 0.25f;
        float timeRunAttack;
        string nameWeapon;
        float damage2;
        float speedFlash;
        float damage3;
        float attackPersecond2;
        float damage4;

        bool isAttack1;
        bool isJumpAttack = false;
        /// <summary>
        /// The three phases split the health ratio with no gap: above 0.7 is normal, 0.5 to 0.7
        /// inclusive is crazy, and below 0.5 is rage. For example, 600 of 1000 gives 0.6, which is
        /// crazy.
        /// </summary>
        private bool isNormal
        {
            get
            {
                return (this.currentHitPoint / hitPoint) > 0.7f;
            }
        }
        private bool isCrazy
        {
            get
            {
                return (this.currentHitPoint / hitPoint) <= 0.7f && (this.currentHitPoint / hitPoint) >= 0.5f;
            }
        }
        private bool isRage
        {
            get
            {
                return (this.currentHitPoint / hitPoint) < 0.5f;
            }
        }
        /// <summary>
        /// Crazy adds 20% and rage adds 50% to the base value. Damage2, Damage3, Damage4 and
        /// RunSpeed follow the same rule, so with damage 100 a boss at 40% health deals 150.
        /// </summary>
        float Damage1
        {
            get
            {
                if (isCrazy)
                {
                    return (damage + damage * 0.2f);
                }
                else if (isRage)
                {
                    return (damage + damage * 0.5f);
                }
                else
                {
                    return damage;
                }
            }
        }
        float Damage2
        {
            get
            {
                if (isCrazy)
                {
                    return (damage2 + damage2 * 0.2f);
                }
                else if (isRage)
                {
                    return (damage2 + damage2 * 0.5f);
                }
                else
                {
                    return damage2;
                }
            }
        }
        float Damage3
        {
            get
            {
                if (isCrazy)
                {
                    return (damage3 + damage3 * 0.2f);
                }
                else if (isRage)
                {
                    return (damage3 + damage3 * 0.5f);
                }
                else
                {
                    return damage3;
                }
            }
        }
        float Damage4
        {
            get
            {
                if (isCrazy)
                {
                    return (damage4 + damage4 * 0.2f);
                }
                else if (isRage)
                {
                    return (damage4 + damage4 * 0.5f);
                }
                else
                {
                    return damage4;
                }
            }
        }
        /// <summary>
        /// Only the Attack_Run chase in MoveAndAttack reads this boosted speed; Move uses the plain
        /// runSpeed field.
        /// </summary>
        float RunSpeed
        {
            get
            {
                if (isCrazy)
                {
                    return (runSpeed + runSpeed * 0.2f);
                }
                else if (isRage)
                {
                    return (runSpeed + runSpeed * 0.5f);
                }
                else
                {
                    return (runSpeed);
                }
            }
        }
        /// <summary>
        /// level is 1-based, so level 1 reads dblv[0], and 0 or a value past the array length
        /// throws. All stats are assigned before base.LauchEnemy runs, and the boss bar is opened
        /// last with the full hitPoint.
        /// </summary>
        public override void LauchEnemy(int level, BRITEVEX.Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            hitPoint = dblv[level - 1].health;
            runSpeed = dblv[level - 1].moveSpeed.MoveSpeed();
            damage = dblv[level - 1].damage;
            attackPersecond = (dblv[level - 1].timeperSec);
            damage2 = dblv[level - 1].damage2;
            speedFlash = dblv[level - 1].flashSpeed;
            damage3 = dblv[level - 1].damage3;
            attackPersecond2 = dblv[level - 1].timeperSec2;
            damage4 = dblv[level - 1].damage4;
            base.LauchEnemy(level, diff, isSpawnHealth);
            ShowBarHitPoint();
        }
        public override void Move()
        {
            // Only the x gap counts and the target keeps the boss's own y, so this never moves it
            // vertically. Motion stops within AttackRange or while an Attack-tagged state plays,
            // and the animator's Move value gets the absolute gap.
            float _distance = heroPlayer.transform.position.x - transform.position.x;
            var opositionPosition = new Vector2(heroPlayer.transform.position.x, this.transform.position.y);
            var step = this.runSpeed * Time.deltaTime;
            if (Mathf.Abs(_distance) >= this.AttackRange)
            {
                if (!(anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack")))
                {
                    this.transform.position = Vector2.MoveTowards(transform.position, opositionPosition, step);
                    anim.SetFloat("Move", Mathf.Abs(_distance));
                }
            }
        }

        public override void MoveAndAttack()
        {
            // Back and Attack states own the motion until they end, so no new decision is made
            // while either plays.
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Back")|| anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                return;
            }
            // isAttack1 is set by OnHitAttack. Consuming it here starts the AttackStyle follow-up
            // once and zeroes any velocity left over, such as from the Back impulse.
            if (isAttack1)
            {
                anim.SetFloat("Move", 0);
                anim.SetTrigger("AttackStyle");
                isAttack1 = false;
                rigid.velocity = Vector2.zero;
                return;
            }
            // While the run attack plays, the boss charges at RunSpeed + 0.5 until it is within
            // AttackRange - 0.5 of the hero on x. For example, a base runSpeed of 2 in rage gives
            // 3.5 units per second.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack_Run"))
            {
                var step = (RunSpeed + 0.5f) * Time.deltaTime;
                var distance = heroPlayer.transform.position.x - transform.position.x;
                if (Mathf.Abs(distance) > (AttackRange - 0.5f))
                {
                    var opositionPosition = new Vector2(heroPlayer.transform.position.x, this.transform.position.y);
                    this.transform.position = Vector2.MoveTowards(transform.position, opositionPosition, step);
                }
                else
                {
                    // Contact deals Damage2. Outside the normal phase the charge becomes a jump
                    // whose landing hit uses Damage4 in OnHitAttack via isJumpAttack; otherwise
                    // DoneAttackRun ends it.
                    this.heroPlayer.TakeDamage(Damage2, false);
                    if (!isNormal)
                    {
                        anim.SetTrigger("JumpAttack");
                        isJumpAttack = true;
                        Debug.Log("Jump");
                    }
                    else
                        anim.SetTrigger("DoneAttackRun");
                }
                return;
            }

            _distance = heroPlayer.transform.position.x - transform.position.x;
            var offsetY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (Mathf.Abs(_distance) <= AttackRange)
            {
                // Ground enemies also need the hero within 0.5 vertically. attackPersecond holds
                // timeperSec as loaded, so the threshold is 1 / timeperSec, e.g. 2 seconds for a
                // value of 0.5.
                if ((type == BRITEVEX.Contans.CONSTANTS.EnemyType.Ground ? offsetY <= 0.5f : true) && timeToAttack >= (1 / attackPersecond))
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
        /// <summary>
        /// Opens the boss health bar at its maximum. BossHealthChange then reports current hit
        /// points to the same bar, and OnDeath closes it before the base death handling.
        /// </summary>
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
        public override void OnHitAttack()
        {
            if (heroPlayer == null)
            {
                return;
            }
            // Uses the full distance with 0.25 of slack past AttackRange, unlike the x-only checks
            // that start the attack, so a hero who stepped back slightly is still hit.
            var distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
            var offsetY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (distance <= AttackRange + 0.25f)
            {
                if (type == BRITEVEX.Contans.CONSTANTS.EnemyType.Ground ? offsetY <= 0.5f : true)
                {
                    // A pending jump hit consumes isJumpAttack and deals Damage4 without the Back
                    // recoil; a normal hit deals Damage1 and triggers Back. Either way, isAttack1
                    // queues the AttackStyle follow-up.
                    if (isJumpAttack)
                    {
                        this.heroPlayer.TakeDamage(Damage4, false);
                        isJumpAttack = false;
                    }
                    else
                    {
                        this.heroPlayer.TakeDamage(Damage1, false);
                        anim.SetTrigger("Back");
                    }
                    isAttack1 = true;
                    PlaySound(attackClip);
                }
            }
        }
        public override void OnBack()
        {
            // A knockback impulse of 40 pushes the boss opposite to the way it faces.
            rigid.AddForce(40 * (isFacingRight ? Vector2.left : Vector2.right), ForceMode2D.Impulse);
        }
        public override void OnSkill()
        {
            if (heroPlayer == null)
            {
                return;
            }
            // The weapon starts at BoneB10 and is mirrored through its scale when facing right. It
            // flies to the hero's head in 1 second with ProjectOnHit as its hit callback, and
            // removes itself after 2 seconds.
            GameObject obj = BattleManager.ins.CreateProjectile("WeaponB10");
            obj.transform.position = this.BoneB10;
            obj.transform.localScale = isFacingRight ? BRITEVEX.Contans.CONSTANTS.SubOne : BRITEVEX.Contans.CONSTANTS.One;
            obj.transform.SetParent(BattleManager.ins.transform);
            ProjectileObject proj = obj.GetComponent<ProjectileObject>();
            proj.FlyToPostionM6(this.heroPlayer.HeadPosition, this.ProjectOnHit, 1f);
            proj.AutoDestroyAfter(2f);
            PlaySound(clipSkillAttack);
        }
        /// <summary>
        /// Applies Damage3, with the phase bonus at the moment of impact rather than of the throw,
        /// and only to a hero that still exists and is alive.
        /// </summary>
        public virtual void ProjectOnHit(ProjectileObject obj)
        {
            if (this.heroPlayer != null && this.heroPlayer.isAlive)
            {
                this.heroPlayer.TakeDamage(Damage3, false);
            }
        }
    }
}
