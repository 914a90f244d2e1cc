/*
 * Plays battle scenes to check hero skills, rage, guns, demon forms and the second hero. Battle
 * registers a player, marks the in-battle tutorial done, runs an optional setup on Perloader
 * (skill levels, hero index, boosters), walks the map to level 1 and waits for the hero to appear.
 * M1 spawns an enemy with 92 hit points at an offset from the hero, so the damage dealt is read as
 * 92 minus its current hit points. Frozen checks the pause a skill clip imposes, Press sends a
 * press and a release in one call, and Demon casts skill 4 at a fixed moment and returns whichever
 * hero object is then in play.
 */
using System;
using System.Linq;
using System.Reflection;
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SkillTests
    {
        /// <summary>Level 1 started from the map (by <paramref name="path"/> when given) after the
        /// in-game tutorial; the hero has appeared.</summary>
        static Play Battle(Action setup = null, params string[] path)
        {
            // Seed 1 fixes the host's random choices so that runs repeat.
            var p = new Play(seed: 1).Register();
            Perloader.ins.Tutorials[2] = 1;
            setup?.Invoke();
            // A given path replaces the default map route and play click.
            p.Do(path.Length > 0 ? path : Level1("click btnPlayGame"));
            // Two seconds let the level load and the hero appear.
            p.Do("wait 2");
            return p;
        }

        static string[] Level1(params string[] dialog) => new[] { "click fightBtn", "click cellMapsWorld1[0]/button" }.Concat(dialog).ToArray();

        static UnitHeroObject Hero => BattleManager.ins.heroPlayer;

        /// <summary>An M1 of level 10 (92 hit points) that far ahead of the hero.</summary>
        static UnitEnemyObject M1(float ahead) => SpawnEnemyManager.ins.SpawnEnemy2(CONSTANTS.EnemyName.M1, 10, Hero.transform.position + new Vector3(ahead, 0, 0));

        /// <summary>
        /// Reads currentHitPoint by name through Build.Get.
        /// </summary>
        static float Hp(UnitEnemyObject e) => (float)GameHost.Build.Get(e, "currentHitPoint");

        /// <summary>
        /// An enemy counts as frozen when it cannot act, its animator is stopped and a skill effect
        /// is on screen.
        /// </summary>
        static bool Frozen(UnitEnemyObject e) => !e.isCanDo && e.GetComponentInChildren<Animator>().speed == 0 && Play.Shown("effectSkill");

        static void Press(Play p, string button) => p.Do("press " + button, "release " + button);

        /// <summary>Skill 4 6.5 s into the level, with that moment's enemies about.</summary>
        static UnitHeroObject Demon(Play p)
        {
            // Battle's 2 s plus these 4.5 s put the cast at the same moment in every run.
            p.Do("wait 4.5");
            Press(p, "btnSkill4");
            // Gives the change 1.5 s to finish before heroPlayer is read.
            p.Do("wait 1.5");
            return Hero;
        }

        [Fact]
        public void Hero1SkillsHitTheirReachFreezeTheWorldAndCoolDown()
        {
            // Learns slots 4 and 9, which open the three skills tried here.
            using var p = Battle(() => { Perloader.ins.SkillLevel[4] = 1; Perloader.ins.SkillLevel[9] = 1; });
            // skill, an enemy in its reach and one out of it, when its clip lets the world go, its length
            foreach (var (skill, near, far, freeze, length) in new[] { (1, 1.5f, 5f, 0.5f, 5f), (2, 1.5f, 5f, 0.5f, 1f), (3, 3f, 7f, 0.6f, 0.5f) })
            {
                var a = M1(near);
                var b = M1(far);
                // A tick lets the new enemies settle before the skill is cast.
                p.Do("wait 0.1");
                Press(p, "btnSkill" + skill);
                Assert.True(Frozen(a), "skill " + skill);
                p.Do("wait " + freeze);
                // After the freeze time the enemy can act again.
                Assert.False(Frozen(a));
                p.Do("wait 0.3");
                Assert.True(Hp(a) < 92, "skill " + skill);
                // The far enemy is out of reach and keeps full health.
                Assert.Equal(92, Hp(b));
                p.Do("wait " + length);
                // Pressing again once the clip is over casts nothing while the skill cools down;
                // its cover is still at least 0.6 full.
                Press(p, "btnSkill" + skill);
                Assert.False(Play.Shown("effectSkill"));
                Assert.Matches("coolDown \\[fill 0\\.[6-9]", p.Do("show btnSkill" + skill));
            }
        }

        [Fact]
        public void VeilOfDiscordAddsToSkillDamage()
        {
            // Echo Slam's blow (skill 3) with Veil of Discord (slot 7) at level 1, then at level 5.
            var hits = new float[2];
            float damage = 0;
            // Each pass is a new game, so only the Veil level differs between the two hits.
            foreach (var (i, veil) in new[] { (0, 1), (1, 5) })
            {
                using var p = Battle(() => { Perloader.ins.SkillLevel[9] = 1; Perloader.ins.SkillLevel[7] = veil; });
                var e = M1(1.5f);
                p.Do("wait 0.1");
                Press(p, "btnSkill3");
                p.Do("wait 1");
                hits[i] = 92 - Hp(e);
                // damageWeapon1 is the same in both runs, so the last reading serves for both.
                damage = (float)GameHost.Build.Get(Hero, "damageWeapon1");
            }
            // Level 1 adds 2% of weapon 1's damage, level 5 10%.
            Assert.Equal(damage * 0.08f, hits[1] - hits[0], 3);
        }

        [Fact]
        public void SkillsOpenByTheHighestLearnedSlot()
        {
            using (var p = Battle())
            {
                // With no slot learned there is no skill 2 button, and calling OnClick directly
                // casts nothing.
                Assert.DoesNotContain("btnSkill2", p.Do("show Canvas"));
                BattleManager.ins.OnClick(CONSTANTS.ButtonType.Skill2, true);
                p.Do("wait 0.1");
                Assert.False(Play.Shown("effectSkill"));
            }
            // Echo Slam (slot 9) alone opens skills 2 and 3.
            using (var p = Battle(() => Perloader.ins.SkillLevel[9] = 1))
            {
                var hud = p.Do("show Canvas");
                Assert.Contains("btnSkill2", hud);
                Assert.Contains("btnSkill3", hud);
                Assert.DoesNotContain("btnSkill4", hud);
            }
        }

        [Fact]
        public void RageAt20PercentRaisesDamageBy70PercentFor15Seconds()
        {
            using var p = Battle();
            // At 22% health the nearby enemy's hits take the hero under the rage threshold; the
            // loop waits up to 5 s for rage.
            Hero.currenthitPoint = Hero.maxhitPoint * 0.22f;
            var e = M1(0.8f);
            for (int i = 0; i < 20 && !Hero.isRage; i++) p.Do("wait 0.25");
            Assert.True(Hero.isRage);
            Assert.True(Play.Shown("backGroundRage"));
            float start = Time.timeSinceLevelLoad;

            // Full health keeps the enemy from ending the test; the next blow must deal 1.7 times
            // weapon 1's damage.
            Hero.currenthitPoint = Hero.maxhitPoint;
            var hp = Hp(e);
            p.Do("press btnAttack");
            // Holds attack until the enemy's hit points drop, for up to 1.5 s.
            for (int i = 0; i < 30 && Hp(e) == hp; i++) p.Do("wait 0.05");
            p.Do("release btnAttack");
            Assert.Equal((float)GameHost.Build.Get(Hero, "damageWeapon1") * 1.7f, hp - Hp(e), 3);

            // Heals every half second until 14.5 s of rage have passed; rage must still be on then
            // and off one second later.
            while (Time.timeSinceLevelLoad - start < 14.5f)
            {
                Hero.currenthitPoint = Hero.maxhitPoint;
                p.Do("wait 0.5");
            }
            Assert.True(Hero.isRage);
            p.Do("wait 1");
            Assert.False(Hero.isRage);
            Assert.False(Play.Shown("backGroundRage"));
        }

        [Fact]
        public void GunShotTakesABulletAndHitsTheFirstEnemyAnEmptyClipShootsNothing()
        {
            using var p = Battle();
            var first = M1(2);
            var second = M1(3);
            p.Do("wait 0.1");
            // One shot spends a bullet, leaving 14, and stops at the first enemy in line.
            Press(p, "btnAttack2");
            p.Do("wait 0.5");
            Assert.Contains("bulletText \"14\"", p.Do("show Canvas"));
            Assert.True(Hp(first) < 92);
            Assert.Equal(92, Hp(second));

            // Holding fire for 5 s empties the clip; after that, pressing fires nothing.
            p.Do("press btnAttack2", "wait 5", "release btnAttack2", "wait 1.1");
            Assert.Contains("bulletText \"0\"", p.Do("show Canvas"));
            p.Do("press btnAttack2", "wait 0.5");
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<ShotProjectileObject>());
        }

        [Fact]
        public void DemonFor60SecondsWithThreeSkillsThenTheHeroIsBack()
        {
            using var p = Battle(() => Perloader.ins.SkillLevel[16] = 1);
            var hero = Hero;
            // The demon takes the hero's place and the hero is deactivated; the health bar must
            // still print numbers.
            var demon = Assert.IsType<UnitDemon>(Demon(p));
            float start = Time.timeSinceLevelLoad;
            Assert.False(hero.gameObject.activeSelf);
            Assert.DoesNotContain("NaN", p.Do("show barHitPoint"));
            foreach (var skill in new[] { 1, 2, 3 })
            {
                var e = M1(1.5f);
                p.Do("wait 0.1");
                Press(p, "btnSkill" + skill);
                p.Do("wait 2.2");
                Assert.True(Hp(e) < 92, "skill " + skill);
            }
            // Keeps the demon alive until it turns back or 70 s pass; the change must come close
            // to 60 s.
            while (Hero == demon && Time.timeSinceLevelLoad - start < 70)
            {
                demon.currenthitPoint = demon.maxhitPoint;
                p.Do("wait 0.5");
            }
            Assert.InRange(Time.timeSinceLevelLoad - start, 59.5f, 62f);
            Assert.Same(hero, Hero);
            Assert.False(demon.gameObject.activeSelf);
            p.Do("wait 0.5");
            Assert.True(hero.isAlive);
            // The hero comes back where the demon stood.
            Assert.Equal(demon.transform.position.x, hero.transform.position.x, 1);
            // The hero's skill 4 timer stood still while the demon fought; its cover says so.
            Assert.Matches("coolDown \\[fill 0\\.9", p.Do("show btnSkill4"));
        }

        [Fact]
        public void DemonsHitAsHardFacingLeft()
        {
            // Demon 1's skills 3 and 2 and demon 2's skill 3: a blow (or tick) on an enemy behind
            // deals twice the skill damage, as ahead.
            foreach (var (hero, skills) in new[] { (0, new[] { 3, 2 }), (1, new[] { 3 }) })
            {
                using var p = Battle(() => { Perloader.ins.indexHero = hero; Perloader.ins.SkillLevel[16] = 1; Perloader.ins.SkillLevelHero2[16] = 1; });
                var demon = Demon(p);
                p.Do("stick -1", "wait 0.1", "stick 0");
                Assert.False(demon.isFacingRight);
                // DamageSkill2 is a non-public instance property of UnitHeroObject, read by
                // reflection; twice its value is the expected damage.
                float twice = 2 * (float)typeof(UnitHeroObject).GetProperty("DamageSkill2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(demon);
                foreach (var skill in skills)
                {
                    // The enemy is placed 1.5 units behind, on the side the demon now faces.
                    var e = M1(-1.5f);
                    p.Do("wait 0.1");
                    Press(p, "btnSkill" + skill);
                    for (int i = 0; i < 30 && Hp(e) == 92; i++) p.Do("wait 0.05");
                    Assert.Equal(twice, 92 - Hp(e), 3);
                    // Waits out the skill before the next one is cast.
                    p.Do("wait 2.5");
                }
            }
        }

        [Fact]
        public void OctarineCoreLeavesSkillsReadyAndShortensTheirCooldown()
        {
            using var p = Battle(() => { Perloader.ins.SkillLevel[4] = 1; Perloader.ins.SkillLevel[15] = 5; });
            // With Octarine learned, skills start the level ready and the cover is empty.
            Assert.Contains("coolDown [fill 0]", p.Do("show btnSkill2"));
            Press(p, "btnSkill2");
            Assert.True(Play.Shown("effectSkill"));
            // Level 5 takes 20% off: 32 s become 25.6 s, half of it gone after 12.8 s.
            p.Do("wait 12.8");
            Assert.Matches("coolDown \\[fill 0\\.(49|5)", p.Do("show btnSkill2"));
        }

        [Fact]
        public void KilledDemonLosesTheLevel()
        {
            using var p = Battle(() => Perloader.ins.SkillLevel[16] = 1);
            Demon(p).currenthitPoint = 1;
            M1(0.8f);
            // At 1 hit point, the demon is killed by a nearby enemy; the level is lost instead of
            // the hero coming back.
            for (int i = 0; i < 20 && !Play.Shown("demonDie"); i++) p.Do("wait 0.25");
            Assert.True(Play.Shown("demonDie"));
            p.Do("wait 1");
            Assert.True(Play.Shown("panelLose"));
            Assert.False(BattleManager.ins.isPlay);
        }

        [Fact]
        public void Hero2ChosenOnTheHubFightsWithKnivesSkillAndCombo()
        {
            // Clicking btnHero on the hub picks hero 2 before taking the map route.
            using var p = Battle(null, new[] { "click btnHero" }.Concat(Level1("click btnPlayGame")).ToArray());
            var hero = Assert.IsType<UnitFamineObject>(Hero);
            Assert.Contains("bulletText \"∞\"", p.Do("show Canvas"));
            var ahead = M1(2);
            var behind = M1(-4);
            p.Do("wait 0.1");
            Press(p, "btnAttack2");
            // Attack 2 throws three knives and starts its cooldown; each knife later hits the
            // enemy ahead once.
            Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<KnifeProjectile>().Length);
            Assert.Matches("coolDown \\[fill 0\\.9", p.Do("show btnAttack2"));
            p.Do("wait 2");
            Assert.Equal(92 - 3 * (float)GameHost.Build.Get(hero, "damageWeapon2"), Hp(ahead), 3);

            // Skill 1 cuts the side the hero faces.
            Press(p, "btnSkill1");
            Assert.True(Frozen(ahead));
            p.Do("wait 1");
            Assert.False(ahead.isAlive);
            Assert.Equal(92, Hp(behind));

            // A held attack on a fresh enemy still lands.
            var next = M1(1);
            p.Do("wait 0.1", "press btnAttack", "wait 1.5", "release btnAttack");
            Assert.True(Hp(next) < 92);
        }

        [Fact]
        public void Hero2CriticalHitRaisesOnlyItsOwnBlow()
        {
            using var p = Battle(() => Perloader.ins.indexHero = 1);
            var pair = new[] { M1(0.3f), M1(0.6f) };
            p.Do("wait 0.1");
            // The tenth hit of a combo is critical (40% more); the swing's other enemy takes the
            // plain blow.
            BattleManager.ins.comboEnemy = 10;
            // Sets the combo count to 10 and zeroes timeCombo by name through Build.Set.
            GameHost.Build.Set(BattleManager.ins, "timeCombo", 0f);
            p.Do("press btnAttack");
            // Waits until either enemy is hit, for up to 1.5 s.
            for (int i = 0; i < 30 && pair.All(e => Hp(e) == 92); i++) p.Do("wait 0.05");
            p.Do("release btnAttack");
            float damage = (float)GameHost.Build.Get(Hero, "damageWeapon1");
            Assert.Equal(damage * 1.4f, 92 - Hp(pair[0]), 3);
            Assert.Equal(damage, 92 - Hp(pair[1]), 3);
        }

        [Fact]
        public void Hero2DemonThrowsBallsAndPulls()
        {
            using var p = Battle(() => { Perloader.ins.indexHero = 1; Perloader.ins.SkillLevelHero2[16] = 1; });
            Assert.IsType<UnitDemon2>(Demon(p));
            var a = M1(3);
            var b = M1(5);
            p.Do("wait 0.1");
            Press(p, "btnSkill1");
            p.Do("wait 2");
            // Skill 1's balls hit both enemies and are gone two seconds later.
            Assert.True(Hp(a) < 92 && Hp(b) < 92);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<BallSkill1Demon2>());

            // A tower among the enemies the pull takes is passed over; the rest are pulled.
            var tower = SpawnEnemyManager.ins.SpawnEnemy2(CONSTANTS.EnemyName.T1, 1, Hero.transform.position + new Vector3(3, 0, 0));
            var pulled = M1(4);
            float x = pulled.transform.position.x, towerX = tower.transform.position.x;
            p.Do("wait 0.1");
            Press(p, "btnSkill2");
            p.Do("wait 1");
            Assert.True(pulled.transform.position.x < x - 1);
            Assert.True(Hp(pulled) < 92);
            Assert.Equal(towerX, tower.transform.position.x);
        }

        [Fact]
        public void Hero2RageEndsWithItsBackground()
        {
            // Booster 1, picked before play, provides the power potion, which starts rage.
            using var p = Battle(() => { Perloader.ins.indexHero = 1; Perloader.ins.CountBooster[1] = 1; }, Level1("click booster1", "click btnPlayGame"));
            Press(p, "btnPowerPotion");
            Assert.True(Hero.isRage && Play.Shown("backGroundRage"));
            // Sixteen healed seconds outlast the rage, and its background must go with it.
            for (int i = 0; i < 16; i++)
            {
                Hero.currenthitPoint = Hero.maxhitPoint;
                p.Do("wait 1");
            }
            Assert.False(Hero.isRage);
            Assert.False(Play.Shown("backGroundRage"));
        }
    }
}
