/*
 * Connects a Spine-rendered unit's Animator to its game logic and hit effects. Most public methods
 * check type and forward the call to either unitEnemyObject or unitHeroObject, so only the
 * reference matching type has to be set. The bone properties look up named bones on the
 * SkeletonAnimator's skeleton so callers can place hits or effects at them. A
 * MaterialPropertyBlock drives a short colour flash on the mesh. The Animator speed follows
 * BattleManager's speed event.
 */
using BRITEVEX.Battle;
using Spine.Unity;
using System.Collections;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class UnitAnimation : MonoBehaviour
    {
        /// <summary>
        /// Chooses the forwarding target: Enemy routes to unitEnemyObject and Hero to
        /// unitHeroObject, so the other reference may stay unassigned.
        /// </summary>
        public TypeCharacter type;
        public UnitEnemyObject unitEnemyObject;
        public UnitHeroObject unitHeroObject;
        Animator anim;
        SkeletonAnimator skeletonAnimator;
        MeshRenderer meshRenderer;
        /// <summary>
        /// One block is reused for every flash; its changes take effect only when passed to
        /// meshRenderer.SetPropertyBlock.
        /// </summary>
        MaterialPropertyBlock block;
        /// <summary>
        /// Animator of the scene object named DamageImage; it is found in Awake and played on hero
        /// flashes.
        /// </summary>
        Animator damageImgAnim;

        bool isIEnumerator;
        Color colorFlash = new Color(255, 255, 255, 20);
        /// <summary>
        /// Shader property IDs for the fill effect, resolved once in Awake so each flash avoids
        /// string lookups.
        /// </summary>
        int fillAlpha;
        int fillColor;

        /// <summary>
        /// Hero-only; an Enemy unit ignores this call.
        /// </summary>
        public void OnAppear()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnAppear();
            }
        }

        /// <summary>
        /// Forwarded for both unit kinds; any other type value does nothing.
        /// </summary>
        public void OnHitAttack()
        {
            if (type == TypeCharacter.Enemy)
            {
                unitEnemyObject.OnHitAttack();
            }
            else if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnHitAttack();
            }
        }

        /// <summary>
        /// Enemy-only; routes to the enemy's OnHitAttack2, while hero units reach their own
        /// OnHitAttack2 through OnHitAttack2New.
        /// </summary>
        public void OnHitAttackEnemy2()
        {
            if (type == TypeCharacter.Enemy)
            {
                unitEnemyObject.OnHitAttack2();
            }
        }

        /// <summary>
        /// The hero-only forwarders from here on differ only in the UnitHeroObject method they
        /// call; an Enemy unit ignores each of them.
        /// </summary>
        public void OnHitAttack2_4()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnHitAttack2_4();
            }
        }

        public void OnCombo4()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnHitAttack4();
            }
        }

        public void OnComboAttack5()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.AttackCombo5();
            }
        }

        public void OnCombo8()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnCombo8();
            }
        }

        /// <summary>
        /// Calls the hero's OnHitAttack5, whereas OnComboAttack5 above goes to AttackCombo5, so
        /// pick the event name by the method it must reach.
        /// </summary>
        public void OnHitCombo5New()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnHitAttack5();
            }
        }

        public void OnHitAttack2New()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnHitAttack2();
            }
        }

        public void OnHitAttack2_10()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnHitAttack2_10();
            }
        }

        public void OnHitAttack2_10_2()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnHitAttack2_10_2();
            }
        }

        public void OnEndJumpAttack()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.EndJumpAttack();
            }
        }

        public void MakeDamgeSkill1()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.OnMakeDamageSkill1();
            }
        }

        public void JumpShoot()
        {
            if (type == TypeCharacter.Hero)
            {
            }
        }

        public void OnSkill3()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.MakeDamageSkill3();
            }
        }

        /// <summary>
        /// Paired with OffSkill2 below: this one forwards to TurnOnSkill2 and the other to
        /// TurnOffSkill2.
        /// </summary>
        public void OnSkill2()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.TurnOnSkill2();
            }
        }

        public void OffSkill2()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.TurnOffSkill2();
            }
        }

        public void OnSkill4()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.MakeSkill4();
            }
        }

        public void RandomCombo()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.RandomCombo();
            }
        }

        public void ShootAttack1()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.Shotting1();
            }
        }

        public void ShootAttack2()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.Shotting2();
            }
        }

        /// <summary>
        /// Unlike the other forwarders, the else branch sends every non-Enemy type, not only Hero,
        /// to unitHeroObject.
        /// </summary>
        public void OnDead()
        {
            if (type == TypeCharacter.Enemy)
            {
                unitEnemyObject.OnDeath();
            }
            else
            {
                unitHeroObject.OnDeath();
            }
        }

        /// <summary>
        /// The enemy-only forwarders from here to OnAttack2RageB20 call the UnitEnemyObject method
        /// of the same or a similar name; a Hero unit ignores them.
        /// </summary>
        public void OnBack()
        {
            if (type == TypeCharacter.Enemy)
            {
                unitEnemyObject.OnBack();
            }
        }

        public void OnSkill()
        {
            if (type == TypeCharacter.Enemy)
            {
                unitEnemyObject.OnSkill();
            }
        }

        public void OnEndAttack2()
        {
            if (type == TypeCharacter.Enemy)
            {
                unitEnemyObject.OnEndAttack2();
            }
        }

        public void OnPullOn()
        {
            if (type == TypeCharacter.Enemy)
            {
                unitEnemyObject.PullOn();
            }
        }

        public void OnAttack2RageB20()
        {
            if (type == TypeCharacter.Enemy)
            {
                unitEnemyObject.OnAttack2RageB20();
            }
        }

        /// <summary>
        /// Hero-only forwarders for the Demon combo and skills, each calling the matching
        /// UnitHeroObject method.
        /// </summary>
        public void OnComboAttack3Demon()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.AttackCombo3Demon();
            }
        }

        public void OnSkill1Demon()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.Skill1Demon();
            }
        }

        public void OnSkill2Demon()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.Skill2Demon();
            }
        }

        public void OnSkill3Demon()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.Skill3Demon();
            }
        }

        public void OnChangeHero()
        {
            if (type == TypeCharacter.Hero)
            {
                unitHeroObject.WhenChangeHero();
            }
        }

        #region BONE
        /// <summary>
        /// Returns null when there is no SkeletonAnimator and, unlike the properties below, logs
        /// nothing if the bone is missing.
        /// </summary>
        public Spine.Bone HeadBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("dau");
                    return bone;
                }
                return null;
            }
        }

        /// <summary>
        /// Tries "sword2" first and falls back to "sword_02", logging an error only when neither
        /// exists.
        /// </summary>
        public Spine.Bone SwordBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("sword2");
                    if (bone == null)
                        bone = skeletonAnimator.skeleton.FindBone("sword_02");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone sword"));

                    return bone;
                }

                return null;
            }
        }

        /// <summary>
        /// The remaining bone properties share one pattern: they return null without a
        /// SkeletonAnimator; otherwise they return the named bone, logging an error and returning
        /// null when the skeleton lacks it.
        /// </summary>
        public Spine.Bone Combo5Bone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("Normal_combo_03");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone Normal_combo_03"));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone Skill2Bone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("Dame_Skill_02");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone Dame_Skill_02 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone ShootBone1
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("Dan_Sung_1");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone Dan_Sung_1 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone JumpShootBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("JumpShoot");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone JumpShoot "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone ShootBone2
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("Dan_Sung_2");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone Dan_Sung_2 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone Combo3Demon
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("bone13");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone bone13 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone RopeBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("canroi12");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone canroi12 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone Demon2_1_4Bone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("xuctu1_4");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone xuctu1_4 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone Demon2_2_4Bone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("xuctu2_4");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone xuctu2_4 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone Demon2_3_4Bone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("xuctu3_4");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone xuctu3_4 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone ShootBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("bone_xoay2");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone bone_xoay2 "));

                    return bone;
                }
                return null;
            }
        }

        /// <summary>
        /// Looks up the same bone name as Attack2B20 below; the two differ only in their log text.
        /// </summary>
        public Spine.Bone ShootBoneMap2
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("shoot");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone shoot"));

                    return bone;
                }

                return null;
            }
        }

        public Spine.Bone BombBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("bom1");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone bom1 "));

                    return bone;
                }
                return null;
            }
        }

        /// <summary>
        /// The searched name contains an accented letter, while the log message spells it without
        /// the accent.
        /// </summary>
        public Spine.Bone HammerBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("rìu");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone riu "));

                    return bone;
                }
                return null;
            }
        }

        /// <summary>
        /// Searches for the generic name "bone", so any skeleton with a bone of that name satisfies
        /// it.
        /// </summary>
        public Spine.Bone BoneB10
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("bone");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone B10 "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone HeadShootBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("bom");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone bom "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone HookBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("moc");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone moc "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone BallSkillBone
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("ball");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone ball "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone Attack2B20
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("shoot");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone shoot "));

                    return bone;
                }
                return null;
            }
        }

        public Spine.Bone Attack2RageB20
        {
            get
            {
                if (skeletonAnimator != null)
                {
                    Spine.Bone bone = skeletonAnimator.skeleton.FindBone("eff2");

                    if (bone == null)
                        Debug.LogError(string.Format("Can't find bone eff2 "));

                    return bone;
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Caches the components once. A missing SkeletonAnimator is handled by the bone
        /// properties. A MeshRenderer and a scene object named DamageImage with an Animator must
        /// exist, or the calls below throw. SetSpeedAnimation also relies on an Animator on this
        /// object.
        /// </summary>
        void Awake()
        {
            skeletonAnimator = GetComponent<SkeletonAnimator>();
            anim = GetComponent<Animator>();
            meshRenderer = GetComponent<MeshRenderer>();
            block = new MaterialPropertyBlock();
            damageImgAnim = GameObject.Find("DamageImage").GetComponent<Animator>();
            // Applies the still-empty block so the renderer starts from its material's own values.
            meshRenderer.SetPropertyBlock(block);
            fillAlpha = Shader.PropertyToID("_FillAlpha");
            fillColor = Shader.PropertyToID("_FillColor");
        }

        private void Start()
        {
            // Subscribes in Start, so BattleManager.ins must exist by then; each speed change it
            // raises reaches SetSpeedAnimation.
            BattleManager.ins.OnSpeedAnimation += SetSpeedAnimation;
        }

        public void SetAnimation(UnitState state)
        {
            switch (state)
            {
                case UnitState.Idle:
                    break;
                case UnitState.Run:
                    break;
                case UnitState.Attack:
                    break;
                case UnitState.Jump:
                    break;
                case UnitState.JumpAttack:
                    break;
                case UnitState.End_JumpAttack:
                    break;
                case UnitState.Flash:
                    break;
            }
        }

        /// <summary>
        /// Starts a new FlashRoutine on every call. Overlapping calls run side by side, and the
        /// first to finish clears the fill for all of them.
        /// </summary>
        public void OnFlashRoutine()
        {
            StartCoroutine(FlashRoutine());
        }

        /// <summary>
        /// Coroutine flash
        /// </summary>
        IEnumerator FlashRoutine()
        {
            if (isIEnumerator)
                yield return null;

            // Raises _FillAlpha on the block only; nothing reaches the renderer until a branch
            // below calls SetPropertyBlock.
            block.SetFloat(fillAlpha, 1);

            if (type == TypeCharacter.Hero)
            {
                // Heroes flash red and also play the DamageImage animation on the shared scene
                // object, holding for 0.2 seconds.
                block.SetColor(fillColor, new Color(0.8f, 0, 0));
                meshRenderer.SetPropertyBlock(block);
                damageImgAnim.Play("DamageImage");
                yield return new WaitForSeconds(0.2f);
            }
            else if (type == TypeCharacter.Enemy)
            {
                // Enemies flash light grey, 208/255 (about 0.82) per channel, for 0.2 seconds; the
                // zero alpha belongs to the colour value, while _FillAlpha stays at 1.
                block.SetColor(fillColor, new Color(208 / 255f, 208 / 255f, 208 / 255f, 0));
                meshRenderer.SetPropertyBlock(block);
                yield return new WaitForSeconds(0.2f);
            }
            // A type that is neither Hero nor Enemy reaches this point in the same frame without
            // any colour having been applied.
            isIEnumerator = true;
            ResetFlashRoutine();

            yield return null;
        }

        /// <summary>
        /// Sets _FillAlpha back to 0 and applies it, ending any flash. Calling it directly stops
        /// the visual early, but a running FlashRoutine still resets again when its wait ends.
        /// </summary>
        public void ResetFlashRoutine()
        {
            block.SetFloat(fillAlpha, 0);
            meshRenderer.SetPropertyBlock(block);
            isIEnumerator = false;
        }

        /// <summary>
        /// Scales the Animator's playback by the value BattleManager sends; for example, 2 plays
        /// clips twice as fast and 0 freezes them.
        /// </summary>
        public void SetSpeedAnimation(float speed)
        {
            anim.speed = speed;
        }

    }
}
