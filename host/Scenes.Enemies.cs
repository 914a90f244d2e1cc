// The ordinary enemies of the battle (M2 to M7, E1 to E7, T1) as the spawner's prefabs, and the
// projectiles and effects that they ask BattleManager's pools for by name.
using System.Linq;
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        static void BuildEnemies(Transform prefabs, GameObject[] enemies, BattleManager bm)
        {
            enemies[(int)CONSTANTS.EnemyName.M2] = Enemy<M2Enemy>(prefabs, "m2.json", "shooterAnimator.json");
            enemies[(int)CONSTANTS.EnemyName.M3] = Enemy<M3Enemy>(prefabs, "m3.json", "shooterAnimator.json");
            enemies[(int)CONSTANTS.EnemyName.M5] = Enemy<M5Enemy>(prefabs, "m5.json", "shooterAnimator.json");
            enemies[(int)CONSTANTS.EnemyName.E1] = Enemy<E1Enemy>(prefabs, "e1.json", "e1Animator.json");
            enemies[(int)CONSTANTS.EnemyName.E2] = Enemy<E2Enemy>(prefabs, "e2.json", "e2Animator.json");
            enemies[(int)CONSTANTS.EnemyName.E5] = Enemy<E5Enemy>(prefabs, "e5.json", "e5Animator.json");
            enemies[(int)CONSTANTS.EnemyName.E7] = Enemy<E7Enemy>(prefabs, "e7.json", "e7Animator.json");

            // E3 flies without gravity (its first launch comes before Start finds its body) and
            // falls through the ground when it dies.
            var e3 = Enemy<E3Enemy>(prefabs, "e3.json", "e3Animator.json");
            e3.GetComponent<Rigidbody2D>().gravityScale = 0;
            e3.GetComponent<CapsuleCollider2D>().isTrigger = true;
            enemies[(int)CONSTANTS.EnemyName.E3] = e3;

            // M6 shoots its thorns from the middle of its body; its spikes hurt on contact.
            var m6 = Enemy<M6Enemy>(prefabs, "m6.json", "m6Animator.json");
            ((Transform)Build.Get(m6.GetComponent<M6Enemy>(), "shoot")).localPosition = new Vector3(0, 0.7f, 0);
            Build.Blanks(m6.GetComponent<M6Enemy>(), "ballClip", 1);
            var spikes = Build.Make<M6EnemyTakeDamage>(m6.transform, "spikes").gameObject.AddComponent<BoxCollider2D>();
            spikes.isTrigger = true;
            spikes.size = new Vector2(0.8f, 0.8f);
            spikes.offset = new Vector2(0, 0.4f);
            enemies[(int)CONSTANTS.EnemyName.M6] = m6;

            // M7 checks the ground at its feet; it is heavy, so its leap (an impulse of 90) rises
            // about a unit.
            var m7 = Enemy<M7Enemy>(prefabs, "m7.json", "m7Animator.json");
            m7.GetComponent<Rigidbody2D>().mass = 20;
            Build.Set(m7.GetComponent<M7Enemy>(), "groundLayer", (LayerMask)LayerMask.GetMask("Ground"));
            enemies[(int)CONSTANTS.EnemyName.M7] = m7;

            // T1's shots fall from above its sides or run along the ground from its foot.
            var t1 = Enemy<T1Enemy>(prefabs, "t1.json", "t1Animator.json");
            var turret = t1.GetComponent<T1Enemy>();
            ((Transform)Build.Get(turret, "bornPosRight")).localPosition = new Vector3(1.5f, 3, 0);
            ((Transform)Build.Get(turret, "bornPosLeft")).localPosition = new Vector3(-1.5f, 3, 0);
            ((Transform)Build.Get(turret, "bornPosBottom")).localPosition = new Vector3(0, 0.3f, 0);
            enemies[(int)CONSTANTS.EnemyName.T1] = t1;

            var t1Shot = Effect(prefabs, "VFXT1", "vfxT1Animator.json");
            t1Shot.AddComponent<T1VFXMove>();
            var box = t1Shot.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.4f, 0.4f);
            // The lighter the projectile, the faster its one push sends it.
            var pool = new[]
            {
                Weapon(prefabs, "WeaponM2", "Single", 0.1f, 1), Weapon(prefabs, "WeaponE2", "Single", 0.1f, 1),
                Weapon(prefabs, "WeaponM3", "Single", 0.05f, 0.1f), Weapon(prefabs, "WeaponE3", "Single", 0.05f, 0.1f),
                Weapon(prefabs, "WeaponM6", "Single", 0.05f, 0.1f), Weapon(prefabs, "WeaponM5", "Bomb", 0.07f, 1),
                Effect(prefabs, "VFXBomb"), Effect(prefabs, "VFXBombDie"), Effect(prefabs, "VFXBombE3"), Effect(prefabs, "VFXBombM3"), t1Shot,
            };
            Build.Set(bm, "prefabs", ((GameObject[])Build.Get(bm, "prefabs")).Concat(pool).ToArray());
        }

        /// <summary>A projectile: a small trigger pushed once by its launch. A bomb also rests on
        /// the ground until its fuse ends.</summary>
        static GameObject Weapon(Transform prefabs, string name, string type, float mass, float gravity)
        {
            var weapon = Build.Make<ProjectileObject>(prefabs, name);
            var body = weapon.gameObject.AddComponent<Rigidbody2D>();
            body.mass = mass;
            body.gravityScale = gravity;
            var box = weapon.gameObject.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.3f, 0.3f);
            if (type == "Bomb") weapon.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
            JsonUtility.FromJsonOverwrite("{\"projectileType\": \"" + type + "\", \"offset\": 1}", weapon);
            FillBut(weapon.gameObject, (weapon, "target"));
            return weapon.gameObject;
        }

        /// <summary>An effect whose clip sends it back to the pool when it is over.</summary>
        static GameObject Effect(Transform prefabs, string name, string animator = "vfxAnimator.json")
        {
            var vfx = Build.Make<VFXObject>(prefabs, name);
            Build.Data(vfx.gameObject.AddComponent<Animator>(), animator);
            return vfx.gameObject;
        }
    }
}
