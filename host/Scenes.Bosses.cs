// The bosses (B1, B3, B10, B20) and B3's summon (M1MiniBoss) as the spawner's prefabs, and the
// weapons and effects that they ask BattleManager's pools for by name.
using System.Linq;
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        static void BuildBosses(Transform prefabs, GameObject[] enemies, BattleManager bm)
        {
            enemies[(int)CONSTANTS.EnemyName.B1] = Boss<B1Enemy>(prefabs, "b1.json", "b1Animator.json");
            enemies[(int)CONSTANTS.EnemyName.B3] = Boss<B3Enemy>(prefabs, "b3.json", "b3Animator.json");
            enemies[(int)CONSTANTS.EnemyName.B20] = Boss<B20Enemy>(prefabs, "b20.json", "b20Animator.json");
            enemies[(int)CONSTANTS.EnemyName.M1MiniBoss] = Enemy<M1MiniBossEnemy>(prefabs, "m1MiniBoss.json", "m1Animator.json");
            // B10 is heavy: the push of its step back (an impulse of 40) moves it about half a unit
            // against the ground's friction.
            var b10 = Boss<B10Enemy>(prefabs, "b10.json", "b10Animator.json");
            b10.GetComponent<Rigidbody2D>().mass = 20;
            Build.Blanks(b10.GetComponent<B10Enemy>(), "clipSkillAttack", 1);
            enemies[(int)CONSTANTS.EnemyName.B10] = b10;

            // B3's light waves run along the ground; B20's far attack is a trigger that slides.
            var light = Build.Make<VFXObject>(prefabs, "LightB3");
            light.gameObject.AddComponent<LightMove>();
            var wave = Build.Make<VFXObject>(prefabs, "VFXAttack2B20");
            wave.gameObject.AddComponent<VFXAttack2B20>();
            var box = wave.gameObject.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.5f, 1);
            var pool = new[]
            {
                Weapon(prefabs, "WeaponB10", "Single", 0.1f, 0), Weapon(prefabs, "WeaponB20", "Meteor", 0.1f, 0),
                light.gameObject, Effect(prefabs, "LightB3_2"), wave.gameObject,
            };
            Build.Set(bm, "prefabs", ((GameObject[])Build.Get(bm, "prefabs")).Concat(pool).ToArray());
        }

        /// <summary>A boss: an enemy twice as wide and half again as tall as the others.</summary>
        static GameObject Boss<T>(Transform prefabs, string settings, string animator) where T : UnitEnemyObject
        {
            var boss = Enemy<T>(prefabs, settings, animator);
            var capsule = boss.GetComponent<CapsuleCollider2D>();
            capsule.size = new Vector2(1.2f, 2.1f);
            capsule.offset = new Vector2(0, 1.05f);
            boss.transform.Find("posTextHealth").localPosition = new Vector3(0, 2.3f, 0);
            return boss;
        }
    }
}
