/*
 * A playable hero that stays on the field for a fixed time and then triggers a hero change. Each
 * frame it reads jump and attack input, sets gravity by ground contact, counts up skill cooldowns
 * and keeps its position inside a box around the camera. Update also runs the Skill2
 * pull-and-damage loop and the timed sweep that follows Skill3. FixedUpdate moves and flips the
 * body only when no skill flag is set and no skill or combo-finisher animation is playing. Skill
 * methods check the cooldowns and the animator state, then set flags that Update reads; Skill2
 * takes a snapshot of the living enemies, and the Skill3 sweep starts only once Skill3Demon is
 * called.
 */
namespace BRITEVEX.Battle {
	using static BRITEVEX.Contans.CONSTANTS;
	using System.Collections.Generic;
	using UnityEngine;

	public class UnitDemon2 : UnitHeroObject {
		public string nameWeaponSkill1;
		private float timeExits;
		/// <summary>
		/// Seconds the hero stays on the field; LauchHero and the hero-change branch in Update
		/// reset timeExits from this value.
		/// </summary>
		private float timeToExits = 60;
		/// <summary>
		/// One accumulator shared by every pulled enemy; it grows by deltaTime once for each enemy
		/// within 1.5 units per frame and resets after any of them takes a hit.
		/// </summary>
		private float timeSkill2Demon = 0.25f;
		private float timeToSkill2Demon = 0.25f;

		/// <summary>
		/// Filled in OnSkill2 and walked by Update while the animator is in the Skill2 state.
		/// </summary>
		private List<UnitEnemyObject> listEnemys;

		[SerializeField] private Transform skill2Right;
		[SerializeField] private Transform skill2Left;
		/// <summary>
		/// Second phase of Skill3: set by Skill3Demon, it sweeps every 0.25 s until 2 s have
		/// passed.
		/// </summary>
		private bool isSkill3_2;
		private float timeEachSkill3_2;
		private float timeSkill3_2;
		private float timeEachtoSkill3_2 = 0.25f;
		private float timetoSkill3_2 = 2;

		/// <summary>
		/// Filling each timer up to its threshold makes all three skills usable at once, because
		/// Update counts the timers up and the skill methods fire when timeSkillN &gt;=
		/// timetoSkillN.
		/// </summary>
		public override void LauchHero() {
			timeSkill1 = timetoSkill1;
			timeSkill2 = timetoSkill2;
			timeSkill3 = timetoSkill3;

			timeExits = timeToExits;
		}

		public override void GetNumberSkillUnclock() {
			numberSkillUnlock = 3;
		}

