using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using UnityEngine;
using Xunit;
using static BRITEVEX.Contans.CONSTANTS.EnemyName;
using Object = UnityEngine.Object;

namespace Tests
{
    public class EnemyTests
    {
        /// <summary>A new player's battle on a level of the data (Normal), the in-game tutorial
        /// done; the hero takes every blow whole (no dodge, no armour). With enemies named, the
        /// first checkpoint brings only those, at level 1, half a second in.</summary>
        static Play Battle(int world, int map, params CONSTANTS.EnemyName[] only)
        {
            var p = new Play(seed: 1);
            p.Register();
            Perloader.ins.Tutorials[2] = 1;
            LevelManager.ins.indexWorld = world;
            LevelManager.ins.indexMap = map;
            LevelManager.ins.boosterCanUse = new bool[6];
            LoadingPanel.ins.LoadLevel("Battle");
            p.Do("wait 0.1");
            GameHost.Build.Set(Hero, "defMissNumber", 0f);
            GameHost.Build.Set(Hero, "defNumber", 0f);
            if (only.Length > 0)
            {
                var spawns = (List<SpawnInfomation>)GameHost.Build.Get(BattleManager.ins, "spawns");
                spawns.Clear();
                foreach (var e in only) spawns.Add(new SpawnInfomation { type = e, level = 1, time = 0.5f });
            }
            return p;
        }

        static UnitHeroObject Hero => BattleManager.ins.heroPlayer;

        static T Alive<T>() where T : UnitEnemyObject => Object.FindObjectsOfType<T>().FirstOrDefault(e => e.isAlive);

        /// <summary>Whether the pool has handed out an object of that name (it stays under
        /// BattleManager, shown or put back).</summary>
        static bool Pooled(string name) => BattleManager.ins.GetComponentsInChildren<Transform>(true).Any(t => t.name == name);

        static bool In(UnitEnemyObject e, string state) => e.anim.GetCurrentAnimatorStateInfo(0).IsName(state);

        static void WaitUntil(Play p, Func<bool> done, float limit = 30, float step = 0.1f)
        {
            for (float t = 0; t < limit && !done(); t += step) p.Do("wait " + step);
            Assert.True(done(), "still waiting after " + limit + " s");
        }

        [Fact]
        public void ChasersComeFromTheGatesStrikeAndFallToTheSword()
        {
            // World 1, level 9 opens with two E1 (levels 5 to 6).
            using var p = Battle(1, 9);
            WaitUntil(p, () => Object.FindObjectsOfType<E1Enemy>().Length == 2);
            var e1 = Object.FindObjectsOfType<E1Enemy>();
            Assert.Equal(new[] { -9f, 9f }, e1.Select(e => Mathf.Round(e.transform.position.x)).OrderBy(x => x));
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => Hero.currenthitPoint < hp);
            Assert.Contains(hp - Hero.currenthitPoint, e1.Select(e => e.damage));

            p.Do("key L down");
            WaitUntil(p, () => e1.All(e => !e.isAlive));
            var bm = BattleManager.ins;
            Assert.Equal(new[] { 2, 2, 0 }, new[] { bm.allEnemy, bm.killEnemyWeapon1, bm.enemyM1 });
            Assert.Equal(2, Perloader.ins.allEnemyKill);
            Assert.True(bm.countKnockback > 0);
        }

        [Fact]
        public void E5OpensWithItsLongStrikeThenFollowsWithTheShortOne()
        {
            using var p = Battle(1, 1, E5);
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => Hero.currenthitPoint < hp);
            var e5 = Alive<E5Enemy>();
            // Level 1: every blow deals damage1 9, then the opening one (at 2.5) damage2 14 more
            // and the next ones damage1 9 more.
            Assert.Equal(9 + 14, hp - Hero.currenthitPoint);
            Assert.True(Hero.transform.position.x - e5.transform.position.x > 2);
            // Its clip then pushes it on (impulse 4 to the side it faces); the ground's friction
            // stops it in the short reach, where it strikes again.
            Assert.True(e5.GetComponent<Rigidbody2D>().velocity.x > 3);
            hp = Hero.currenthitPoint;
            WaitUntil(p, () => Hero.currenthitPoint < hp);
            Assert.Equal(9 + 9, hp - Hero.currenthitPoint);
            Assert.Equal(0, e5.GetComponent<Rigidbody2D>().velocity.x);
            Assert.InRange(Hero.transform.position.x - e5.transform.position.x, 0, 1);

