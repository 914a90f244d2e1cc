/*
 * A playable hero that stays on the field for a limited time. Update handles keyboard input,
 * ground and gravity, combo and rage timers and the lingering damage of the second skill.
 * FixedUpdate moves the hero from the joystick, but skips this while a skill or special animation
 * is playing. Each On... skill method starts its skill only when its cooldown has filled and the
 * animator is not in a "Skill"-tagged state. The matching ...Demon method, called from outside
 * this class, then deals the damage and clears that skill's flag. When the countdown set by
 * LauchHero reaches zero, the hero triggers "ChangeHero" and stops acting.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class UnitDemon : UnitHeroObject
    {
        /// <summary>
        /// Counts down from timeToExits, in seconds, once LauchHero has run; at zero the hero hands
        /// over.
        /// </summary>
        private float timeExits;
        private float timeToExits = 60;
        /// <summary>
        /// Radius in world units for Skill1Demon, measured as full 3D distance from
        /// transform.position.
        /// </summary>
        private float radiusSkill1Demon = 3;
        /// <summary>
        /// Holds the Time.time at which combo 3 began; isCombo3 stays true for timeToCombo3
        /// seconds, and Combo3Hit runs every frame during that window.
        /// </summary>
        private float timeCombo3;
        private float timeToCombo3 = 0.4f;
        private bool isCombo3 = false;
        /// <summary>
        /// Falls back to the hero's own position when the animation component has no Combo3Demon
        /// point.
        /// </summary>
        private Vector3 Combo3 => this.unitAnim.Combo3Demon != null ? this.unitAnim.Combo3Demon.GetWorldPosition(this.unitAnim.transform) : transform.position;

        /// <summary>
        /// The Skill2 aftermath lasts timetoSkill2_2 seconds and hits every timeEachtoSkill2_2
        /// seconds; with 2 and 0.25 that gives about eight hits.
        /// </summary>
        private bool isSkill2_2 = false;
        private float timeEachSkill2_2;
        private float timeEachtoSkill2_2 = 0.25f;
        float timeSkill2_2;
        float timetoSkill2_2 = 2f;

        /// <summary>
        /// Filling every skill timer to its full cooldown makes all three skills usable at once,
        /// and the stay countdown restarts.
        /// </summary>
        public override void LauchHero()
        {
            this.timeSkill1 = this.timetoSkill1;
            this.timeSkill2 = this.timetoSkill2;
            this.timeSkill3 = this.timetoSkill3;
            this.timeExits = this.timeToExits;
        }

        /// <summary>
        /// Reports three unlocked skills by writing numberSkillUnlock rather than by returning a
        /// value.
        /// </summary>
        public override void GetNumberSkillUnclock()
        {
            this.numberSkillUnlock = 3;
        }

        private void Update()
        {
            if (!this.isAlive)
            {
                return;
            }

            this.timeExits -= Time.deltaTime;

            // The hand-over waits while a Skill-tagged state plays, so a skill is never cut off;
            // timeExits keeps falling below zero and the check repeats each frame until the skill
            // ends.
            if (this.timeExits <= 0)
            {
                if(!this.anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    this.anim.SetTrigger("ChangeHero");
                    // Clearing isAlive makes Update and FixedUpdate return at their first check;
                    // resetting the timer gives a later return a fresh countdown.
                    this.isAlive = false;
                    this.timeExits = this.timeToExits;
                    return;
                }    
            }


            groundCollider = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
            if (this.groundCollider != null)
            {
                // Landing with isJumpAttack set plays the end sound once and clears the flag, so
                // it does not repeat while the hero stays grounded.
                if (this.isJumpAttack)
                {
                    this.isJumpAttack = false;
                    PlaySoundAttack(endJumpAttackClip);
                    Debug.Log("Test Jump Attack");
                }

                this.isGround = true;
            }
            else
            {
                this.isGround = false;
            }

            this.anim.SetBool("IsGround", this.isGround);
            // Gravity is 2 while rising, 4 while falling and 1 on the ground, so the hero falls
            // faster than it rises.
            if (!this.isGround)
            {
                if (this.rigid.velocity.y > 0)
                {
                    this.rigid.gravityScale = 2;

                }
                else
                {
                    this.rigid.gravityScale = 4;

                }
            }
            else
            {
                this.rigid.gravityScale = 1;
            }

            // These timers count up without limit; each On... skill method compares its timer with
            // its timeto... value and resets it to zero on use.
            this.timeToAttack += Time.deltaTime;
            this.timeSkill1 += Time.deltaTime;
            this.timeSkill2 += Time.deltaTime;
            this.timeSkill3 += Time.deltaTime;
           
            if (Input.GetButtonDown("Jump"))
            {
                this.OnJump();
            }


            if (Input.GetKeyDown(KeyCode.L))
            {
                this.OnDownAttack();

            }

            if (Input.GetKeyUp(KeyCode.L))
            {
                this.OnUpAttack();
            }

            // While isDowButton is true, DownAttack is called every frame.
            if (this.isDowButton)
            {
                this.DownAttack();
            }

            if (this.isCombo3)
            {
                this.Combo3Hit();
            }

            // After the button is released, if more than 0.25 seconds have passed since
            // timeEachAttack, the combo returns to zero and ResetCombo fires; pressing again
            // within that time keeps the chain going.
            if (this.isUpbutton && (Time.time - this.timeEachAttack > 0.25f))
            {
                this.isUpbutton = false;
                this.comboIndex = 0;
                anim.SetInteger("AttackNumber", comboIndex);
                this.anim.SetTrigger("ResetCombo");
            }

            // Reaching the ComboLast state with a partly built combo sets the index back to 0 and
            // sets timeToHoldAttack to 0.75.
            if (this.comboIndex < this.comboParams && this.comboIndex > 0)
            {
                if (this.anim.GetCurrentAnimatorStateInfo(0).IsName("ComboLast"))
                {
                    this.comboIndex = 0;
                    anim.SetInteger("AttackNumber", comboIndex);
                    this.timeToHoldAttack = 0.75f;
                }
            }

            if (this.isRage)
            {
                // Rage ends timetoRage seconds after timeRage, measured on the
                // time-since-level-load clock.
                if ((Time.timeSinceLevelLoad - this.timeRage) > this.timetoRage)
                {
                    this.isRage = false;
                }
            }

            if (this.isSkill2_2)
            {
                this.timeEachSkill2_2 += Time.deltaTime;
                this.timeSkill2_2 += Time.deltaTime;
                // Ending the aftermath also clears isSkill2, which is what lets FixedUpdate move
                // the hero again.
                if(this.timeSkill2_2 >= this.timetoSkill2_2)
                {
                    this.isSkill2_2 = false;
                    this.isSkill2 = false;
                    this.OffEffectSkill();
                    this.timeSkill2_2 = 0;
                }
                if (this.timeEachSkill2_2 >= this.timeEachtoSkill2_2)
                {
                    List<UnitEnemyObject> listEnemy = SpawnEnemyManager.ins.GetEnemyAlive();
                    for (int i = 0; i < listEnemy.Count; i++)
                    {
                        // Hits enemies strictly ahead and less than 4 units away on x. Y is
                        // ignored, so height makes no difference. Either way it deals
                        // DamageSkill2 * 2.
                        if (this.isFacingRight)
                        {
                            if (listEnemy[i].transform.position.x - this.transform.position.x > 0)
                            {
                                if (listEnemy[i].transform.position.x - this.transform.position.x < 4)
                                {
                                    listEnemy[i].TakeDamage(this.DamageSkill2 * 2, false, false, false);
                                }
                            }
                        }
                        else
                        {
                            if (this.transform.position.x - listEnemy[i].transform.position.x > 0)
                            {
                                if (this.transform.position.x - listEnemy[i].transform.position.x < 4)
                                {
                                    listEnemy[i].TakeDamage(this.DamageSkill2 * 2, false, false, false);
                                }
                            }
                        }
                    }
                    // Setting the timer to zero, rather than subtracting the interval, drops
                    // leftover frame time, so hits can drift slightly later than every 0.25
                    // seconds.
                    this.timeEachSkill2_2 = 0;
                }
            }

            // Keeps x within 5 units of the main camera and y between -2 and 3; with the camera at
            // x = 10, a hero at x = 16 is moved back to 15.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x - 5, Camera.main.transform.position.x + 5),
                                                   Mathf.Clamp(transform.position.y, -2, 3), transform.position.z);
        }

        private void FixedUpdate()
        {
            if (!this.isAlive)
            {
                return;
            }

            // When any of these early returns applies, no velocity is set here, so the body keeps
            // whatever velocity physics gives it.
            if (this.isCan)
            {
                return;
            }

            if (this.isSkill1 || this.isSkill2 || this.isSkill3)
            {
                return;
            }
            if (this.anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill") || this.anim.GetCurrentAnimatorStateInfo(0).IsName("ComboLast"))
            {
                return;
            }

            // Once the animator has entered Jump, isJump is cleared, so the jump velocity below is
            // applied only until that state begins.
            if (this.anim.GetCurrentAnimatorStateInfo(0).IsName("Jump"))
            {
                this.isJump = false;
                this.anim.SetBool("Jump", this.isJump);
            }

            // The turning and velocity below use hMove after OnMove has been given the joystick's
            // horizontal input.
            this.OnMove(this.joyStick.InputDirection.x);

            // During End_JumpAttack the hero can turn to face the input but is given no new
            // velocity.
            if (this.anim.GetCurrentAnimatorStateInfo(0).IsName("End_JumpAttack"))
            {
                if (hMove < 0f && isFacingRight)
                {
                    Flip();
                }
                else if (hMove > 0f && !isFacingRight)
                {
                    Flip();
                }

                return;
            }

            if (this.isJump)
            {
                // A jump keeps a quarter of the current horizontal speed, sets vertical speed to
                // jumForce and drops the combo.
                this.rigid.velocity = new Vector2(this.rigid.velocity.x/4 , this.jumForce);
                this.anim.SetBool("Jump", this.isJump);
                this.comboIndex = 0;
                Debug.Log("Test Jump");
            }

            if (hMove < 0f && isFacingRight)
            {
                Flip();
            }
            else if (hMove > 0f && !isFacingRight)
            {
                Flip();
            }

            this.anim.SetFloat("Speed", Mathf.Abs(hMove));

            // In the middle of a combo the hero moves at a tenth of runSpeed: with runSpeed 5 and
            // hMove 1, x velocity is 0.5.
            if (this.comboIndex <= 0)
            {
                this.rigid.velocity = new Vector2(hMove * runSpeed, this.rigid.velocity.y);
            }
            else
            {
                this.rigid.velocity = new Vector2(hMove * (runSpeed * 0.1f), this.rigid.velocity.y);
            }
        }

        public override void OnHitAttack()
        {
            // Passes double weapon damage to LauchAttack; because the upper bound of Random.Range
            // is exclusive for ints, any attack clip can be picked.
            this.LauchAttack(this.DamageWeapon1 * 2, 3, 2.5f);
            this.PlaySoundAttack(this.attackClip[Random.Range(0, this.attackClip.Length)]);
        }

        public override void AttackCombo3Demon()
        {
            // Lands one immediate LauchAttack hit, then opens the Combo3Hit window that Update
            // drives.
            this.isCombo3 = true;
            LauchAttack(this.DamageWeapon1*2, 1.5f, 2f);
            this.timeCombo3 = Time.time;
        }

        private void Combo3Hit()
        {
            float distance = Vector2.Angle((Vector2)this.transform.position,this.SwordPostion);
            // Checks a 0.5 by 1 box at Combo3 on the Enemy layer every frame of the window, so an
            // enemy that stays inside is hit once per frame, about 24 times at 60 fps over 0.4
            // seconds.
            Collider2D[] enemies = Physics2D.OverlapBoxAll(Combo3, new Vector2(0.5f, 1), 0, LayerMask.GetMask("Enemy"));
            if (enemies.Length > 0)
            {
                foreach (Collider2D c in enemies)
                {
                    c.GetComponent<UnitEnemyObject>().TakeDamage(DamageWeapon1 * 2, false, false,false);
                }
            }
            // The flag is cleared after the damage check, so the frame that ends the window still
            // deals damage.
            if(Time.time - this.timeCombo3 >= this.timeToCombo3)
            {
                this.isCombo3 = false;
            }

        }

        /// <summary>
        /// Unlike skills 2 and 3, this one is not blocked by the Flash state; it is blocked during
        /// Jump, before the cooldown is full, or while a Skill-tagged state plays.
        /// </summary>
        public override void OnSkill1()
        {
            if (!this.isAlive)
            {
                return;
            }
            if (this.anim.GetCurrentAnimatorStateInfo(0).IsName("Jump"))
            {
                return;
            }
            if (this.timeSkill1 >= this.timetoSkill1)
            {
                if (!this.anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    this.isSkill1 = true;
                    this.timeSkill1 = 0;
                    this.anim.SetTrigger("Skill1");
                    BattleManager.ins.OnSkill1();
                    OnEffectSkill();
                    this.FixMoveWhenUseSkill(); 
                }
            }
        }

        /// <summary>
        /// Shakes the camera, then damages each living enemy within radiusSkill1Demon, whatever its
        /// direction.
        /// </summary>
        public override void Skill1Demon()
        {
            CameraExtension.Shake(Camera.main, CameraShake.Types.LOW, CameraShake.TypesAxis.All);
            List<UnitEnemyObject> listEnemy = SpawnEnemyManager.ins.GetEnemyAlive();
            for (int i = 0; i < listEnemy.Count; i++)
            {
                if (Vector3.Distance(transform.position, listEnemy[i].transform.position) < radiusSkill1Demon)
                {
                    listEnemy[i].TakeDamage(DamageSkill1 * 2, false, false,false);
                }
            }
            this.isSkill1 = false;
            OffEffectSkill();
        }

        public override void OnSkill2()
        {
            if (!this.isAlive)
            {
                return;
            }
            if (this.anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || this.anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }
            if (this.timeSkill2 >= this.timetoSkill2)
            {
                if (!this.anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    this.timeSkill2 = 0;
                    this.isSkill2 = true;
                    BattleManager.ins.OnSkill2();
                    this.FixMoveWhenUseSkill(); 
                    OnEffectSkill();
                    this.anim.SetTrigger("Skill2");
                }
            }
        }

        /// <summary>
        /// Only starts the timed aftermath; isSkill2 stays true until Update ends it, so movement
        /// stays frozen for those 2 seconds.
        /// </summary>
        public override void Skill2Demon()
        {
            this.isSkill2_2 = true;
        }

        /// <summary>
        /// Uses the same guards as OnSkill2: no Jump or Flash state, a full cooldown, and no
        /// Skill-tagged state.
        /// </summary>
        public override void OnSkill3()
        {
            if (!this.isAlive)
            {
                return;
            }
            if (this.anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || this.anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }
            if (this.timeSkill3 >= this.timetoSkill3)
            {
                if (!this.anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    this.timeSkill3 = 0;
                    this.isSkill3 = true;
                    BattleManager.ins.OnSkill3();
                    this.FixMoveWhenUseSkill(); 
                    OnEffectSkill();
                    this.anim.SetTrigger("Skill3");
                    Debug.Log("Test Skill 3 Demon");
                }
            }
        }

        /// <summary>
        /// Hits every living enemy on the facing side, at any range. Like Skill2, it deals double
        /// DamageSkill2.
        /// </summary>
        public override void Skill3Demon()
        {
            List<UnitEnemyObject> listEnemy = SpawnEnemyManager.ins.GetEnemyAlive();
            for (int i = 0; i < listEnemy.Count; i++)
            {
                if (this.isFacingRight)
                {
                    if (listEnemy[i].transform.position.x > this.transform.position.x)
                    {
                        listEnemy[i].TakeDamage(DamageSkill2 * 2, false, false, false);
                    }
                }
                else
                {
                    if (listEnemy[i].transform.position.x < this.transform.position.x)
                    {
                        listEnemy[i].TakeDamage(DamageSkill2 * 2, false, false, false);
                    }
                }
            }
            this.isSkill3 = false;
            OffEffectSkill();
        }

        /// <summary>
        /// Notifies BattleManager and clears isAlive, so this hero stops processing input.
        /// </summary>
        public override void WhenChangeHero()
        {
            BattleManager.ins.WhenChangeHero();
            this.isAlive = false;
        }

        /// <summary>
        /// Stops movement, plays the death clip on the attack audio source, and hands over through
        /// BattleManager's death path.
        /// </summary>
        public override void Die()
        {
            this.FixMoveWhenUseSkill();
            this.audioSourceAttack.clip = this.dieClip;
            this.audioSourceAttack.Play();

            BattleManager.ins.WhenChangeHeroDie();
        }
    }
}