		private void Update() {
			if(!isAlive) {
				return;
			}

			// Once the time runs out, the change waits while any Skill-tagged state plays;
			// timeExits stays at or below zero, so the check runs again on each later frame.
			timeExits -= Time.deltaTime;
			if(timeExits <= 0) {
				if(!anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill")) {
					anim.SetTrigger("ChangeHero");
					isAlive = false;
					timeExits = timeToExits;

					return;
				}
			}

			groundCollider = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
			if(groundCollider != null) {
				if(isJumpAttack) {
					isJumpAttack = false;
					PlaySoundAttack(endJumpAttackClip);
				}

				isGround = true;
			}
			else {
				isGround = false;
			}

			anim.SetBool("IsGround", isGround);

			// Gravity is 2 while rising and 4 while falling, so the hero comes down faster than it
			// goes up; on the ground it is 1.
			if(!isGround) {
				if(rigid.velocity.y > 0) {
					rigid.gravityScale = 2;
				}
				else {
					rigid.gravityScale = 4;
				}
			}
			else {
				rigid.gravityScale = 1;
			}

			timeToAttack += Time.deltaTime;

			timeSkill1 += Time.deltaTime;
			timeSkill2 += Time.deltaTime;
			timeSkill3 += Time.deltaTime;

			if(Input.GetButtonDown("Jump")) {
				OnJump();
			}

			if(Input.GetKeyDown(KeyCode.L)) {
				OnDownAttack();
			}

			if(Input.GetKeyUp(KeyCode.L)) {
				OnUpAttack();
			}

			if(isDowButton) {
				DownAttack();
			}

			// After release, a pause of more than 0.25 s since timeEachAttack ends the combo and
			// sends the animator back to its first attack.
			if(isUpbutton && (Time.time - timeEachAttack) > 0.25f) {
				isUpbutton = false;
				comboIndex = 0;
				anim.SetInteger("AttackNumber", comboIndex);
				anim.SetTrigger("ResetCombo");
			}

			// When the finisher state is reached mid-combo, the index resets and timeToHoldAttack
			// is set to 0.75.
			if(comboIndex < comboParams && comboIndex > 0) {
				if(anim.GetCurrentAnimatorStateInfo(0).IsName("ComboLast")) {
					comboIndex = 0;
					anim.SetInteger("AttackNumber", comboIndex);
					timeToHoldAttack = 0.75f;
				}
			}

			if(isRage && (Time.timeSinceLevelLoad - timeRage) > timetoRage) {
				isRage = false;
			}

			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Skill2")) {
				for(int i = 0; i < listEnemys.Count; i++) {
					// A tower or a boss-type enemy is passed over; the rest are still pulled.
					if(listEnemys[i].type == EnemyType.Tower || listEnemys[i].typeBeHitDown == TypeBeHitDown.Boss) {
						continue;
					}

					// The pull point depends on facing, so enemies are drawn to whichever anchor
					// is in front of the hero.
					Vector2 position = isFacingRight ? skill2Right.position : skill2Left.position;
					listEnemys[i].BeMagnet(position);

					// An enemy near the anchor takes DamageSkill1 * 2 (20 when DamageSkill1 is 10)
					// each time the shared timer reaches 0.25 s.
					if(Vector2.Distance(listEnemys[i].transform.position, position) < 1.5f) {
						timeSkill2Demon += Time.deltaTime;
						if(timeSkill2Demon >= timeToSkill2Demon) {
							listEnemys[i].TakeDamage(DamageSkill1 * 2, false, false, false);
							timeSkill2Demon = 0;
						}
					}
				}
			}

			if(isSkill3_2) {
				timeEachSkill3_2 += Time.deltaTime;
				timeSkill3_2 += Time.deltaTime;
				// After 2 s of sweeping, both Skill3 flags and the effect are turned off.
				if(timeSkill3_2 >= timetoSkill3_2) {
					isSkill3_2 = false;
					isSkill3 = false;
					OffEffectSkill();
					timeSkill3_2 = 0;
				}

				// Every 0.25 s, enemies within 6 units in front on the x axis take a hit; height
				// is not checked. Facing right at x = 0, an enemy at x = 5 is hit, while enemies
				// at x = -1 or x = 7 are not.
				if(timeEachSkill3_2 >= timeEachtoSkill3_2) {
					List<UnitEnemyObject> listEnemy = SpawnEnemyManager.ins.GetEnemyAlive();

					for(int i = 0; i < listEnemy.Count; i++) {
						if(isFacingRight) {
							if(listEnemy[i].transform.position.x - transform.position.x > 0) {
								if(listEnemy[i].transform.position.x - transform.position.x < 6) {
									// Either side deals DamageSkill2 * 2.
									listEnemy[i].TakeDamage(DamageSkill2 * 2, false, false, false);
								}
							}
						}
						else {
							if((transform.position.x - listEnemy[i].transform.position.x) > 0) {
								if(transform.position.x - listEnemy[i].transform.position.x < 6) {
									listEnemy[i].TakeDamage(DamageSkill2 * 2, false, false, false);
								}
							}
						}
					}

					timeEachSkill3_2 = 0;
				}
			}

