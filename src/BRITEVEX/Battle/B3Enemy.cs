/*
 * Runs a boss that mixes melee with a skill that alternates between casting light waves and
 * summoning minions. MoveAndAttack handles the chase and close attacks, and triggers BossAttack
 * once when the hero comes within AttackRange + 3. A missed swing in OnHitAttack re-arms that
 * trigger and flips isStep3. OnSkill reads isStep3 to choose between OnSpawn and the SpawnChild
 * coroutine. Minions are kept in enemys so OnDeath can kill those still active, and count caps
 * them at countM1 per launch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class B3Enemy : UnitEnemyObject
    {
        [SerializeField]
        DB.B3DB[] dblv;
        float damage2;
        bool isStep2;
        bool isStep3 = false;
        bool isAttackStep = false;
        float timeSpawns;
        int levelM1;
        int countM1 = 0;
        float count;
        float speedLight;
        public delegate void CallBackOnDead();
        List<M1MiniBossEnemy> enemys = new List<M1MiniBossEnemy>();
        /// <summary>
        /// count and enemys are reset here so a pooled boss launched again can summon its full
        /// quota. Minions take the table's level field, not the boss's level.
        /// </summary>
        public override void LauchEnemy(int level, BRITEVEX.Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            count = 0;
            hitPoint = dblv[level - 1].health;
            damage = dblv[level - 1].damage;
            damage2 = dblv[level - 1].damage2;
            walkSpeed = dblv[level - 1].moveSpeed.MoveSpeed() - 0.2f;
            runSpeed = dblv[level - 1].moveSpeed.MoveSpeed() + 0.2f;
            // Stored as 1 / timeperSec, so the cooldown test in MoveAndAttack waits timeperSec.
            attackPersecond = 1 / (dblv[level - 1].timeperSec);
            speedLight = dblv[level - 1].lightSpeed.MoveSpeed();
            timeSpawns = dblv[level - 1].timeSpawns;
            levelM1 = dblv[level - 1].level;
            countM1 = (dblv[level - 1].enemy);
            base.LauchEnemy(level, diff, isSpawnHealth);
            ShowBarHitPoint();
            enemys.Clear();
        }
        void ShowBarHitPoint()
        {
            BattleManager.ins.BarHitPointBossFristTime(hitPoint);
        }
        public override void BossHealthChange()
        {
            BattleManager.ins.BarHitPointBoss(this.currentHitPoint);
        }
        public override void Move()
        {
            float distance = heroPlayer.transform.position.x - transform.position.x;
            Vector2 opositionPosition = new Vector2(heroPlayer.transform.position.x, this.transform.position.y);
            // The boss walks within 5 units on x and runs beyond that.
            var step = (Mathf.Abs(distance) > 5f ? runSpeed : walkSpeed) * Time.deltaTime;
            if (Mathf.Abs(distance) > this.AttackRange)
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
            if (Mathf.Abs(_distance) <= AttackRange)
            {
                var offsetY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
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
            // isStep2 holds BossAttack to one use until OnHitAttack clears it after a miss. For
            // example, with AttackRange 1 it fires once the hero is within 4 units.
            if (!isStep2)
            {
                if (Mathf.Abs(_distance) <= AttackRange + 3f)
                {
                    isStep2 = true;
                    DoAttack2();
                    anim.SetFloat("Move", 0);
                }
                else if (Mathf.Abs(_distance) <= AttackRange)
                {
                    Move();
                }
            }
        }
        void DoAttack2()
        {
            anim.SetTrigger("BossAttack");
        }
        public override void OnHitAttack()
        {
            if (heroPlayer == null)
            {
                return;
            }
            var distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
            var offsetY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (distance <= AttackRange + 0.25f)
            {
                // A landed hit returns early and leaves isStep2 and isStep3 unchanged. Only a miss
                // re-arms BossAttack and switches the next skill between lights and minions.
                if (type == BRITEVEX.Contans.CONSTANTS.EnemyType.Ground ? offsetY <= 0.5f : true)
                {
                    this.heroPlayer.TakeDamage(damage, false);
                    return;
                }
            }
            isStep3 = !isStep3;
            isStep2 = false;
        }
        public override void OnSkill()
        {
            // With isStep3 false the skill casts lights; with it true it summons a minion.
            if (isStep3)
            {
                StartCoroutine(SpawnChild());
            }
            else
            {
                OnSpawn();
            }
        }
        public void OnSpawn()
        {
            // Both lights start at the same point, AttackRange ahead in the facing direction at y
            // -1.13, and differ only in the first Calculator argument. Each carries damage2 and
            // the table's light speed, and is destroyed after 6 seconds.
            VFXObject v = BattleManager.ins.CreateVFX("LightB3").GetComponent<VFXObject>();
            VFXObject v2 = BattleManager.ins.CreateVFX("LightB3").GetComponent<VFXObject>();
            v.transform.position = new Vector2(isFacingRight ? this.transform.position.x + AttackRange : this.transform.position.x - AttackRange, -1.13f);
            v2.transform.position = new Vector2((isFacingRight ? this.transform.position.x + AttackRange : this.transform.position.x - AttackRange), -1.13f);
            LightMove l = v.GetComponent<LightMove>();
            LightMove l2 = v2.GetComponent<LightMove>();
            l.Calculator(true, damage2, speedLight);
            l2.Calculator(false, damage2, speedLight);
            v.AutoDestroyAfter(6f);
            v2.AutoDestroyAfter(6f);
        }
        IEnumerator SpawnChild()
        {
            // Each run spawns at most one minion, so each cast adds one until count reaches
            // countM1. The minion is placed AttackRange ahead at y 0.6 beside a LightB3_2 effect.
            // It goes through SpawnEnemy2, so the spawn manager also tracks it.
            if (count < countM1)
            {
                GameObject obj = BattleManager.ins.CreateVFX("LightB3_2");
                obj.transform.position = new Vector2(isFacingRight ? this.transform.position.x + AttackRange : this.transform.position.x - AttackRange, -1.13f);
                count++;
                M1MiniBossEnemy minion = SpawnEnemyManager.ins.SpawnEnemy2(BRITEVEX.Contans.CONSTANTS.EnemyName.M1MiniBoss, this.levelM1, new Vector2(isFacingRight?this.transform.position.x + AttackRange: this.transform.position.x - AttackRange, 0.6f)).GetComponent<M1MiniBossEnemy>();
                enemys.Add(minion);
                yield return new WaitForSeconds(0.5f);
            }
            yield return null;
        }
        public override void OnDeath()
        {
            BattleManager.ins.BatHitPointBossEnd();
            base.OnDeath();
            // Minions already inactive are skipped; the rest are killed along with the boss.
            for (int i = 0; i < enemys.Count; i++)
            {
                if (enemys[i].gameObject.activeInHierarchy)
                {
                    enemys[i].SetDead();
                }
            }
        }
    }
}
