// The battle scene: BattleManager, the spawner with its enemy prefabs, the combat texts, the camera,
// the ground, the HUD with the in-game panels, and the prefabs that the pools hand out.
using System;
using BRITEVEX.Battle;
using BRITEVEX.Contans;
using BRITEVEX.UI;
using BRITEVEX.UI.InGame;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameHost
{
    public static partial class Scenes
    {
        static void BuildBattle()
        {
            // Prefabs stay under this inactive root: only their copies play.
            var prefabs = Build.Obj("prefabs", null, false).transform;
            var bm = Build.Obj("BattleManager", null, false).AddComponent<BattleManager>();
            Build.Set(bm, "heroPrefabs", new[] { Hero1(prefabs) });
            Build.Set(bm, "heroPosition", new Vector3(-4, 0, 0));
            Build.Set(bm, "coinPrefab", Pickup<CoinScripts>(prefabs));
            Build.Set(bm, "healthPrefab", Pickup<HealthScripts>(prefabs));
            Build.Set(bm, "prefabs", new[] { Shot(prefabs), Build.Make<EffectHitScripts>(prefabs, "HitEffectGun").gameObject });
            Build.Child<Transform>(bm, "demonDie").gameObject.SetActive(false);
            Heroes(bm, prefabs);
            var sound = Build.Make<SoundBackGround>(bm.transform);
            sound.gameObject.AddComponent<AudioSource>();
            Build.Blanks(sound, "clips", 3);
            Build.Set(bm, "soundBackGround", sound);

            var spawner = Build.Obj("SpawnEnemyManager", null, false).AddComponent<SpawnEnemyManager>();
            spawner.enemyPertabs = new GameObject[Enum.GetValues(typeof(CONSTANTS.EnemyName)).Length];
            spawner.enemyPertabs[(int)CONSTANTS.EnemyName.M1] = Enemy<M1Enemy>(prefabs, "m1.json", "m1Animator.json");
            BuildEnemies(prefabs, spawner.enemyPertabs, bm);
            BuildBosses(prefabs, spawner.enemyPertabs, bm);

            var texts = Build.Obj("CombatTextManager", null, false).AddComponent<CombatTextManager>();
            var text = Build.Make<CombatText>(prefabs);
            text.txt = text.gameObject.AddComponent<Text>();
            Build.Fill(text);
            foreach (var digit in new[] { text.calculator, text.number1, text.number2, text.number3 }) digit.gameObject.SetActive(false);
            Build.Set(texts, "combatText", text.gameObject);

            var cam = Build.Obj("Main Camera", null, false);
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(-2, 0, -10);
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraShake>();
            var follow = cam.AddComponent<CameraManager>();
            follow.smoothing = 5;
            Build.Set(bm, "cameraManager", follow);

            var ground = Build.Obj("Ground", null, false);
            ground.tag = "Ground";
            ground.layer = LayerMask.NameToLayer("Ground");
            ground.transform.position = new Vector3(14, -0.7f, 0);
            ground.AddComponent<BoxCollider2D>().size = new Vector2(200, 1);

            var canvas = Build.Obj("Canvas", null, false);
            BuildHud(bm, canvas.transform);

            Build.Fill(prefabs.Find("HitEffectGun").gameObject);
            // The camera starts first, as the scripts' execution order has it, so that it hears the
            // SpawnPlayer that BattleManager raises in its Start.
            var roots = new[] { cam, bm.gameObject, spawner.gameObject, texts.gameObject, ground, canvas };
            FillBut(bm.gameObject, (bm, "heroPlayer"));
            foreach (var root in roots) if (root != bm.gameObject) Build.Fill(root);
            foreach (var root in roots) root.SetActive(true);
        }

        /// <summary>The HUD: bars, texts, buttons, the stick, the damage flash and the panels.</summary>
        static void BuildHud(BattleManager bm, Transform canvas)
        {
            On<BarHealthExp>(bm, "barHitPoint", canvas);
            JsonUtility.FromJsonOverwrite("{\"typeBar\": \"Exp\"}", On<BarHealthExp>(bm, "barExp", canvas));
            On<BarHealthBoss>(bm, "barBoss", canvas).gameObject.SetActive(false);
            On<WhenBossScripts>(bm, "whenBoss", canvas).gameObject.AddComponent<CanvasGroup>();
            On<Text>(bm, "bulletText", canvas);
            On<Transform>(bm, "backGroundRage", canvas).gameObject.SetActive(false);
            On<Transform>(bm, "effectSkill", canvas).gameObject.SetActive(false);
            // The on-screen buttons; skills 1 to 4, the dash and the gun carry their cooldown covers,
            // the potions their counts.
            var buttons = new ButtonScripts[10];
            for (int i = 0; i < buttons.Length; i++)
            {
                var type = (CONSTANTS.ButtonType)i;
                buttons[i] = Build.Make<ButtonScripts>(canvas, "btn" + type);
                buttons[i].type = type;
            }
            var covers = new[] { CONSTANTS.ButtonType.Skill1, CONSTANTS.ButtonType.Skill2, CONSTANTS.ButtonType.Skill3, CONSTANTS.ButtonType.Skill4, CONSTANTS.ButtonType.Flash, CONSTANTS.ButtonType.Attack2 };
            Build.Set(bm, "coolDownFills", Array.ConvertAll(covers, t => Build.Make<Image>(buttons[(int)t].transform, "coolDown")));
            foreach (var fill in (Image[])Build.Get(bm, "coolDownFills")) fill.fillAmount = 0;
            Build.Set(bm, "skillButtons", new[] { buttons[5], buttons[6], buttons[7] });
            Build.Set(bm, "potionButtons", new[] { buttons[8], buttons[9] });
            Build.Set(bm, "potionTexts", new[] { Build.Make<Text>(buttons[8].transform, "count"), Build.Make<Text>(buttons[9].transform, "count") });
            Build.Make<VirtualJoystick>(canvas);
            Build.Data(Build.Make<Animator>(canvas, "DamageImage"), "damageImageAnimator.json");

            var combo = On<PanelComboText>(bm, "panelCombo", canvas);
            Build.Blanks(combo, "comboTextSprires", 10);
            combo.gameObject.SetActive(false);
            var win = On<PanelWin>(bm, "panelWin", canvas);
            var tutorial = Build.Child<TutorialPanelWin>(win, "tutorial");
            Steps(tutorial, 2)[0].SetActive(true);
            tutorial.gameObject.SetActive(false);
            foreach (var field in new[] { "doneOrNotImg2", "doneOrNotImg3", "star2", "star3" })
                Build.Child<Transform>(win, field).gameObject.SetActive(false);
            Build.Child<Button>(win, "videoX2Btn").gameObject.SetActive(false);
            Steps(On<TutorialInGame>(bm, "tutorialInGame", canvas), 3);
            var pause = Build.Make<PanelPause>(canvas);
            // Its sliders set the volumes as the menu's settings do.
            var mix = Mix(pause.transform);
            VolumeSlider(pause, "sliderBackGround").onValueChanged.AddListener(mix.SetMusicLv);
            VolumeSlider(pause, "sliderVFX").onValueChanged.AddListener(mix.SetSfxLv);
            pause.paused = new AudioMixerSnapshot { name = "paused" };
            pause.unpaused = new AudioMixerSnapshot { name = "unpaused" };
            Build.Make<Button>(canvas, "pauseBtn").onClick.AddListener(pause.Pause);
            foreach (var panel in new Component[] { win, pause, On<PanelLose>(bm, "panelLose", canvas), On<PanelRevive>(bm, "panelRevive", canvas), (Component)Build.Get(bm, "tutorialInGame") })
            {
                Build.Fill(panel);
                panel.gameObject.SetActive(false);
            }
        }

        /// <summary>A child of <paramref name="parent"/> named after the field and set into it.</summary>
        static T On<T>(Component owner, string field, Transform parent) where T : Component
        {
            var made = Build.Make<T>(parent, field);
            Build.Set(owner, field, made);
            return made;
        }

        /// <summary>A tutorial's steps, all hidden.</summary>
        static GameObject[] Steps(Component tutorial, int count)
        {
            var steps = new GameObject[count];
            for (int i = 0; i < count; i++) steps[i] = Build.Obj($"steps[{i}]", tutorial.transform, false);
            Build.Set(tutorial, "steps", steps);
            return steps;
        }

        /// <summary>Fills the empty references under <paramref name="root"/> but the named ones, which
        /// the scene leaves empty (the autofill would make a whole unit for them).</summary>
        static void FillBut(GameObject root, params (Component owner, string field)[] empty)
        {
            var holder = Build.Obj("unset", null, false);
            foreach (var (owner, field) in empty)
                Build.Set(owner, field, holder.AddComponent(Build.FindField(owner.GetType(), field).FieldType));
            Build.Fill(root);
            foreach (var (owner, field) in empty) Build.Set(owner, field, null);
            Object.DestroyImmediate(holder);
        }

        /// <summary>The animated body of a unit: Animator (its controller from data/), Spine
        /// skeleton and renderer, and the UnitAnimation that passes the clip events on.</summary>
        static UnitAnimation Body(Transform unit, string animator)
        {
            var body = Build.Make<UnitAnimation>(unit);
            // The bones (sword, muzzles, head) sit here, at the middle of the body.
            body.transform.localPosition = new Vector3(0, 0.7f, 0);
            Build.Data(body.gameObject.AddComponent<Animator>(), animator);
            body.gameObject.AddComponent<SkeletonAnimator>();
            body.gameObject.AddComponent<MeshRenderer>();
            return body;
        }

        /// <summary>Hero 1 (sword and gun), tagged Player, standing on the ground layer.</summary>
        static GameObject Hero1(Transform prefabs)
        {
            var hero = Unit<UnitHeroObject>(prefabs, "hero1DB.json", "hero1.json", "hero1Animator.json");
            // The muzzle flashes are moved by their parents.
            for (int i = 1; i <= 2; i++)
            {
                var muzzle = Build.Obj("muzzle" + i, hero.transform);
                Build.Set(hero, "effectShoot" + i, Build.Make<SkeletonAnimation>(muzzle.transform, "effectShoot" + i));
            }
            Hero1Skills(hero, hero.unitAnim);
            return Done(hero);
        }

        /// <summary>An enemy on its settings (DB rows, range, coins) from data/, tagged Enemy.</summary>
        static GameObject Enemy<T>(Transform prefabs, string settings, string animator) where T : UnitEnemyObject
        {
            var enemy = Build.Make<T>(prefabs);
            enemy.tag = "Enemy";
            enemy.gameObject.AddComponent<Rigidbody2D>();
            var capsule = enemy.gameObject.AddComponent<CapsuleCollider2D>();
            capsule.size = new Vector2(0.6f, 1.4f);
            capsule.offset = new Vector2(0, 0.7f);
            enemy.gameObject.AddComponent<AudioSource>();
            Build.Data(enemy, settings);
            var body = Body(enemy.transform, animator);
            enemy.anim = body.GetComponent<Animator>();
            body.type = TypeCharacter.Enemy;
            body.unitEnemyObject = enemy;
            Build.Blanks(enemy, "attackClip", 1);
            Build.Blanks(enemy, "hitClip", 1);
            Build.Blanks(enemy, "dieClip", 1);
            Build.Child<Transform>(enemy, "posTextHealth").localPosition = new Vector3(0, 1.6f, 0);
            FillBut(enemy.gameObject, (enemy, "heroPlayer"), (body, "unitHeroObject"));
            return enemy.gameObject;
        }

        /// <summary>Hero 1's bullet: a trigger that flies without gravity.</summary>
        static GameObject Shot(Transform prefabs)
        {
            var shot = Build.Make<ShotProjectileObject>(prefabs, "ShotGun");
            var body = shot.gameObject.AddComponent<Rigidbody2D>();
            body.gravityScale = 0;
            body.mass = 0.1f;
            var box = shot.gameObject.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.3f, 0.1f);
            Build.Make<SkeletonAnimator>(shot.transform, "skeleton");
            return shot.gameObject;
        }

        /// <summary>A coin or health item: it falls to the ground and plays its sound when picked.</summary>
        static GameObject Pickup<T>(Transform prefabs) where T : Component
        {
            var item = Build.Make<T>(prefabs);
            item.gameObject.layer = LayerMask.NameToLayer("Item");
            item.gameObject.AddComponent<Rigidbody2D>();
            item.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
            item.gameObject.AddComponent<AudioSource>();
            Build.Fill(item.gameObject);
            return item.gameObject;
        }
    }
}