			// Keeps x within 5 units of the camera on either side and y between -2 and 3.
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x - 5f, Camera.main.transform.position.x + 5f), Mathf.Clamp(transform.position.y, -2f, 3f), transform.position.z);
		}

		private void FixedUpdate() {
			if(!isAlive) {
				return;
			}

			if(isCan) {
				return;
			}

			if(isSkill1 || isSkill2 || isSkill3 || isSkill4) {
				return;
			}

			if(anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill") || anim.GetCurrentAnimatorStateInfo(0).IsName("ComboLast")) {
				return;
			}

			// Reaching the Jump state clears isJump, so the upward velocity below applies only
			// until the animator enters that state.
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Jump")) {
				isJump = false;
				anim.SetBool("Jump", isJump);
			}

			OnMove(joyStick.InputDirection.x);
			// While landing from a jump attack the hero can turn around but gets no new velocity.
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("End_JumpAttack")) {
				if(hMove < 0f && isFacingRight) {
					Flip();
				}
				else if(hMove > 0f && isFacingRight == false) {
					Flip();
				}

				return;
			}

			if(isJump) {
				rigid.velocity = new Vector2(rigid.velocity.x, jumForce);
				anim.SetBool("Jump", isJump);
				comboIndex = 0;
				Debug.Log("Test Jump");
			}

			if(hMove < 0f && isFacingRight) {
				Flip();
			}
			else if(hMove > 0f && isFacingRight == false) {
				Flip();
			}

			anim.SetFloat("Speed", Mathf.Abs(hMove));

			// During a combo the hero moves at a tenth of runSpeed.
			if(comboIndex <= 0) {
				rigid.velocity = new Vector2(hMove * runSpeed, rigid.velocity.y);
			}
			else {
				rigid.velocity = new Vector2(hMove * (runSpeed * 0.1f), rigid.velocity.y);
			}
		}

		/// <summary>
		/// The three combo hits share damage and box size and differ only in where the box is
		/// placed.
		/// </summary>
		public override void OnHitAttack() {
			PlaySoundAttack(attackClip[Random.Range(0, attackClip.Length)]);
			LauchAttack1(1, DamageWeapon1 * 2f, 3.5f, 3f);
		}

		public override void OnHitAttack2_4() {
			PlaySoundAttack(attackClip[Random.Range(0, attackClip.Length)]);
			LauchAttack1(2, DamageWeapon1 * 2f, 3.5f, 3f);
		}

		public override void OnHitAttack5() {
			PlaySoundAttack(attackClip[Random.Range(0, attackClip.Length)]);
			LauchAttack1(3, DamageWeapon1 * 2f, 3.5f, 3f);
		}

		/// <summary>
		/// Hits enemies in two passes: first those within 0.75 units of the hero, then those whose
		/// colliders overlap an x-by-y box on the Enemy layer at the preset position for this
		/// attack.
		/// </summary>
		private void LauchAttack1(int attackNumber, float damage, float x, float y) {
			List<UnitEnemyObject> listEnemyEachAttack = new List<UnitEnemyObject>();
			List<UnitEnemyObject> listEnemy = SpawnEnemyManager.ins.GetEnemyAlive();

			for(int i = 0; i < listEnemy.Count; i++) {
				if(Vector3.Distance(this.transform.position, listEnemy[i].transform.position) < 0.75f) {
					bool isCrit = IsCrit();
					float hitDamage = damage;
					// Each target rolls its own crit.
					if(isCrit) {
						// A crit raises this target's blow by 40%, so 10 becomes 14; the other
						// targets of the swing take their own blow.
						hitDamage += damage * 0.4f;
					}

					// enemyTakeDown is cleared before each Add, so it holds only the last enemy
					// hit; the flag is true when the same enemy takes two hits in a row.
					listEnemy[i].TakeDamage(hitDamage, isCrit, enemyTakeDown.Contains(listEnemy[i]), false);
					enemyTakeDown.Clear();
					enemyTakeDown.Add(listEnemy[i]);
					listEnemyEachAttack.Add(listEnemy[i]);
				}
			}

			Vector3 positionAttack = Vector3.zero;

			if(attackNumber == 1) {
				positionAttack = Attack1PostionDemon2;
			}
			else if(attackNumber == 2) {
				positionAttack = Attack2PostionDemon2;
			}
			else if(attackNumber == 3) {
				positionAttack = Attack3PostionDemon2;
			}

			Collider2D[] colliders = Physics2D.OverlapBoxAll(positionAttack, new Vector2(x, y), 0f, LayerMask.GetMask("Enemy"));

			if(colliders.Length > 0) {
				foreach(Collider2D collider in colliders) {
					bool isHit = false;
					// Enemies already struck in the proximity pass are skipped here.
					for(int i = 0; i < listEnemyEachAttack.Count; i++) {
						if(listEnemyEachAttack[i] == collider.GetComponent<UnitEnemyObject>()) {
							isHit = true;
							break;
						}
					}

					if(isHit) {
						continue;
					}

					UnitEnemyObject enemy = collider.GetComponent<UnitEnemyObject>();
					bool isCrit = IsCrit();
					float hitDamage = damage;
					if(isCrit) {
						hitDamage += damage * 0.4f;
					}

					enemy.TakeDamage(hitDamage, isCrit, enemyTakeDown.Contains(enemy), false);
					enemyTakeDown.Clear();
					enemyTakeDown.Add(enemy);
				}
			}
		}

		/// <summary>
		/// Launches three projectiles from the same point with scales 0.4, 0.3 and 0.2, each
		/// through its own launch method and each dealing DamageSkill1 * 2; Skill1 then ends at
		/// once.
		/// </summary>
		public override void OnMakeDamageSkill1() {
			GameObject ballObject = BattleManager.ins.CreateProjectile(nameWeaponSkill1);
			ballObject.transform.position = Skill1Ball;
			ballObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
			ballObject.transform.SetParent(BattleManager.ins.transform);
			ballObject.GetComponent<BallSkill1Demon2>().LauchProjectile1(DamageSkill1 * 2f, isFacingRight);

			GameObject ballObject2 = BattleManager.ins.CreateProjectile(nameWeaponSkill1);
			ballObject2.transform.position = Skill1Ball;
			ballObject2.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
			ballObject2.transform.SetParent(BattleManager.ins.transform);
			ballObject2.GetComponent<BallSkill1Demon2>().LauchProjectile2(DamageSkill1 * 2f, isFacingRight);

			GameObject ballObject3 = BattleManager.ins.CreateProjectile(nameWeaponSkill1);
			ballObject3.transform.position = Skill1Ball;
			ballObject3.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
			ballObject3.transform.SetParent(BattleManager.ins.transform);
			ballObject3.GetComponent<BallSkill1Demon2>().LauchProjectile3(DamageSkill1 * 2f, isFacingRight);

			OffEffectSkill();
			isSkill1 = false;
		}

		/// <summary>
		/// Runs only when the hero is alive, is not in the Jump or Flash state, has its cooldown
		/// ready and is not already in a Skill state.
		/// </summary>
		public override void OnSkill2() {
			if(!isAlive) {
				return;
			}

			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(0).IsName("Flash")) {
				return;
			}

			if(timeSkill2 >= timetoSkill2) {
				if(!anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill")) {
					if(!isWeapon1) {
						isWeapon1 = true;
					}

					isSkill2 = true;
					timeSkill2 = 0;

					BattleManager.ins.OnSkill2();
					FixMoveWhenUseSkill();

					anim.SetTrigger("Skill2");
					PlaySoundAttack(skillClips[1]);
					OnEffectSkill();
					// The enemy list is fixed here; enemies that spawn later are not pulled during
					// this cast.
					listEnemys = SpawnEnemyManager.ins.GetEnemyAlive();
				}
			}
		}

		public override void TurnOffSkill2() {
			isSkill2 = false;
			OffEffectSkill();
		}

		/// <summary>
		/// This only starts the animation; the damaging sweep waits until Skill3Demon sets
		/// isSkill3_2.
		/// </summary>
		public override void OnSkill3() {
			if(!isAlive) {
				return;
			}

			if(anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(0).IsName("Flash")) {
				return;
			}

			if(timeSkill3 >= timetoSkill3) {
				if(!anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill")) {
					timeSkill3 = 0;
					isSkill3 = true;

					BattleManager.ins.OnSkill3();
					FixMoveWhenUseSkill();
					OnEffectSkill();

					anim.SetTrigger("Skill3");
					Debug.Log("Test Skill 3 Demon");
				}
			}
		}

		public override void Skill3Demon() {
			isSkill3_2 = true;
		}

		/// <summary>
		/// Marks the hero as gone so Update and FixedUpdate return early.
		/// </summary>
		public override void WhenChangeHero() {
			BattleManager.ins.WhenChangeHero();
			isAlive = false;
		}

		public override void Die() {
			FixMoveWhenUseSkill();

			audioSourceAttack.clip = dieClip;
			audioSourceAttack.Play();
			BattleManager.ins.WhenChangeHeroDie();
		}

		/// <summary>
		/// Mirrors whichever renderer is present; with a skeleton, the light skeleton is flipped as
		/// well so the two stay aligned.
		/// </summary>
		public override void Flip() {
			isFacingRight = !isFacingRight;

			if(spriteRenderer != null) {
				spriteRenderer.flipX = !isFacingRight;
			}
			else if(skeletonAnimator != null) {
				skeletonAnimator.skeleton.flipX = !isFacingRight;
				animLight.skeleton.flipX = !isFacingRight;
			}
		}
	}
}