            // Once the hero is out of the long reach again, it opens anew.
            p.Do("stick 1", "wait 1", "stick 0");
            hp = Hero.currenthitPoint;
            WaitUntil(p, () => Hero.currenthitPoint < hp);
            Assert.Equal(9 + 14, hp - Hero.currenthitPoint);
        }

        [Fact]
        public void E7HooksTheHeroInWithItsOpeningStrikeAndLetsGoWhenItEnds()
        {
            using var p = Battle(1, 1, E7);
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => Hero.currenthitPoint < hp);
            var e7 = Alive<E7Enemy>();
            // Level 1: the opening strike (damage1 14) lands from its long reach (3); its hook
            // then drags the hero onto it, and lets go when the clip ends.
            Assert.Equal(14, hp - Hero.currenthitPoint);
            Assert.True(Mathf.Abs(Hero.transform.position.x - e7.transform.position.x) > 2.5f);
            WaitUntil(p, () => In(e7, "Idle"));
            Assert.Equal(e7.transform.position.x, Hero.transform.position.x);
            p.Do("stick 1", "wait 0.3", "stick 0");
            Assert.True(Hero.transform.position.x - e7.transform.position.x > 1);
        }

        [Fact]
        public void MinibossBarFollowsM7WhichLeapsAfterAMissedHeavyBlow()
        {
            using var p = Battle(1, 1, M7);
            WaitUntil(p, () => Alive<M7Enemy>() != null);
            var m7 = Alive<M7Enemy>();
            Assert.Contains("healthTxt \"100%\"", p.Do("wait 0.1", "show barBoss"));
            // Three swings, then the heavy fourth: the hero jumps over it.
            WaitUntil(p, () => In(m7, "Attack2"));
            p.Do("key Jump down", "wait 0.3", "key Jump up");
            WaitUntil(p, () => m7.transform.position.y > 0.5f);
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => In(m7, "EndJump"), 3, 1 / 60f);
            // Level 1: the leap lands with damage3 20 and shakes the camera.
            Assert.Equal(20, hp - Hero.currenthitPoint);
            Assert.True((float)GameHost.Build.Get(Camera.main.GetComponent<CameraShake>(), "timeShake") > 0);

            // It came from the left: the hero turns to it and fights.
            Assert.True(m7.transform.position.x < Hero.transform.position.x);
            p.Do("stick -1", "wait 0.05", "stick 0", "key L down");
            WaitUntil(p, () => p.Do("show barBoss").Contains("healthTxt \"9"));
            WaitUntil(p, () => !Play.Shown("barBoss"));
            Assert.False(m7.gameObject.activeSelf);
            Assert.Equal(1, BattleManager.ins.enemyBoss);
        }

        [Fact]
        public void ShootersHoldTheirRangeFireAndFallToTheGun()
        {
            using var p = Battle(1, 1, M2, M3, E2, E3);
            var hp = Hero.currenthitPoint;
            string[] shots = { "WeaponM2", "WeaponM3", "WeaponE2", "WeaponE3", "VFXBombM3", "VFXBombE3" };
            WaitUntil(p, () => shots.All(Pooled));
            var shooters = Object.FindObjectsOfType<UnitEnemyObject>();
            Assert.Equal(4, shooters.Length);
            // Each stands its range (M2 4, M3 5, E2 4.5, E3 5) to the right of the hero, as
            // the left spot is past the section's edge.
            Assert.All(shooters, e => Assert.Equal(Hero.transform.position.x + e.AttackRange, e.transform.position.x));
            Assert.True(Hero.currenthitPoint < hp);

            p.Do("press btnAttack2");
            WaitUntil(p, () => shooters.All(e => !e.isAlive));
            var bm = BattleManager.ins;
            Assert.Equal(new[] { 1, 1, 4 }, new[] { bm.enemyM2, bm.enemyM3, bm.killEnemyWeapon2 });

            // The next section brings them again. The hero meets them near its left end, so they
            // stand to its right, and then steps on: their spots pass x 16, where the hero's x
            // plus a range rounds, and each still fires from there.
            WaitUntil(p, () => (int)GameHost.Build.Get(bm, "checkPoint") == 1);
            var next = (List<SpawnInfomation>)GameHost.Build.Get(bm, "spawns");
            next.Clear();
            next.AddRange(shooters.Select(e => new SpawnInfomation { type = e.nameEnemy, level = 1, time = 3 }));
            p.Do("release btnAttack2", "stick 1");
            WaitUntil(p, () => Hero.transform.position.x > 9, 10, 1 / 60f);
            foreach (var walk in new[] { 0, 1 })
            {
                p.Do("stick 1", "wait " + walk, "stick 0");
                var fired = new HashSet<UnitEnemyObject>();
                WaitUntil(p, () =>
                {
                    fired.UnionWith(shooters.Where(e => e.isAlive && e.anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack")));
                    return fired.Count == 4;
                }, 15, 1 / 60f);
            }
        }

        [Fact]
        public void RollerRollsToTheEdgesAndShootsThornsOnceJumpedOver()
        {
            using var p = Battle(1, 1, M6);
            WaitUntil(p, () => Alive<M6Enemy>() != null);
            var m6 = Alive<M6Enemy>();
            // It rolls through the hero (roll 10, its spikes 10) to the section's far edge and back.
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => m6.transform.position.x > Hero.transform.position.x + 1);
            Assert.Equal(20, hp - Hero.currenthitPoint);
            WaitUntil(p, () => !m6.isFacingRight, 10, 1 / 60f);
            Assert.Equal(BattleManager.ins.GetPosGate().y, m6.transform.position.x, 1);
            Assert.True(In(m6, "Roll"));

            // The hero jumps over it: the roll misses, so at the next edge its thorns come out and
            // it shoots them (damage 6) at the hero within 4.
            WaitUntil(p, () => m6.transform.position.x - Hero.transform.position.x < 1.1f, 10, 1 / 60f);
            p.Do("key Jump down", "wait 0.3", "key Jump up");
            WaitUntil(p, () => In(m6, "Thorn"), 10);
            Assert.False(Pooled("WeaponM6"));
            hp = Hero.currenthitPoint;
            WaitUntil(p, () => In(m6, "Attack2"), 1, 1 / 60f);
            var shot = Time.time;
            WaitUntil(p, () => Hero.currenthitPoint < hp, 3, 1 / 60f);
            Assert.Equal(6, hp - Hero.currenthitPoint);
            Assert.True(Pooled("WeaponM6"));
            // The next shot follows a second (timeperSec 1) after this one began.
            WaitUntil(p, () => In(m6, "Thorn"), 1, 1 / 60f);
            WaitUntil(p, () => In(m6, "Attack2"), 2, 1 / 60f);
            Assert.InRange(Time.time - shot, 1, 1.1f);
        }

        [Fact]
        public void TurretRisesInTheMiddleAndSendsItsShots()
        {
            using var p = Battle(1, 1, T1);
            WaitUntil(p, () => Alive<T1Enemy>() != null);
            var t1 = Alive<T1Enemy>();
            // A tower stands in the middle of the section, and does nothing while it rises.
            Assert.Equal(0, t1.transform.position.x);
            Assert.True(In(t1, "Appear"));
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => Hero.currenthitPoint < hp, 60);
            Assert.Equal(8, hp - Hero.currenthitPoint);
            Assert.True(Pooled("VFXT1"));
        }

        /// <summary>Strikes every enemy after each frame's Update, as a sword's clip event can
        /// the frame an enemy comes.</summary>
        class StrikeAfterUpdate : MonoBehaviour
        {
            void LateUpdate()
            {
                foreach (var e in SpawnEnemyManager.ins.GetEnemyAlive()) e.TakeDamage(1000, false, false);
            }
        }

        [Fact]
        public void EnemyStruckTheFrameItComesDiesAndTheLevelEnds()
        {
            using var p = Battle(1, 1, E3);
            new GameObject("sword").AddComponent<StrikeAfterUpdate>();
            WaitUntil(p, () => Play.Shown("panelWin"), 120, 1);
        }

        [Fact]
        public void E3FallsWhenItDiesAndM5BlastsTheHeroNearIt()
        {
            using var p = Battle(1, 1, E3);
            // The next E3 and an M5 come later in the same checkpoint.
            var spawns = (List<SpawnInfomation>)GameHost.Build.Get(BattleManager.ins, "spawns");
            spawns.Add(new SpawnInfomation { type = E3, level = 1, time = 12 });
            spawns.Add(new SpawnInfomation { type = M5, level = 1, time = 12 });
            WaitUntil(p, () => Alive<E3Enemy>() is E3Enemy e && In(e, "Idle"));
            var e3 = Alive<E3Enemy>();
            p.Do("press btnAttack2");
            WaitUntil(p, () => !e3.isAlive);
            p.Do("release btnAttack2");
            WaitUntil(p, () => In(e3, "Dead2"));
            Assert.True(e3.transform.position.y <= -1.75f);
            WaitUntil(p, () => !e3.gameObject.activeSelf);

            // The next E3 (the same one, from the pool) flies again.
            WaitUntil(p, () => Alive<E3Enemy>() != null);
            p.Do("wait 1");
            Assert.Equal(0, Alive<E3Enemy>().transform.position.y);
            Assert.Same(e3, Alive<E3Enemy>());

            // M5 throws its bomb, then its death blast (damage 12) hurts the hero 4 away.
            WaitUntil(p, () => Pooled("WeaponM5") && Pooled("VFXBomb"));
            var m5 = Alive<M5Enemy>();
            p.Do("press btnAttack2");
            WaitUntil(p, () => !m5.isAlive);
            p.Do("release btnAttack2");
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => Pooled("VFXBombDie"), 3, 1 / 60f);
            Assert.Equal(12, hp - Hero.currenthitPoint);
            Assert.Equal(1, BattleManager.ins.enemyM5);
        }
    }
}
