/*
 * Drives one hero type on top of UnitHeroObject. Update reads keyboard input, advances every
 * cooldown timer, sets gravity from the ground check, deals the timed area and jump hits, aims
 * waiting knives and keeps the hero near the camera. FixedUpdate turns the animator's state and
 * the joystick into velocity for the dash, the jump and running, and skips movement during skills.
 * The hit overrides and LauchAttack share the base class's enemyTakeDown, comboIndex,
 * isFacingRight and timers. GetNumberSkillUnclock must run before the knife volley, because it
 * creates the list the volley and Update use.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections.Generic;
namespace BRITEVEX.Battle
{
    public class UnitFamineObject : UnitHeroObject
    {
        /// <summary>
        /// Played by TurnOnSkill2 with a fixed damage of 20.
        /// </summary>
        [SerializeField] private Skill1Scripts skill1;
        /// <summary>
        /// The knife spawn points. OnDownAttack2 reads indices 0 to 2, and Update loops over
        /// knifeProjectiles by this array's length, so it is expected to hold exactly three.
        /// </summary>
        [SerializeField] private Transform[] tfPos;
        /// <summary>
        /// The centre of LauchAttack's hit box. It is the rope bone's world position when that bone
        /// exists, otherwise one unit above the hero.
        /// </summary>
        public Vector3 RopePostion
        {
            get
            {
                if (unitAnim.RopeBone != null)
                    return unitAnim.RopeBone.GetWorldPosition(unitAnim.transform);
                return transform.position + Vector3.up;
            }
        }
        public float attackRange2;
        private bool isAttack2;
        /// <summary>
        /// While true, Update calls TakeDamageSkill2 every frame. OnHitAttack2 sets it and
        /// OnHitAttack5 clears it.
        /// </summary>
        private bool isSkill2_2 = false;
        /// <summary>
        /// Collects frame time toward the next 0.1 s tick. It is not reset when the skill stops, so
        /// time left over carries into the next use.
        /// </summary>
        private float timeEachSkill2_2 = 0;
        /// <summary>
        /// Set when the knife volley fires with no enemy alive. Update then aims the knives once an
        /// enemy appears.
        /// </summary>
        private bool isFollow;
        /// <summary>
        /// Holds only the latest volley's three knives, because OnDownAttack2 clears the list
        /// before adding.
        /// </summary>
        private List<KnifeProjectile> knifeProjectiles;
        /// <summary>
        /// Skill timers start fully charged, and valueSkill[15] shortens the skill cooldowns by its
        /// percentage. The dash and the knife volley start fully charged.
        /// </summary>
        public override void LauchHero()
        {
            timeSkill1 = timetoSkill1;
            // For example, with a 10 s cooldown and valueSkill[15] = 20, the cooldown becomes 8 s.
            timetoSkill1 -= timetoSkill1 * (valueSkill[15] / 100f);
            timeSkill2 = timetoSkill2;
            timetoSkill2 -= timetoSkill2 * (valueSkill[15] / 100f);
            timeSkill3 = timetoSkill3;
            timetoSkill3 -= timetoSkill3 * (valueSkill[15] / 100f);
            timeSkill4 = timetoSkill4;
            timetoSkill4 -= timetoSkill4 * (valueSkill[15] / 100f);
            // The dash and the knife volley start ready, just as the skills do.
            timeFlash = timePerFlash;
            timeAttack2 = timeToAttack2;
            BattleManager.ins.InfinityAttack2Hero();
        }
        /// <summary>
        /// The later checks overwrite the earlier ones, so the highest unlocked slot wins. For
        /// example, levels [4]=0, [9]=2 and [16]=0 give 3 skills.
        /// </summary>
        public override void GetNumberSkillUnclock()
        {
            numberSkillUnlock = 1;
            if (Perloader.ins.SkillLevelHero2[4] > 0)
            {
                numberSkillUnlock = 2;
            }
            if (Perloader.ins.SkillLevelHero2[9] > 0)
            {
                numberSkillUnlock = 3;
            }
            if (Perloader.ins.SkillLevelHero2[16] > 0)
            {
                numberSkillUnlock = 4;
            }
            // Creating the list here is what the volley and the follow loop depend on.
            knifeProjectiles = new List<KnifeProjectile>();
        }
        private void Update()
        {
            // While Tutorials[2] is 0 nothing runs, timers included, so cooldowns do not charge.
            if (Perloader.ins.Tutorials[2] == 0)
            {
                return;
            }
            if (!isAlive)
            {
                anim.SetInteger("AttackNumber", 0);
                return;
            }
            // When isCan is true the whole frame is skipped, including the timers and the keyboard
            // input.
            if (isCan)
            {
                return;
            }
            // Landing after a jump attack plays the end clip only once, because isJumpAttack is
            // cleared right away.
            groundCollider = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
            if (groundCollider != null)
            {
                if (isJumpAttack)
                {
                    isJumpAttack = false;
                    PlaySoundAttack(endJumpAttackClip);
                }
                isGround = true;
            }
            else
            {
                isGround = false;
            }
            anim.SetBool("IsGround", isGround);
            // Rising uses gravity 2 and falling uses 4, so falls are quicker than climbs; on the
            // ground gravity is 1.
            if (!isGround)
            {
                if (rigid.velocity.y > 0)
                {
                    rigid.gravityScale = 2f;
                }
                else
                {
                    rigid.gravityScale = 4f;
                }
            }
            else
            {
                rigid.gravityScale = 1f;
            }
            // The timers grow without bound. Each cooldown is ready once its timer is at or above
            // its limit and is reset to 0 when used.
            timeToAttack += Time.deltaTime;
            timeFlash += Time.deltaTime;
            timeToJumpAttack1 += Time.deltaTime;
            timeToJumpAttack2 += Time.deltaTime;
            timeSkill1 += Time.deltaTime;
            timeSkill2 += Time.deltaTime;
            timeSkill3 += Time.deltaTime;
            timeSkill4 += Time.deltaTime;
            timeAttack2 += Time.deltaTime;

            // Keyboard shortcuts: the Jump button jumps, B dashes, and pressing or releasing L
            // starts or ends the held attack. While the button is held, isDowButton keeps
            // DownAttack running each frame.
            if (Input.GetButtonDown("Jump"))
            {
                OnJump();
            }
            if (Input.GetKeyDown(KeyCode.B))
            {
                OnFlash();
            }

            if (Input.GetKeyDown(KeyCode.L))
            {
                OnDownAttack();
            }
            if (Input.GetKeyUp(KeyCode.L))
            {
                OnUpAttack();
            }
            if (isDowButton)
            {
                DownAttack();
            }
            // During the dash the frame ends here, so the jump hits, the skill ticks, the combo
            // reset, the rage expiry, the knife aiming and the camera clamp all wait until the
            // dash ends.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("JumpAttack"))
            {
                // Together with the earlier increment, this makes timeToJumpAttack2 advance by two
                // frame times per frame in this state.
                timeToJumpAttack2 += Time.deltaTime;
                // With weapon 1, a hit lands every timeEachJumpAttack1 seconds for half of
                // DamageWeapon1 in a 2 by 2 box; for example, 100 gives 50.
                if (isWeapon1 && timeToJumpAttack1 >= timeEachJumpAttack1)
                {
                    LauchAttack(DamageWeapon1 / 2, 2, 2);
                    timeToJumpAttack1 = 0;
                }
            }
            if (isSkill2_2)
            {
                TakeDamageSkill2();
            }
            // After the attack button is released, the combo resets once 0.25 s have passed since
            // the time stored in timeEachAttack.
            if (isUpbutton && Time.time - timeEachAttack > 0.25f)
            {
                isUpbutton = false;
                comboIndex = 0;
                anim.SetInteger("AttackNumber", comboIndex);
                anim.SetTrigger("ResetCombo");
            }
            // Reaching ComboLast in the middle of a combo resets the index and sets
            // timeToHoldAttack to 0.75.
            if (comboIndex < comboParams && comboIndex > 0)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("ComboLast"))
                {
                    comboIndex = 0;
                    anim.SetInteger("AttackNumber", comboIndex);
                    timeToHoldAttack = 0.75f;
                }
            }
            // Rage ends once timetoRage seconds have passed since timeRage, both measured in time
            // since the level loaded.
            if (isRage)
            {
                if (Time.timeSinceLevelLoad - timeRage > timetoRage)
                {
                    isRage = false;
                    rageObj.SetActive(false);
                    BattleManager.ins.OnOffBackGroundRage(false);
                }
            }
            // Each knife not yet marked by isChooseAttack is launched at the living enemy nearest
            // to it, and the flag clears only once some enemy exists. For example, a knife at
            // (0,0) with enemies at (3,0) and (1,1) sees distances 3 and 1.41 and picks index 1.
            if (isFollow)
            {
                var enemyAll = SpawnEnemyManager.ins.GetEnemyAlive();
                if (enemyAll.Count > 0)
                {
                    for (int i = 0; i < tfPos.Length; i++)
                    {
                        if (!knifeProjectiles[i].isChooseAttack)
                        {
                            // Starting at MaxValue means the first enemy is always taken, so
                            // nearestIndex always names a real enemy.
                            float nearestDistance = float.MaxValue;
                            int nearestIndex = 0;

                            for (int j = 0; j < enemyAll.Count; j++)
                            {
                                // The knife's world position is compared with the enemy's.
                                if (Vector2.Distance(knifeProjectiles[i].transform.position, enemyAll[j].transform.position) < nearestDistance)
                                {
                                    nearestDistance = Vector2.Distance(knifeProjectiles[i].transform.position, enemyAll[j].transform.position);
                                    nearestIndex = j;
                                }
                            }
                            knifeProjectiles[i].LauchAttack(damageWeapon2, enemyAll[nearestIndex].transform);
                        }
                    }

                    isFollow = false;
                }
            }

            // Keeps x within 5 units of the camera and y between -2 and 3. For example, with the
            // camera at x 10, a hero at x 16 is moved back to 15.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x - 5, Camera.main.transform.position.x + 5), Mathf.Clamp(transform.position.y, -2, 3), transform.position.z);
        }

        private void FixedUpdate()
        {
            if (Perloader.ins.Tutorials[2] == 0)
            {
                return;
            }
            if (!isAlive)
            {
                return;
            }
            if (isCan)
            {
                return;
            }
            // While any skill flag is set, movement and dash physics are skipped.
            if (isSkill1 || isSkill2 || isSkill3 || isSkill4)
            {
                return;
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill") || anim.GetCurrentAnimatorStateInfo(0).IsName("ComboLast"))
            {
                return;
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Flash") || anim.GetCurrentAnimatorStateInfo(1).IsName("Flash"))
            {
                isFlash = false;
                anim.SetBool("Flash", isFlash);
                // Subtracting a vector whose y is the current y velocity leaves the vertical
                // velocity at 0, while x drops by runSpeed*14*deltaTime toward the facing side.
                // With runSpeed 2 and a 0.02 s step, that is 0.56 per step.
                rigid.velocity -= new Vector2((isFacingRight) ? runSpeed * 14 * Time.deltaTime : -(runSpeed * 14) * Time.deltaTime, rigid.velocity.y);
                var arrEnemy = SpawnEnemyManager.ins.GetEnemyAlive();
                // During the dash, each enemy within 0.25 other than type T1 takes a fifth of
                // DamageWeapon1 on every physics step it stays in range.
                for (int i = 0; i < arrEnemy.Count; i++)
                {
                    if (arrEnemy[i].nameEnemy != Contans.CONSTANTS.EnemyName.T1)
                    {
                        if (Vector3.Distance(transform.position, arrEnemy[i].transform.position) < 0.25f)
                        {
                            arrEnemy[i].HitDownDamage(DamageWeapon1 / 5);
                        }
                    }

                }
                return;
            }
            // The jump flag is cleared once the Jump state plays, so the lift below stops being
            // applied from then on.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(1).IsName("Jump"))
            {
                isJump = false;
                anim.SetBool("Jump", isJump);
            }

            // The joystick is read before the Appear check, so OnMove runs even while the hero is
            // appearing.
            OnMove(joyStick.InputDirection.x);
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Appear"))
            {
                return;
            }
            // At the end of a jump attack the hero may turn but does not move.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("End_JumpAttack"))
            {
                if (hMove < 0 && isFacingRight)
                {
                    Flip();
                }
                else if (hMove > 0 && !isFacingRight)
                {
                    Flip();
                }
                return;
            }
            // Until the Jump state is reached, each step sets the vertical velocity to jumForce
            // and resets the combo.
            if (isJump)
            {
                rigid.velocity = new Vector2(rigid.velocity.x, jumForce);
                anim.SetBool("Jump", isJump);
                comboIndex = 0;
            }
            // The dash moves at seven times runSpeed toward the facing side and returns before any
            // steering.
            if (isFlash)
            {
                anim.SetFloat("Speed", 0);
                anim.SetBool("Flash", isFlash);
                rigid.velocity = new Vector2((isFacingRight) ? runSpeed * 7 : -(runSpeed * 7), rigid.velocity.y);
                return;
            }
            if (hMove < 0 && isFacingRight)
            {
                Flip();
            }
            else if (hMove > 0 && !isFacingRight)
            {
                Flip();
            }
            anim.SetFloat("Speed", Mathf.Abs(hMove));
            // During a combo the hero moves at a tenth of the speed; for example, runSpeed 5 with
            // full input gives 0.5.
            if (comboIndex <= 0)
            {
                rigid.velocity = new Vector2(hMove * runSpeed, rigid.velocity.y);
            }
            else
            {
                rigid.velocity = new Vector2(hMove * (runSpeed * 0.1f), rigid.velocity.y);
            }
        }
        /// <summary>
        /// Only one jump attack can start before landing, because Update clears isJumpAttack only
        /// on ground contact. The clip played depends on the weapon.
        /// </summary>
        public override void JumpAttack()
        {
            if (!isAlive)
            {
                return;
            }
            if (isJumpAttack)
            {
                return;
            }
            rigid.velocity = new Vector2(rigid.velocity.x, jumForce);
            isJumpAttack = true;
            if (isWeapon1)
            {
                PlaySoundAttack(jumpAttackClip);
            }
            else
            {
                PlaySoundAttack(jumpShootClip);
            }
            anim.SetTrigger("AttackJump");
        }

        /// <summary>
        /// Deals full weapon 1 damage in a 3.5 by 3 box with a random attack clip.
        /// </summary>
        public override void OnHitAttack2_4()
        {
            LauchAttack(DamageWeapon1, 3.5f, 3);
            PlaySoundAttack(attackClip[Random.Range(0, attackClip.Length)]);
        }

        public override void OnHitAttack2()
        {
            isSkill2_2 = true;
        }

        public override void OnHitAttack5()
        {
            isSkill2_2 = false;
        }

        /// <summary>
        /// Every 0.1 s, each living enemy within 3.5 of the hero takes full DamageWeapon1 with no
        /// crit. A 0.5 s window gives about five ticks.
        /// </summary>
        private void TakeDamageSkill2()
        {
            timeEachSkill2_2 += Time.deltaTime;
            if (timeEachSkill2_2 >= 0.1f)
            {
                var arrEnemy = SpawnEnemyManager.ins.GetEnemyAlive();
                for (int i = 0; i < arrEnemy.Count; i++)
                {
                    if (Vector2.Distance(arrEnemy[i].transform.position, transform.position) < 3.5f)
                    {
                        arrEnemy[i].TakeDamage(DamageWeapon1, false, false, false);
                    }
                }
                timeEachSkill2_2 = 0;
            }

        }


        /// <summary>
        /// Deals full weapon 1 damage in a 3.25 by 2.5 box, then turns off the skill effect and
        /// ends the skill2 state.
        /// </summary>
        public override void OnHitAttack4()
        {
            LauchAttack(DamageWeapon1, 3.25f, 2.5f);
            PlaySoundAttack(attackClip[Random.Range(0, attackClip.Length)]);
            OffEffectSkill();
            isSkill2 = false;
        }

        /// <summary>
        /// Plays the skill1 effect with a fixed damage of 20, clears isSkill1 and turns off the
        /// skill effect.
        /// </summary>
        public override void TurnOnSkill2()
        {
            skill1.SetAnim(isFacingRight, 20);
            isSkill1 = false;
            OffEffectSkill();
            Debug.Log("test Skill 1 Skill1:" + isSkill1 + "Skill2:" + isSkill2 + "Skill3" + isSkill3 + "Skill4" + isSkill4);
        }

        /// <summary>
        /// Hits enemies within 0.75 of the hero, then the rest in an x-by-y box at the rope bone,
        /// without hitting anyone twice. A crit raises that target's blow by 40 percent, so 100
        /// becomes 140; the other targets take their own blow.
        /// </summary>
        public override void LauchAttack(float damage, float x, float y)
        {
            // Records the enemies hit in the first pass so the box pass skips them.
            List<UnitEnemyObject> listEnemyEachAttack = new List<UnitEnemyObject>();
            var allEnemy = SpawnEnemyManager.ins.GetEnemyAlive();
            for (int i = 0; i < allEnemy.Count; i++)
            {
                if (Vector3.Distance(transform.position, allEnemy[i].transform.position) < 0.75f)
                {
                    bool isCrit = IsCrit();
                    float hitDamage = damage;
                    if (isCrit)
                    {
                        hitDamage = damage + damage * 0.4f;
                    }
                    // enemyTakeDown is emptied and refilled with the current target after each
                    // hit, so it holds at most one enemy. The flag is therefore true only when
                    // this same enemy was the last one hit.
                    allEnemy[i].TakeDamage(hitDamage, isCrit, enemyTakeDown.Contains(allEnemy[i]), false);
                    enemyTakeDown.Clear();
                    enemyTakeDown.Add(allEnemy[i]);
                    listEnemyEachAttack.Add(allEnemy[i]);
                }
            }
            Collider2D[] colliders =
        Physics2D.OverlapBoxAll(RopePostion, new Vector2(x, y), 0,
             LayerMask.GetMask("Enemy"));
            if (colliders.Length > 0)
            {
                foreach (Collider2D c in colliders)
                {
                    if (listEnemyEachAttack.Contains(c.GetComponent<UnitEnemyObject>()))
                    {
                        continue;
                    }
                    UnitEnemyObject enemy = c.GetComponent<UnitEnemyObject>();
                    bool isCrit = IsCrit();
                    float hitDamage = damage;
                    if (isCrit)
                    {
                        hitDamage = damage + damage * 0.4f;
                    }
                    enemy.TakeDamage(hitDamage, isCrit, enemyTakeDown.Contains(enemy), false);
                    enemyTakeDown.Clear();
                    enemyTakeDown.Add(enemy);
                }
            }
        }

        /// <summary>
        /// Ready once timeSkill1 reaches timetoSkill1, but not while jumping, dashing or already in
        /// a Skill state. Using it switches to weapon 1 and restarts the cooldown.
        /// </summary>
        public override void OnSkill1()
        {
            if (!isAlive)
            {
                return;
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }
            if (timeSkill1 >= timetoSkill1)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    if (!isWeapon1)
                    {
                        isWeapon1 = true;
                    }
                    isSkill1 = true;
                    timeSkill1 = 0;
                    BattleManager.ins.OnSkill1();
                    anim.SetTrigger("Skill1");
                    OnEffectSkill();
                    FixMoveWhenUseSkill();
                    PlaySoundAttack(skillClips[0]);
                }
            }
        }

        /// <summary>
        /// Random.Range with ints excludes the upper bound, so the result is 1 or 2. Combo 1 sets
        /// comboParams to 6 and combo 2 sets it to 7.
        /// </summary>
        public override void RandomCombo()
        {
            comboNumber = Random.Range(1, 3);

            if (comboNumber == 1)
            {
                comboParams = 6;
            }
            else if (comboNumber == 2)
            {
                comboParams = 7;
            }

            anim.SetInteger("ComboNumber", comboNumber);
        }
        /// <summary>
        /// Fires three knives, but not while isCan is set, while jump attacking, while in an Attack
        /// or Skill state, or while on cooldown. Each knife spawns at its tfPos point, takes its
        /// scale from one of two constants by facing, becomes a child of the hero and is launched
        /// toward the facing side before any aiming.
        /// </summary>
        public override void OnDownAttack2()
        {
            if (isCan)
            {
                return;
            }
            if (isJumpAttack)
            {
                return;
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack") || anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
            {
                return;
            }
            if (timeAttack2 < timeToAttack2)
            {
                return;
            }

            timeAttack2 = 0;
            BattleManager.ins.OnAttack2();
            knifeProjectiles.Clear();
            GameObject knife = BattleManager.ins.CreateProjectile("KnifeProjectile");
            knife.transform.position = tfPos[0].position;
            knife.transform.localScale = isFacingRight ? Contans.CONSTANTS.SubOne : Contans.CONSTANTS.One;
            // As children, the knives move with the hero until they are aimed.
            knife.transform.SetParent(transform);
            KnifeProjectile kniScript = knife.GetComponent<KnifeProjectile>();
            kniScript.LauchAttack(isFacingRight);

            GameObject knife2 = BattleManager.ins.CreateProjectile("KnifeProjectile");
            knife2.transform.position = tfPos[1].position;
            knife2.transform.localScale = isFacingRight ? Contans.CONSTANTS.SubOne : Contans.CONSTANTS.One;
            knife2.transform.SetParent(transform);
            KnifeProjectile kniScript2 = knife2.GetComponent<KnifeProjectile>();
            kniScript2.LauchAttack(isFacingRight);

            GameObject knife3 = BattleManager.ins.CreateProjectile("KnifeProjectile");
            knife3.transform.position = tfPos[2].position;
            knife3.transform.localScale = isFacingRight ? Contans.CONSTANTS.SubOne : Contans.CONSTANTS.One;
            knife3.transform.SetParent(transform);
            KnifeProjectile kniScript3 = knife3.GetComponent<KnifeProjectile>();
            kniScript3.LauchAttack(isFacingRight);

            knifeProjectiles.Add(kniScript);
            knifeProjectiles.Add(kniScript2);
            knifeProjectiles.Add(kniScript3);

            // All knives are aimed at the enemy nearest the first knife. LauchAttack runs on every
            // knife during each pass of the search, and the final pass uses the nearest enemy
            // overall.
            var enemyAll = SpawnEnemyManager.ins.GetEnemyAlive();
            if (enemyAll.Count > 0)
            {
                if (!knifeProjectiles[0].isChooseAttack)
                {
                    float nearestDistance = float.MaxValue;
                    int nearestIndex = 0;

                    for (int j = 0; j < enemyAll.Count; j++)
                    {
                        if (Vector2.Distance(knifeProjectiles[0].transform.position, enemyAll[j].transform.position) < nearestDistance)
                        {
                            nearestDistance = Vector2.Distance(knifeProjectiles[0].transform.position, enemyAll[j].transform.position);
                            nearestIndex = j;
                        }
                        for (int i = 0; i < knifeProjectiles.Count; i++)
                        {
                            knifeProjectiles[i].LauchAttack(damageWeapon2, enemyAll[nearestIndex].transform);
                        }
                    }
                }

            }
            else
            {
                // With no enemy alive, aiming is left to Update's follow branch.
                isFollow = true;
            }
        }

        /// <summary>
        /// Toggles facing and flips the sprite, or the skeleton and its light skeleton. Knives
        /// waiting for a target are flipped along with the hero only in the skeleton case.
        /// </summary>
        public override void Flip()
        {
            isFacingRight = !isFacingRight;

            if (spriteRenderer != null)
            {
                spriteRenderer.flipX = !isFacingRight;
            }
            else if (skeletonAnimator != null)
            {
                skeletonAnimator.skeleton.flipX = !isFacingRight;
                animLight.skeleton.flipX = !isFacingRight;

                if (isFollow)
                {
                    for (int i = 0; i < knifeProjectiles.Count; i++)
                    {
                        knifeProjectiles[i].Flip();
                    }
                }
            }
        }
    }

}
