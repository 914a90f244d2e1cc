// The heroes' side of the battle scene: hero 1's skills, hero 2, the demon forms and the prefabs
// that their skills take from the pools.
using System.IO;
using System.Linq;
using BRITEVEX.Battle;
using Spine.Unity;
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Hero 2 beside hero 1, the demon of each, the knives, the demon balls and the
        /// effects in the pools, and the demon's death that loses the level.</summary>
        static void Heroes(BattleManager bm, Transform prefabs)
        {
            var heroes = (GameObject[])Build.Get(bm, "heroPrefabs");
            Build.Set(bm, "heroPrefabs", new[] { heroes[0], Hero2(prefabs) });
            var demon2 = Unit<UnitDemon2>(prefabs, "hero2DB.json", "demon2.json", "demon2Animator.json");
            Build.Child<Transform>(demon2, "skill2Right").localPosition = new Vector3(2, 0, 0);
            Build.Child<Transform>(demon2, "skill2Left").localPosition = new Vector3(-2, 0, 0);
            Build.Set(bm, "demonPrefabs", new[] { Done(Unit<UnitDemon>(prefabs, "hero1DB.json", "demon1.json", "demon1Animator.json")), Done(demon2) });
            var pool = (GameObject[])Build.Get(bm, "prefabs");
            Build.Set(bm, "prefabs", pool.Concat(new[] { Knife(prefabs), Ball(prefabs), Effect<EffectShoot>(prefabs, "VFXSkill1Demon"), Effect<EffectHitScripts>(prefabs, "EffectGun") }).ToArray());
            var die = ((GameObject)Build.Get(bm, "demonDie")).AddComponent<DemonDie>();
            Build.Data(die, "demonDie.json");
            Build.Child<SkeletonAnimation>(die, "skeletonAnimation");
        }

        /// <summary>Hero 1's skills and finishers over its controller, the skill 2 effect with its
        /// damage point, and the point its jump shots aim at (ahead, on the ground).</summary>
        static void Hero1Skills(UnitHeroObject hero, UnitAnimation body)
        {
            Merge(body.GetComponent<Animator>().controller, "hero1Skills.json");
            var skill2 = Build.Child<Skill2Scripts>(hero, "skill2");
            var effect = Build.Child<SkeletonAnimation>(skill2, "skeletonAnimation");
            // SetAnim sets the effect 3.4 below its object and ahead of the hero; the damage is at the
            // effect's foot on the ground.
            var pos = Build.Obj("posDamage", effect.transform).transform;
            pos.localPosition = new Vector3(0, 3.4f, 0);
            skill2.posDamage = pos;
            Build.Child<Transform>(hero, "posFireShoot").localPosition = new Vector3(1.5f, 0, 0);
        }

        /// <summary>Hero 2 (rope blade and knives): the knives wait above it before they fly.</summary>
        static GameObject Hero2(Transform prefabs)
        {
            var hero = Unit<UnitFamineObject>(prefabs, "hero2DB.json", "hero2.json", "hero2Animator.json");
            var pos = Build.Array<Transform>(hero, "tfPos", 3);
            for (int i = 0; i < pos.Length; i++) pos[i].localPosition = new Vector3(0.5f * i - 0.5f, i == 1 ? 1.9f : 1.6f, 0);
            return Done(hero);
        }

        /// <summary>A hero or demon as hero 1 is made: tagged Player, its DB rows and settings from
        /// data/, its animated body; Done fills the rest.</summary>
        static T Unit<T>(Transform prefabs, string db, string settings, string animator) where T : UnitHeroObject
        {
            var hero = Build.Make<T>(prefabs);
            hero.tag = "Player";
            hero.gameObject.layer = LayerMask.NameToLayer("Player");
            hero.gameObject.AddComponent<Rigidbody2D>();
            var box = hero.gameObject.AddComponent<BoxCollider2D>();
            box.size = new Vector2(0.6f, 1.5f);
            box.offset = new Vector2(0, 0.75f);
            JsonUtility.FromJsonOverwrite(Build.ReadData(db).Replace($"\"{Path.GetFileNameWithoutExtension(db)}\"", "\"herodblv\""), hero);
            Build.Data(hero, settings);
            hero.groundLayer = LayerMask.GetMask("Ground");
            var body = Body(hero.transform, animator);
            body.type = TypeCharacter.Hero;
            body.unitHeroObject = hero;
            hero.unitAnim = body;
            Build.Blanks(hero, "attackClip", 5);
            Build.Blanks(hero, "skillClips", 4);
            Build.Child<Transform>(hero, "rageObj").gameObject.SetActive(false);
            return hero;
        }

        static GameObject Done(UnitHeroObject hero)
        {
            FillBut(hero.gameObject, (hero.unitAnim, "unitEnemyObject"));
            return hero.gameObject;
        }

        /// <summary>Hero 2's knife: it hovers, then its Attack sends it at the target.</summary>
        static GameObject Knife(Transform prefabs)
        {
            var knife = Build.Make<KnifeProjectile>(prefabs);
            var body = Build.Obj("skeleton", knife.transform);
            var anim = body.AddComponent<Animator>();
            Build.Data(anim, "knifeAnimator.json");
            Build.Set(knife, "anim", anim);
            Build.Set(knife, "skeletonAnimator", body.AddComponent<SkeletonAnimator>());
            return knife.gameObject;
        }

        /// <summary>Demon 2's skill 1 ball: a light trigger thrown in an arc that bursts on the ground.</summary>
        static GameObject Ball(Transform prefabs)
        {
            var ball = Build.Make<BallSkill1Demon2>(prefabs);
            ball.gameObject.AddComponent<Rigidbody2D>().mass = 0.1f;
            ball.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
            return ball.gameObject;
        }

        /// <summary>A one-shot effect that goes back to the pool when its animation is over.</summary>
        static GameObject Effect<T>(Transform prefabs, string name) where T : MonoBehaviour
        {
            var fx = Build.Make<T>(prefabs, name);
            Build.Child<SkeletonAnimation>(fx, "skeletonAnimation");
            return fx.gameObject;
        }

        /// <summary>Adds the states, transitions and parameters of data/<paramref name="file"/> to a
        /// controller, layer by layer: a state replaces the one of its name, the transitions go
        /// before the controller's own, so they are tried first.</summary>
        static void Merge(AnimatorControllerData controller, string file)
        {
            var more = JsonUtility.FromJson<AnimatorControllerData>(Build.ReadData(file));
            controller.parameters = controller.parameters.Concat(more.parameters.Where(p => controller.parameters.All(q => q.name != p.name))).ToArray();
            foreach (var layer in more.layers)
            {
                var to = controller.layers.FirstOrDefault(l => l.name == layer.name);
                if (to == null)
                {
                    controller.layers = controller.layers.Append(layer).ToArray();
                    continue;
                }
                to.states = to.states.Where(s => layer.states.All(n => n.name != s.name)).Concat(layer.states).ToArray();
                to.transitions = layer.transitions.Concat(to.transitions).ToArray();
            }
        }
    }
}
