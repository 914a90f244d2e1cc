using System.Linq;
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using BRITEVEX.DB;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class BossTests
    {
        static UnitHeroObject Hero => BattleManager.ins.heroPlayer;

        /// <summary>The boss level of the map with its boss only (the other slots of the level data
        /// emptied): the first two checkpoints end at once and the boss comes last, at its gate.
        /// Returns once it stands by the hero, who has walked on (the camera following) to the
        /// middle of the last section and waits there. The boss's warning shows as it comes.</summary>
        static Play Boss<T>(int world, int map, out T boss) where T : UnitEnemyObject
        {
            var p = new Play(seed: 1);
            p.Register();
            Perloader.ins.Tutorials[2] = 1;
            var lm = LevelManager.ins;
            lm.indexWorld = world;
            lm.indexMap = map;
            lm.boosterCanUse = new bool[6];
            var row = (world == 1 ? lm.dbLevelsMap1 : lm.dbLevelsMap2)[map - 1];
            foreach (var f in typeof(LevelDB).GetFields().Where(f => f.Name.StartsWith("countEnemy") && f.Name != "countEnemy3_3_1"))
                f.SetValue(row, 0);
            SceneManager.LoadScene("Battle");
            p.Do("stick 1", "wait 0.1");
            for (int i = 0; i < 150 && Hero.transform.position.x < (CONSTANTS.gate3_1.x + CONSTANTS.gate3_2.x) / 2; i++) p.Do("wait 0.1");
            p.Do("stick 0");
            for (int i = 0; i < 60 && Object.FindObjectOfType<T>() == null; i++) p.Do("wait 0.5");
            boss = Object.FindObjectOfType<T>();
            Assert.True(Play.Find("whenBoss").GetComponent<CanvasGroup>().alpha > 0);
            for (int i = 0; i < 60 && Distance(boss) > boss.AttackRange + 0.1f; i++) p.Do("wait 0.25");
            Assert.True(Distance(boss) <= boss.AttackRange + 0.1f);
            return p;
        }

        static float Distance(UnitEnemyObject e) => Mathf.Abs(e.transform.position.x - Hero.transform.position.x);

        static float HitPoint(UnitEnemyObject e) => (float)GameHost.Build.Get(e, "currentHitPoint");

        static bool In(UnitEnemyObject e, string state, int layer = 0) => e.anim.GetCurrentAnimatorStateInfo(layer).IsName(state);

        /// <summary>The hero takes every blow in full (no dodge, no armour).</summary>
        static void Bare()
        {
            GameHost.Build.Set(Hero, "defMissNumber", 0f);
            GameHost.Build.Set(Hero, "defNumber", 0f);
            Hero.maxhitPoint = Hero.currenthitPoint = 1000;
        }

        /// <summary>The hit points the hero loses to the next blow.</summary>
        static float NextHit(Play p, float limit = 10)
        {
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => Hero.currenthitPoint < hp, limit);
            return hp - Hero.currenthitPoint;
        }

        /// <summary>Runs frame by frame until the condition holds (up to a limit).</summary>
        static void WaitUntil(Play p, System.Func<bool> done, float limit = 30)
        {
            for (float t = 0; t < limit && !done(); t += 1 / 60f) p.Do("wait 0.0167");
            Assert.True(done());
        }

        [Fact]
        public void B1SlamsWhenTheHeroStepsAwayAndItsDeathWinsTheLevel()
        {
            using var p = Boss<B1Enemy>(1, 5, out var b1);
            Assert.Contains("healthTxt \"100%\"", p.Do("show barBoss"));
            Assert.Equal("clips[2]", Object.FindObjectOfType<SoundBackGround>().GetComponent<AudioSource>().clip.name);

            // Its swing lands; the hero then steps away and the hammer comes down.
            var hp = Hero.currenthitPoint;
            WaitUntil(p, () => Hero.currenthitPoint < hp);
            p.Do("stick -1", "wait 0.6", "stick 0");
            WaitUntil(p, () => In(b1, "Attack2"), 3);
            // A grounded hero under the hammer (it falls where the boss stands) is hit every frame.
            hp = Hero.currenthitPoint;
            b1.transform.position = new Vector3(Hero.transform.position.x, b1.transform.position.y, 0);
            p.Do("wait 0.1");
            Assert.True(hp - Hero.currenthitPoint > 20);

            // The hero's blows bring the bar down with its hit points.
            hp = HitPoint(b1);
            p.Do("stick 1", "wait 0.05", "stick 0", "key L down", "wait 0.3", "key L up", "wait 0.3");
            Assert.True(HitPoint(b1) < hp);
            Assert.Contains($"healthTxt \"{Mathf.Ceil(HitPoint(b1) / (float)GameHost.Build.Get(b1, "hitPoint") * 100)}%\"", p.Do("show barBoss"));

            Hero.currenthitPoint = Hero.maxhitPoint;
            b1.TakeDamage(HitPoint(b1), false, false);
            p.Do("wait 0.1");
            Assert.True(Play.Shown("panelWin"));
            Assert.Equal(1, BattleManager.ins.enemyBoss);
            p.Do("wait 1.5");
            Assert.False(Play.Shown("barBoss"));
        }

        [Fact]
        public void B3SendsLightsThenSummonsAndItsSummonsDieWithIt()
        {
            using var p = Boss<B3Enemy>(1, 10, out var b3);
            // On its way in it sent two light waves from one point, now running apart.
            var lights = Object.FindObjectsOfType<LightMove>();
            Assert.Equal(2, lights.Length);
            var gap = Mathf.Abs(lights[0].transform.position.x - lights[1].transform.position.x);
            p.Do("wait 0.5");
            Assert.True(Mathf.Abs(lights[0].transform.position.x - lights[1].transform.position.x) > gap);

            // A dodged swing turns its next boss attack into a summon by a flash of light.
            WaitUntil(p, () => !In(b3, "Attack"));
            WaitUntil(p, () => In(b3, "Attack"));
            p.Do("stick -1", "wait 0.6", "stick 0");
            WaitUntil(p, () => Object.FindObjectOfType<M1MiniBossEnemy>() != null, 3);
            var m1 = Object.FindObjectOfType<M1MiniBossEnemy>();
            Assert.True(Play.Shown("LightB3_2"));
            Assert.Equal(b3.transform.position.x - b3.AttackRange, m1.transform.position.x, 2);
            // It lands and fights the hero like an M1.
            WaitUntil(p, () => In(m1, "Attack"), 10);
            Assert.True(m1.transform.position.y < 0 && Distance(m1) <= m1.AttackRange);

            b3.TakeDamage(HitPoint(b3), false, false);
            Assert.True(m1.isAlive);
            p.Do("wait 1.5");
            Assert.False(m1.isAlive);
            Assert.True(Play.Shown("panelWin"));
        }

        [Fact]
        public void B10ChainsStepBackThrowAndChargeAndHitsHarderAsItWeakens()
        {
            using var p = Boss<B10Enemy>(2, 5, out var b10);
            Bare();
            var db = ((B10DB[])GameHost.Build.Get(b10, "dblv"))[b10.level - 1];
            // A landed blow: it steps back, throws its weapon, then charges into the hero.
            WaitUntil(p, () => In(b10, "Attack"), 3);
            var x = b10.transform.position.x;
            Assert.Equal(db.damage, NextHit(p), 3);
            WaitUntil(p, () => In(b10, "AttackStyle"), 3);
            Assert.True(Mathf.Abs(b10.transform.position.x - Hero.transform.position.x) > Mathf.Abs(x - Hero.transform.position.x) + 0.5f);
            WaitUntil(p, () => Play.Shown("WeaponB10"), 3);
            Assert.Equal(db.damage3, NextHit(p), 3);
            WaitUntil(p, () => In(b10, "Attack_Run"), 3);
            Assert.Equal(db.damage2, NextHit(p), 3);
            Assert.False(In(b10, "JumpAttack"));

            // Below 70% of its hit points every blow is a fifth harder, and the charge ends in a
            // jump attack.
            b10.TakeDamage(HitPoint(b10) * 0.4f, false, false);
            WaitUntil(p, () => In(b10, "Attack_Run"), 15);
            Assert.Equal(db.damage2 * 1.2f, NextHit(p), 3);
            Assert.True(In(b10, "JumpAttack"));
            Assert.Equal(db.damage4 * 1.2f, NextHit(p), 3);
        }

        [Fact]
        public void B20HidesAndVolleysThenRagesWithLasersAndDiesInItsSecondForm()
        {
            using var p = Boss<B20Enemy>(2, 10, out var b20);
            Bare();
            var db = ((B20DB[])GameHost.Build.Get(b20, "dblv"))[b20.level - 1];
            Assert.Equal(db.damage1, NextHit(p), 3);
            // It hides after a landed blow and cannot be hurt until it appears again, behind.
            WaitUntil(p, () => In(b20, "Hidden"), 2);
            var hp = HitPoint(b20);
            b20.TakeDamage(50, false, false);
            Assert.Equal(hp, HitPoint(b20));
            WaitUntil(p, () => !In(b20, "Hidden"), 3);
            Assert.True(Distance(b20) >= 3);
            // Its far attack slides to the hero; two that land start a charge.
            WaitUntil(p, () => Play.Shown("VFXAttack2B20"), 2);
            Assert.Equal(db.damage2, NextHit(p), 3);
            Assert.Equal(db.damage2, NextHit(p), 3);
            Assert.True(In(b20, "Attack_Run"));
            Assert.Equal(db.damage3, NextHit(p), 3);
            // The charge ends that volley: after the next charge too it swings, with no far attack left.
            WaitUntil(p, () => In(b20, "Attack_Run"), 15);
            WaitUntil(p, () => In(b20, "Attack") || In(b20, "Attack2"), 3);
            Assert.True(In(b20, "Attack"));

            // Below half its hit points it changes form: the rage layer takes over.
            b20.TakeDamage(HitPoint(b20) * 0.6f, false, false);
            WaitUntil(p, () => In(b20, "ChangeState2"), 3);
            WaitUntil(p, () => b20.anim.GetLayerWeight(1) == 1, 3);
            Assert.Equal(0, b20.anim.GetLayerWeight(0));
            // A landed rage blow sends it away to fire a barrage of lasers.
            WaitUntil(p, () => In(b20, "Attack2Rage", 1), 10);
            WaitUntil(p, () => Object.FindObjectsOfType<ProjectileObject>().Count(o => o.name == "WeaponB20") > 1, 3);
            Assert.Equal(db.damage1, NextHit(p), 3);

            b20.TakeDamage(HitPoint(b20), false, false);
            p.Do("wait 1.6");
            Assert.False(Play.Shown("barBoss"));
            Assert.True(Play.Shown("panelWin"));
        }

        [Fact]
        public void B20ChargesAfterABarrageThatFindsNoHero()
        {
            using var p = Boss<B20Enemy>(2, 10, out var b20);
            Bare();
            var db = ((B20DB[])GameHost.Build.Get(b20, "dblv"))[b20.level - 1];
            b20.TakeDamage(HitPoint(b20) * 0.6f, false, false);
            WaitUntil(p, () => b20.anim.GetLayerWeight(1) == 1, 3);
            // Its rage blow fells the hero, so no laser hits: it charges, and reaches the revived hero.
            Hero.currenthitPoint = 1;
            WaitUntil(p, () => Play.Shown("panelRevive"), 10);
            WaitUntil(p, () => In(b20, "Attack_Run", 1), 20);
            p.Do("click watchVideoRevive");
            Assert.Equal(db.damage3 * 1.2f, NextHit(p), 3);
        }
    }
}
