/*
 * Runs the player hero in battle. It reads keyboard and virtual-joystick input, moves a 2D
 * rigidbody, and drives an Animator through sword combos, gun shots, a dash and four timed skills.
 * Damage goes to the live enemies listed by SpawnEnemyManager. Awake fills per-slot skill values
 * from Perloader, and Start turns them and the HeroDB level rows into hit points, damage, speed
 * and bullets before fetching components and priming the timers. Update handles ground checks,
 * timers, input and per-frame damage ticks, FixedUpdate sets velocity, and both do nothing while
 * isAlive is false or isCan is set. Animator state names and tags gate most actions, and
 * BattleManager receives bar, bullet, effect and outcome updates.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using BRITEVEX.DB;
using System.Collections.Generic;
using UnityEngine;


namespace BRITEVEX.Battle
{
    public class UnitHeroObject : MonoBehaviour
    {
        #region COMPONENTS

        /// <summary>
        /// Radius of the circle checked at groundCheck in Update; any collider on groundLayer
        /// inside it counts as ground.
        /// </summary>
        protected float groundCheckRadius = 0.05f;
        /// <summary>
        /// Backing field for unitState, read and written only through that property.
        /// </summary>
        private UnitState _unitState;
        protected Animator anim;
        protected VirtualJoystick joyStick;
        public Transform groundCheck;
        protected Rigidbody2D rigid;
        protected SpriteRenderer spriteRenderer;
        protected SkeletonAnimator skeletonAnimator;
        public UnitAnimation unitAnim;

        public AudioSource audioSourceAttack;
        public AudioSource audioSourceHit;
        public AudioClip hitClip;
        public AudioClip[] attackClip;
        public AudioClip appear;
        public AudioClip dieClip;
        public AudioClip attackRange;
        public AudioClip jumpAttackClip;
        public AudioClip endJumpAttackClip;
        public AudioClip flashClip;
        public AudioClip shootClip;
        public AudioClip jumpShootClip;
        public AudioClip jumpClip;
        public AudioClip reviveClip;
        public AudioClip[] skillClips;
        
        private GameObject panelSkill;

        /// <summary>
        /// Stat rows indexed by an upgrade level minus one, so every Perloader level used with this
        /// array must be 1 or more.
        /// </summary>
        public HeroDB[] herodblv;
        
        [SerializeField] protected SkeletonAnimation animLight;
        [SerializeField] private SkeletonAnimation effectShoot1;
        [SerializeField] private SkeletonAnimation effectShoot2;
        [SerializeField] private Skill2Scripts skill2;
        [SerializeField] private SkeletonAnimation skill3;

        [SerializeField] public Transform posFireShoot;
        public GameObject rageObj;

        public string AnimationName;

        protected bool isJump;

        protected bool isFlash;

        public bool isDebug;

        public bool isAlive = false;

        /// <summary>
        /// While true, Update and FixedUpdate return early and the sword and gun presses are
        /// ignored, so no movement or attack is processed.
        /// </summary>
        public bool isCan;

        [HideInInspector] public float hMove;

        public bool isFacingRight;

        public float walkSpeed;
        public float jumForce;
        public float flashForce;

        protected bool isJumpAttack;

        protected bool isDowButton;
        protected bool isUpbutton;

        public int numberSkill;
        [HideInInspector] public int numberSkillUnlock;

        #endregion

        #region WEAPON

        public bool haveWeapon2 = false;
        public bool haveFlash;
        /// <summary>
        /// Seconds the attack key has been held since the last combo step. DownAttack advances the
        /// combo when this reaches 0.3, and Update sets it to 0.75 on reaching ComboLast so a held
        /// key advances on the next frame.
        /// </summary>
        protected float timeToHoldAttack;
        protected float timewaitCombo;
        protected float timeToAttack;
        protected float timeEachAttack;
        protected float timeToJumpAttack1;
        protected float timeToJumpAttack2;
        public float timeFlash;

        /// <summary>
        /// Time.time when OnCombo8 began; Combo8Hit stops once timeToCombo8 seconds have passed.
        /// </summary>
        private float timeCombo8;

        /// <summary>
        /// Number of combo steps for this battle, 8 or 4, as chosen by RandomCombo.
        /// </summary>
        protected int comboParams;

        /// <summary>
        /// Current combo step, sent to the Animator as AttackNumber. 0 means no combo, and while it
        /// is above 0 FixedUpdate cuts walking to a tenth.
        /// </summary>
        protected int comboIndex;


        protected float resetTimer;


        protected int comboNumber;

        protected Collider2D groundCollider;
        public LayerMask groundLayer;
        public bool isGround;

        public float currenthitPoint;
        public float maxhitPoint;

        public float currentExp;
        public float maxExp;

        /// <summary>
        /// Set by OnCombo8; while true, Update calls Combo8Hit every frame.
        /// </summary>
        private bool isCombo8;

        /// <summary>
        /// True for the sword and false for the gun. It sets the weight of Animator layer 1 and
        /// picks which jump attack Update runs.
        /// </summary>
        protected bool isWeapon1 = true;
        protected float timePerAttack = 0.1f;
        protected float timeEachJumpAttack1 = 0.15f;
        protected float timeEachJumpAttack2 = 0.1f;
        /// <summary>
        /// Seconds between dashes; timeFlash counts up toward it.
        /// </summary>
        public float timePerFlash = 3f;
        private float timeToCombo8 = 0.55f;

        protected float timeRate = 0.25f;

        #endregion

        #region SKILL

        /// <summary>
        /// SKILL 1
        /// </summary>
        private float radiusEndJumpAttack = 1f;
        private float radiusCombo5Attack = 2.75f;
        /// <summary>
        /// The Skill 1 channel lasts timeEndSkill1 seconds and hits every timeEachSkill1 seconds
        /// within radiusSkill1 horizontally; speedSkill1 is not read in this class.
        /// </summary>
        private float timeEndSkill1 = 5f;
        private float timeEachSkill1 = 0.25f;
        private float radiusSkill1 = 3.5f;
        private float speedSkill1 = 2f;
        public float timetoSkill1;
        public float timeSkill1;
        /// <summary>
        /// Seconds since the Skill 1 channel began; reset to 0 when the channel ends.
        /// </summary>
        private float timeRealTimeSkill1;
        /// <summary>
        /// Seconds since the last Skill 1 damage tick.
        /// </summary>
        private float _timeEachSkill1;
        protected bool isSkill1;

        private bool isSkill2_1;

        /// <summary>
        ///  SKILL    2
        /// </summary>
        public float timetoSkill2 = 32f;

        protected bool isSkill2;
        public float timeSkill2;

        private float radiusSkill3 = 6f;

        public float timetoSkill3 = 30f;
        protected bool isSkill3;

        public float timeSkill3;

        public float timetoSkill4 = 120f;

        protected bool isSkill4;
        public float timeSkill4;

        /// <summary>
        /// True during the Skill 1 damage channel, from OnMakeDamageSkill1 until Update sees
        /// timeEndSkill1 pass.
        /// </summary>
        private bool isSkill1_2;

        #endregion

        #region BULLET

        public float timeToAttack2;
        public float timeAttack2;

        private int damagePerShot = 20;
        public Transform posTakeBullet;
        /// <summary>
        /// Bullets left. Each shot takes one and reports the new count through
        /// BattleManager.SubBullet.
        /// </summary>
        private int currentBullet;
        private float timeShot;
        public float timeBullet;
        /// <summary>
        /// Replaced in LauchStatsHero by the HeroDB bullet count plus skill slot 11.
        /// </summary>
        private int maxBullet = 1000;
        private bool isLoadBullet;
        /// <summary>
        /// True while the gun key is held and the Animator IsShoot bool is set.
        /// </summary>
        private bool isShoot;
        /// <summary>
        /// Minimum seconds between gun shots, measured by timeShot.
        /// </summary>
        private float timeBetweenBullets = 0.25f;
        private float timeJumpBullet;

        #endregion

        #region RAGE

        [HideInInspector] public float timeToBullet = 24f;

        /// <summary>
        /// Seconds a rage lasts, measured from timeRage in Update.
        /// </summary>
        protected float timetoRage = 15f;
        /// <summary>
        /// Time.timeSinceLevelLoad at the moment rage last began.
        /// </summary>
        protected float timeRage;

        public bool isRage;

        #endregion

        #region PERCENT_STATS

        protected float damageWeapon1;
        protected float damageWeapon2;
        /// <summary>
        /// Percent chance that a hit misses, compared in TakeDamage with a random integer from 0 to
        /// 100.
        /// </summary>
        protected float defMissNumber;
        /// <summary>
        /// Fraction of each hit's damage removed, taken from skill slot 2.
        /// </summary>
        protected float defNumber;
        protected float ispercentCrit1;
        protected float ispercentCrit2;
        protected float numberBullet;

        protected float runSpeed;
        /// <summary>
        /// Set on the first drop to a fifth of max hit points so low-health rage fires only once;
        /// nothing in this class clears it, revive included.
        /// </summary>
        private bool isRage20;

        #endregion

        #region LEVEL

        public int level = 1;
        private bool isSkill11;
        /// <summary>
        /// Set by JumpAttack so that only the first gun shot of each jump attack costs a bullet.
        /// </summary>
        private bool countBulletJumpShoot;
        /// <summary>
        /// Combo count whose positive multiples force a sword crit in IsCrit: 5 when
        /// boosterCanUse[5] is set, otherwise 10.
        /// </summary>
        private int numberComboToCrit;
        /// <summary>
        /// Set by OnRevive; after that OnDeath ends the battle instead of offering another revive.
        /// </summary>
        private bool isUseRevive;
        private bool isRandomCombo;

        #endregion


        /// <summary>
        /// Holds at most one enemy, the one hit last, because each hit clears it and then adds that
        /// enemy. The third TakeDamage argument is true when the same enemy is hit twice in a row.
        /// </summary>
        protected List<UnitEnemyObject> enemyTakeDown = new List<UnitEnemyObject>();

        #region POSTION

        /// <summary>
        /// Each position property returns the world position of a skeleton bone on unitAnim, or a
        /// fallback when that bone is missing. HeadPosition falls back to one unit above the hero,
        /// and the others fall back to the hero's own position.
        /// </summary>
        public Vector3 HeadPosition
        {
            get
            {
                if (unitAnim.HeadBone != null)
                    return unitAnim.HeadBone.GetWorldPosition(unitAnim.transform);
                return transform.position + Vector3.up;
            }
        }

        public Vector3 SwordPostion
        {
            get
            {
                if (unitAnim.SwordBone != null)
                    return unitAnim.SwordBone.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        public Vector3 Combo5Postion
        {
            get
            {
                if (unitAnim.Combo5Bone != null)
                    return unitAnim.Combo5Bone.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        public Vector3 Skill2Postion
        {
            get
            {
                if (unitAnim.Skill2Bone != null)
                    return unitAnim.Skill2Bone.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }


        public Vector3 Shoot1Postion
        {
            get
            {
                if (unitAnim.ShootBone1 != null)
                    return unitAnim.ShootBone1.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        public Vector3 JumpShoot
        {
            get
            {
                if (unitAnim.JumpShootBone != null)
                    return unitAnim.JumpShootBone.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        /// <summary>
        /// Rotation of shoot bone 1, or no rotation when the bone is missing.
        /// </summary>
        public Quaternion Shoot1Roration
        {
            get
            {
                if (unitAnim.ShootBone1 != null)
                    return unitAnim.ShootBone1.GetQuaternion();
                return Quaternion.identity;
            }
        }

        public Vector3 Shoot2Postion
        {
            get
            {
                if (unitAnim.ShootBone2 != null)
                    return unitAnim.ShootBone2.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        public Vector3 Attack1PostionDemon2
        {
            get
            {
                if (unitAnim.Demon2_1_4Bone != null)
                    return unitAnim.Demon2_1_4Bone.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        public Vector3 Attack2PostionDemon2
        {
            get
            {
                if (unitAnim.Demon2_2_4Bone != null)
                    return unitAnim.Demon2_2_4Bone.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        public Vector3 Attack3PostionDemon2
        {
            get
            {
                if (unitAnim.Demon2_3_4Bone != null)
                    return unitAnim.Demon2_3_4Bone.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        public Vector3 Skill1Ball
        {
            get
            {
                if (unitAnim.BallSkillBone != null)
                    return unitAnim.BallSkillBone.GetWorldPosition(unitAnim.transform);
                return transform.position;
            }
        }

        #endregion

        public bool IsDead { get; set; }

        /// <summary>
        /// Rage adds 70 percent, so a base of 100 becomes 170 while isRage is set.
        /// </summary>
        float totalDamageWeapon1
        {
            get
            {
                if (isRage)
                    return damageWeapon1 + damageWeapon1 * 0.7f;
                else
                    return damageWeapon1;
            }
        }

        protected float DamageWeapon1
        {
            get { return totalDamageWeapon1; }
        }

        float totalDamageWeapon2
        {
            get
            {
                if (isRage)
                    return damageWeapon2 + damageWeapon2 * 0.7f;
                else
                    return damageWeapon2;
            }
        }

        float DamageWeapon2
        {
            get { return totalDamageWeapon2; }
        }

        private float DamegeSkill1Modified;
        private float DamegeSkill2Modified;
        private float DamegeSkill3Modified;
        private float DamegeCombo4Modified = 0.02f;
        private float DamegeCombo6Modified = 0.03f;
        private float DamegeCombo5Modified = 0.02f;

        /// <summary>
        /// Combo and skill damage is the rage-adjusted DamageWeapon1 plus a percentage of the
        /// unboosted base. With a base of 100 in rage, DamageCombo4 is 170 + 100 × 0.02 = 172.
        /// </summary>
        float DamageCombo4
        {
            get { return DamageWeapon1 + damageWeapon1 * DamegeCombo4Modified; }
        }

        float DamageCombo6
        {
            get { return DamageWeapon1 + damageWeapon1 * DamegeCombo6Modified; }
        }

        float DamageCombo5
        {
            get { return DamageWeapon1 + damageWeapon1 * DamegeCombo5Modified; }
        }

        /// <summary>
        /// A fifth of DamageWeapon1 per tick of the Skill 1 channel, which hits many times while it
        /// lasts.
        /// </summary>
        protected float DamageSkill1
        {
            get { return DamageWeapon1 * 0.2f; }
        }

        protected float DamageSkill2
        {
            get { return DamageWeapon1 + damageWeapon1 * DamegeSkill2Modified; }
        }

        float DamageSkill3
        {
            get { return DamageWeapon1 + damageWeapon1 * DamegeSkill3Modified; }
        }

        /// <summary>
        /// Setting the state stores it and plays the matching animation on unitAnim. The switch
        /// leaves Attack without a call of its own, but the SetAnimation call after the switch runs
        /// for every value.
        /// </summary>
        public UnitState unitState
        {
            get
            {
                return _unitState;
            }
            set
            {
                _unitState = value;
                switch (value)
                {
                    case UnitState.Idle:
                        unitAnim.SetAnimation(UnitState.Idle);
                        break;

                    case UnitState.Run:
                        unitAnim.SetAnimation(UnitState.Run);
                        break;

                    case UnitState.Attack:
                        break;

                    case UnitState.Jump:
                        unitAnim.SetAnimation(UnitState.Jump);
                        break;

                    case UnitState.JumpAttack:
                        unitAnim.SetAnimation(UnitState.JumpAttack);
                        break;

                    case UnitState.End_JumpAttack:
                        unitAnim.SetAnimation(UnitState.End_JumpAttack);
                        break;

                    case UnitState.Flash:
                        unitAnim.SetAnimation(UnitState.Flash);
                        break;
                }

                unitAnim.SetAnimation(_unitState);
            }
        }

        #region LAUNCH_SKILL

        /// <summary>
        /// Value of each upgraded skill slot, 17 slots in all, filled in Awake before Start reads
        /// them.
        /// </summary>
        protected int[] valueSkill;

        /// <summary>
        /// Awake runs before any Start, so valueSkill is filled by the time LauchStatsHero reads
        /// it.
        /// </summary>
        void Awake()
        {
            LauchSkill();
        }

        /// <summary>
        /// The order matters. LauchStatsHero sets maxBullet before OnGetComponent reaches
        /// LauchHero, which fills the magazine from it, and the components fetched there are used
        /// by every later frame.
        /// </summary>
        void Start()
        {
            LauchStatsHero();
            OnGetComponent();

            Perloader.ins.OnRankUp.AddListener(SpawnRankUp);
        }

        /// <summary>
        /// For each skill slot, reads ValueSkill at the saved level minus one, so levels 0 and 1
        /// both read index 0. Hero 0 uses SkillLevel, hero 1 uses SkillLevelHero2, and any other
        /// hero index leaves every slot at 0.
        /// </summary>
        void LauchSkill()
        {
            valueSkill = new int[17];

            if (Perloader.ins.indexHero == 0)
            {
                for (int i = 0; i < Perloader.ins.skillInfomations.Count; i++)
                {
                    valueSkill[i] = Perloader.ins.skillInfomations[i].ValueSkill[Perloader.ins.SkillLevel[i] > 0 ? Perloader.ins.SkillLevel[i] -1 : Perloader.ins.SkillLevel[i]];
                }
            }
            else if (Perloader.ins.indexHero == 1)
            {
                for (int i = 0; i < Perloader.ins.skillInfomations.Count; i++)
                {
                    valueSkill[i] = Perloader.ins.skillInfomations[i].ValueSkill[Perloader.ins.SkillLevelHero2[i] > 0 ? Perloader.ins.SkillLevelHero2[i] - 1 : Perloader.ins.SkillLevelHero2[i]];
                }
            }
        }

        /// <summary>
        /// Each later check overrides the earlier ones, so a nonzero SkillLevel at slot 16 gives 4
        /// even when slots 4 and 9 are 0. Only SkillLevel is read, whichever hero is chosen.
        /// </summary>
        public virtual void GetNumberSkillUnclock()
        {
            numberSkillUnlock = 1;
            if (Perloader.ins.SkillLevel[4] > 0)
            {
                numberSkillUnlock = 2;
            }

            if (Perloader.ins.SkillLevel[9] > 0)
            {
                numberSkillUnlock = 3;
            }

            if (Perloader.ins.SkillLevel[16] > 0)
            {
                numberSkillUnlock = 4;
            }
        }

        /// <summary>
        /// Stats come from the HeroDB row for each upgrade level and are then scaled, in order, by
        /// skill slots and boosters. Health 100 with slot 1 at 20 gives 120. Weapon 1 damage 100
        /// with slot 5 at 10 gives 110, and boosterCanUse[2] then adds 30 percent of that, for 143.
        /// </summary>
        public void LauchStatsHero()
        {
            level = Perloader.ins.level;
            maxhitPoint = herodblv[Perloader.ins.levelHealth - 1].health;
            maxhitPoint += maxhitPoint * (valueSkill[1] / 100f);
            currenthitPoint = maxhitPoint;
            maxExp = BRITEVEX.Contans.CONSTANTS.ExpLevel[level - 1];
            currentExp = Perloader.ins.Exp;
            damageWeapon1 = herodblv[Perloader.ins.levelWeapon1 - 1].damage;
            damageWeapon1 += damageWeapon1 * (valueSkill[5] / 100f);
            damageWeapon1 += LevelManager.ins.boosterCanUse[2] ? damageWeapon1 * 0.3f : 0;

            damageWeapon2 = herodblv[Perloader.ins.levelWeapon2 - 1].damage2;
            damageWeapon2 += damageWeapon2 * (valueSkill[6] / 100f);
            // MoveSpeed converts the row's speed value, and boosterCanUse[4] then adds 30 percent.
            runSpeed = (herodblv[Perloader.ins.levelSpeed - 1].moveSpeed).MoveSpeed();
            runSpeed += LevelManager.ins.boosterCanUse[4] ? runSpeed * 0.3f : 0;
            ispercentCrit1 = herodblv[Perloader.ins.levelWeapon1 - 1].isCrit1;
            ispercentCrit2 = herodblv[Perloader.ins.levelWeapon2 - 1].isCrit2;
            maxBullet = (int)herodblv[Perloader.ins.levelWeapon2 - 1].bullet;
            maxBullet += (valueSkill[11]);

            defMissNumber = herodblv[Perloader.ins.levelArmor - 1].isDef;
            defMissNumber += defMissNumber * (valueSkill[2] / 100f);
            // Slot 2 is used twice. It raises the miss chance by that percent of itself, and it
            // becomes the damage fraction removed: 20 means 20 percent less damage.
            defNumber = valueSkill[2] / 100f;

            // Slot 7 adds to all three skill modifiers on top of each skill's own slot.
            DamegeSkill1Modified += (valueSkill[0] + valueSkill[7]) / 100f;
            DamegeSkill2Modified += (valueSkill[4] + valueSkill[7]) / 100f;
            DamegeSkill3Modified += (valueSkill[9] + valueSkill[7]) / 100f;

            numberComboToCrit = LevelManager.ins.boosterCanUse[5] ? 5 : 10;

            // Each skill's base share adds to its slot and Veil of Discord bonuses above.
            DamegeSkill1Modified += 0.1f;
            DamegeSkill2Modified += 0.15f;
            DamegeSkill3Modified += 0.2f;
        }

        /// <summary>
        /// Fetches parts from the children and the scene, then picks the combo style and primes the
        /// timers. RandomCombo needs anim, so the fetch comes first.
        /// </summary>
        private void OnGetComponent()
        {
            anim = GetComponentInChildren<Animator>();
            rigid = GetComponent<Rigidbody2D>();
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            skeletonAnimator = GetComponentInChildren<SkeletonAnimator>();
            unitAnim = GetComponentInChildren<UnitAnimation>();
            joyStick = FindObjectOfType<VirtualJoystick>();

            RandomCombo();

            LauchHero();
        }

        /// <summary>
        /// Skill timers count up, and a skill is ready once its timer reaches timetoSkillN.
        /// Starting each timer at its cooldown makes every skill usable at once. Slot 15 (Octarine
        /// Core) shortens every skill's cooldown by that percentage.
        /// </summary>
        public virtual void LauchHero()
        {
            // A 30 second cooldown with slot 15 at 10 becomes 27, while the timer starts at 30 and
            // is already past it.
            timeSkill1 = timetoSkill1;
            timetoSkill1 -= timetoSkill1 * (valueSkill[15] / 100f);
            timeSkill2 = timetoSkill2;
            timetoSkill2 -= timetoSkill2 * (valueSkill[15] / 100f);
            timeSkill3 = timetoSkill3;
            timetoSkill3 -= timetoSkill3 * (valueSkill[15] / 100f);
            timeSkill4 = timetoSkill4;
            timetoSkill4 -= timetoSkill4 * (valueSkill[15] / 100f);

            timeFlash = timePerFlash;

            // Starts with a full magazine and shows the count through BattleManager.
            currentBullet = maxBullet;
            BattleManager.ins.SubBullet(currentBullet);
        }

        #endregion

        /// <summary>
        /// Does nothing while Tutorials[2] is 0, and only clears the combo while dead. Otherwise it
        /// updates ground state, gravity and timers, reads keys, runs the hold, jump-attack, combo
        /// 8 and Skill 1 ticks, ends rage, and clamps the hero to the screen.
        /// </summary>
        void Update()
        {
            if (Perloader.ins.Tutorials[2] == 0)
                return;
            if (!isAlive)
            {
                // Keeps the combo at step 0 every frame while the hero is dead.
                anim.SetInteger("AttackNumber", 0);
                anim.SetTrigger("ResetCombo");
                return;
            }

            if (isCan)
            {
                return;
            }

            // Ground is any collider on groundLayer within groundCheckRadius of groundCheck.
            // Landing also clears isJumpAttack, so another jump attack is allowed.
            groundCollider = Physics2D.OverlapCircle(new Vector2(groundCheck.position.x, groundCheck.position.y), groundCheckRadius, (int)groundLayer);
            if (groundCollider != null)
            {
                if (isJumpAttack)
                {
                    isJumpAttack = false;
                }
                isGround = true;
            }
            else
            {
                isGround = false;
            }

            // Layer 1 carries the gun states checked elsewhere, such as War_Jump_Gun, so it gets
            // full weight only while the gun is chosen.
            if (isWeapon1)
            {
                anim.SetLayerWeight(1, 0);
            }
            else
            {
                anim.SetLayerWeight(1, 1f);
            }

            anim.SetBool("IsGround", isGround);

            // While airborne, gravity is doubled when rising and quadrupled when falling; on the
            // ground it is 1.
            if (isGround == false)
            {
                if (rigid.velocity.y > 0)
                {
                    rigid.gravityScale = 2f;
                }
                else
                {
                    rigid.gravityScale = 4f;
                }
            }
            else
            {
                rigid.gravityScale = 1f;
            }

            // Every cooldown counts up in seconds and is compared with its own limit where it is
            // used.
            timeToAttack += Time.deltaTime;
            timeFlash += Time.deltaTime;
            timeToJumpAttack1 += Time.deltaTime;
            timeToJumpAttack2 += Time.deltaTime;
            timeSkill1 += Time.deltaTime;
            timeSkill2 += Time.deltaTime;
            timeSkill3 += Time.deltaTime;
            timeSkill4 += Time.deltaTime;
            timeShot += Time.deltaTime;
            timeJumpBullet += Time.deltaTime;

            // Keyboard input: the Jump button, B for the dash, and L press and release for the
            // sword.
            if (Input.GetButtonDown("Jump"))
            {
                OnJump();
            }

            if (Input.GetKeyDown(KeyCode.B))
            {
                OnFlash();
            }

            if (Input.GetKeyDown(KeyCode.L))
            {
                OnDownAttack();
            }

            if (Input.GetKeyUp(KeyCode.L))
            {
                OnUpAttack();
            }

            // While L is held, DownAttack advances the combo on its hold timer.
            if (isDowButton)
            {
                DownAttack();
            }

            // During the dash the rest of Update is skipped. Combo 8 ticks, the Skill 1 channel,
            // rage expiry and the screen clamp all wait until the dash ends.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }

            // Sword jump attack: every timeEachJumpAttack1 seconds in that state, deals half of
            // DamageWeapon1 in a 2 by 2 box.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("JumpAttack"))
            {
                if (isWeapon1 && timeToJumpAttack1 >= timeEachJumpAttack1)
                {
                    LauchAttack((DamageWeapon1) / 2, 2f, 2f);
                    timeToJumpAttack1 = 0f;
                }
            }

            // Gun jump attack on layer 1 fires every timeEachJumpAttack2 seconds. Only the first
            // shot of each jump costs a bullet, because countBulletJumpShoot is cleared after it.
            if (anim.GetCurrentAnimatorStateInfo(1).IsName("JumpAttack"))
            {
                if (!isWeapon1 && timeToJumpAttack2 >= timeEachJumpAttack2)
                {
                    if (countBulletJumpShoot)
                    {
                        currentBullet--;
                        BattleManager.ins.SubBullet(currentBullet);
                        countBulletJumpShoot = false;
                    }
                    timeToJumpAttack2 = 0f;
                    ShootInJump();
                }
            }

            if (isCombo8)
            {
                Combo8Hit();
            }

            // The channel ends after timeEndSkill1 seconds, and the return there skips the rest of
            // this frame.
            if (isSkill1_2)
            {
                timeRealTimeSkill1 += Time.deltaTime;
                if (timeRealTimeSkill1 >= timeEndSkill1)
                {
                    isSkill1 = false;
                    isSkill1_2 = false;
                    anim.SetTrigger("ResetSkill");
                    timeRealTimeSkill1 = 0f;
                    return;
                }
                else
                {
                    Skill1();
                }
            }

            // After a release, the combo resets unless a new press comes within 0.25 seconds;
            // OnDownAttack clears isUpbutton to cancel the reset.
            if (isUpbutton && Time.time - timeEachAttack > 0.25f)
            {
                isUpbutton = false;
                comboIndex = 0;
                anim.SetInteger("AttackNumber", comboIndex);
                anim.SetTrigger("ResetCombo");
                Debug.Log("test Up button");
            }

            // Reaching ComboLast mid-combo resets the step and sets the hold timer past 0.3, so a
            // held key starts a new combo on the next DownAttack.
            if (comboIndex < comboParams && comboIndex > 0)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("ComboLast"))
                {
                    comboIndex = 0;
                    anim.SetInteger("AttackNumber", comboIndex);
                    timeToHoldAttack = 0.75f;
                }
            
            }

            // Rage ends timetoRage seconds after OnRage, and its effects are hidden.
            if (isRage)
            {
                if (Time.timeSinceLevelLoad - timeRage > timetoRage)
                {
                    isRage = false;
                    if(rageObj != null)
                        rageObj.SetActive(false);
                    BattleManager.ins.OnOffBackGroundRage(false);
                }
            }

            // Keeps the hero within 5 units left or right of the camera and between heights -2 and
            // 3.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x - 5f, Camera.main.transform.position.x + 5f), Mathf.Clamp(transform.position.y, -2f, 3f), transform.position.z);
        }

        /// <summary>
        /// Applies dash, jump and walk velocities. It does nothing during skills, skill-tagged
        /// states or ComboLast, so the hero keeps whatever velocity FixMoveWhenUseSkill left.
        /// </summary>
        void FixedUpdate()
        {
            if (Perloader.ins.Tutorials[2] == 0)
                return;
            if (!isAlive)
            {
                return;
            }
            if (isCan)
            {
                return;
            }

            if (isSkill1 || isSkill2 || isSkill3 || isSkill4)
            {
                return;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill") || anim.GetCurrentAnimatorStateInfo(0).IsName("ComboLast"))
            {
                return;
            }

            // Once the Flash state plays, the flag is cleared and the dash slows by 14 × runSpeed
            // × deltaTime each step. Subtracting a vector whose y is the current vertical velocity
            // also sets vertical velocity to 0. Every enemy other than type T1 within 0.25 units
            // takes a fifth of DamageWeapon1 on each such step.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Flash") || anim.GetCurrentAnimatorStateInfo(1).IsName("Flash"))
            {
                isFlash = false;
                anim.SetBool("Flash", isFlash);
                rigid.velocity -= new Vector2((isFacingRight ? runSpeed * 14f * Time.deltaTime : -(runSpeed * 14f) * Time.deltaTime), rigid.velocity.y);
                List<UnitEnemyObject> enemiesToTakeDamage = SpawnEnemyManager.ins.GetEnemyAlive();
                for (int i = 0; i < enemiesToTakeDamage.Count; i++)
                {
                    if (enemiesToTakeDamage[i].nameEnemy != BRITEVEX.Contans.CONSTANTS.EnemyName.T1)
                    {
                        if (Vector3.Distance(transform.position, enemiesToTakeDamage[i].transform.position) < 0.25f)
                        {
                            enemiesToTakeDamage[i].HitDownDamage(DamageWeapon1 / 5f);
                        }
                    }
                }
                return;
            }

            // The jump request stays set until the Jump state begins, so jumForce is applied again
            // on each step until then.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(1).IsName("Jump"))
            {
                isJump = false;
                anim.SetBool("Jump", isJump);
            }

            // Only the sign of the joystick's horizontal input is used; the keyboard does not move
            // the hero.
            OnMove(joyStick.InputDirection.x);

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Appear"))
            {
                return;
            }

            // While landing from a jump attack the hero may turn but not walk.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("End_JumpAttack"))
            {
                if (hMove < 0 && isFacingRight)
                {
                    Flip();
                }
                else if (hMove > 0 && !isFacingRight)
                {
                    Flip();
                }
                return;
            }

            if (isJump)
            {
                rigid.velocity = new Vector2(rigid.velocity.x, jumForce);
                anim.SetBool("Jump", isJump);
                comboIndex = 0;
            }

            // Dash start: the Animator gets the flag, and horizontal speed is set to 7 × runSpeed
            // in the facing direction.
            if (isFlash)
            {
                anim.SetFloat("Speed", 0f);
                anim.SetBool("Flash", isFlash);
                rigid.velocity = new Vector2((isFacingRight ? runSpeed * 7f : -(runSpeed * 7f)), rigid.velocity.y);
                return;
            }

            if (hMove < 0 && isFacingRight)
            {
                Flip();
            }
            else if (hMove > 0 && !isFacingRight)
            {
                Flip();
            }

            anim.SetFloat("Speed", Mathf.Abs(hMove));
            // During a combo, walking speed drops to a tenth of runSpeed.
            if (comboIndex <= 0)
            {
                rigid.velocity = new Vector2(hMove * runSpeed, rigid.velocity.y);
            }
            else
            {
                rigid.velocity = new Vector2(hMove * (runSpeed * 0.1f), rigid.velocity.y);
            }
        }


        /// <summary>
        /// Until this sets isAlive, Update and FixedUpdate do only their dead-state work.
        /// </summary>
        public void OnAppear()
        {
            CameraExtension.Shake(Camera.main, CameraShake.Types.LOW, CameraShake.TypesAxis.All);
            PlaySoundAttack(appear);
            isAlive = true;
        }


        /// <summary>
        /// Flips the sprite when there is a SpriteRenderer. Otherwise it flips the Spine skeleton
        /// and the light skeleton, and flips the two shot effects the opposite way.
        /// </summary>
        public virtual void Flip()
        {
            isFacingRight = !isFacingRight;

            if (spriteRenderer != null)
            {
                spriteRenderer.flipX = isFacingRight;
            }
            else if (skeletonAnimator != null)
            {
                skeletonAnimator.skeleton.flipX = isFacingRight;
                animLight.skeleton.flipX = isFacingRight;
                if (effectShoot1 != null && effectShoot2 != null)
                {
                    effectShoot1.skeleton.flipX = !isFacingRight;
                    effectShoot2.skeleton.flipX = !isFacingRight;
                }
            }
        }

        /// <summary>
        /// Allowed only once until the ground check clears isJumpAttack. It launches upward again,
        /// arms the one-bullet cost for a gun jump attack, restarts its shot timer, and hides the
        /// rage effect until EndJumpAttack shows it again.
        /// </summary>
        public virtual void JumpAttack()
        {
            if (!isAlive)
            {
                return;
            }

            if (isJumpAttack == true)
            {
                return;
            }

            rigid.velocity = new Vector2(rigid.velocity.x, jumForce);
            isJumpAttack = true;
            countBulletJumpShoot = true;
            timeToJumpAttack2 = 0;
            if (isWeapon1)
            {
                PlaySoundAttack(jumpAttackClip);
            }
            else
            {
                PlaySoundAttack(jumpShootClip);
            }
            anim.SetTrigger("AttackJump");
            if (rageObj != null)
            {
                rageObj.SetActive(false);
            }
        }

        //<summary>
        //Move left or right
        //</summary>

        public void OnMove(float h)
        {
            if (isFlash)
            {
                return;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }

            // Input is reduced to its sign, so any joystick tilt gives full speed; during a dash
            // the previous direction is kept.
            if (h > 0)
            {
                hMove = 1f;
            }
            else if (h < 0)
            {
                hMove = -1;
            }
            else
            {
                hMove = 0;
            }
        }

        /// <summary>
        /// Only sets a request, and FixedUpdate applies the jump. It is blocked during any skill
        /// and while airborne.
        /// </summary>
        public void OnJump()
        {
            if (!isAlive)
            {
                return;
            }

            if (isSkill1 || isSkill2 || isSkill3 || isSkill4 || isSkill2_1)
            {
                return;
            }

            if (isGround == true)
            {
                isJump = true;
                PlaySoundAttack(jumpClip);
            }
        }


        //<summary>
        //Flash button
        //</summary>

        public void OnFlash()
        {
            if (!isAlive)
            {
                return;
            }

            if (isSkill1 || isSkill2 || isSkill3 || isSkill4 || isSkill2_1)
            {
                return;
            }

            // No dash during a combo, an Attack-tagged state or a jump attack. When a dash is
            // allowed, timeFlash restarts and FixedUpdate performs the dash.
            if(comboIndex > 0)
            {
                return;
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                return;
            }

            if (isJumpAttack)
            {
                return;
            }

            if (timeFlash >= timePerFlash)
            {            
                isFlash = true;
                timeFlash = 0f;
                PlaySoundAttack(flashClip);
                BattleManager.ins.OnFlash();
            }
        }

        /// <summary>
        /// On a sword press, switches to the sword and then, at most once per timePerAttack
        /// seconds, either starts a jump attack in the air or advances the combo. With comboParams
        /// 4, presses send 1, 2, 3 and 4 to the Animator; after the 4 the index returns to 0, so
        /// the next press sends 1 again.
        /// </summary>
        public virtual void OnDownAttack()
        {
            if (isCan)
            {
                return;
            }
            if (!isWeapon1)
            {
                isWeapon1 = true;
            }

            if (timeToAttack >= timePerAttack)
            {


                timeToAttack = 0f;

                isDowButton = true;

                if (isUpbutton)
                {
                    isUpbutton = false;
                }

                if (!isGround)
                {
                    JumpAttack();
                    return;
                }

                if (comboIndex < comboParams)
                {
                    comboIndex++;
                    anim.SetInteger("AttackNumber", comboIndex);
                    resetTimer = 0f;
                    if (comboIndex == comboParams)
                    {
                        comboIndex = 0;
                    }
                }
            }
          

        }

        /// <summary>
        /// On release, records the time and restarts the Animator combo so that Update can drop the
        /// combo 0.25 seconds later.
        /// </summary>
        public virtual void OnUpAttack()
        {

            if (isDowButton)
            {

                isUpbutton = true;

                isDowButton = false;

                timeToHoldAttack = 0f;

                anim.SetTrigger("ResetCombo");

                timeEachAttack = Time.time;
            }
        }

        /// <summary>
        /// While the key is held, advances one step every 0.3 seconds, but only outside Attack and
        /// Skill states, so no step is queued while a swing plays.
        /// </summary>
        public virtual void DownAttack()
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill") || anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                return;
            }

            timeToHoldAttack += Time.deltaTime;

            if (comboIndex < comboParams && timeToHoldAttack >= 0.3f)
            {
                comboIndex++;
                anim.SetInteger("AttackNumber", comboIndex);
                resetTimer = 0f;
                timeToHoldAttack = 0f;
            }
        }

        /// <summary>
        /// Ignored while dead or in a Skill-tagged state. A miss roll comes first, then the damage
        /// is cut by defNumber: 100 with defNumber 0.2 removes 80, and hit points stop at 0.
        /// Falling to a fifth of max starts rage once. The number shown is the incoming amount,
        /// rounded, before the cut.
        /// </summary>
        public void TakeDamage(float amount, bool critical = false)
        {
            if (!isAlive)
            {
                return;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
            {
                return;
            }

            // Random.Range(0, 101) gives integers from 0 to 100, so defMissNumber 10 misses on 10
            // of the 101 outcomes.
            if (Random.Range(0, 101) < defMissNumber)
            {
                CombatTextManager.ins.Show("Miss", 32, critical ? Color.red : Color.yellow, new Vector3(transform.position.x + Random.Range(-0.25f, 0.25f), transform.position.y + Random.Range(1.25f, 2f), 0f), BRITEVEX.Contans.CONSTANTS.TwoY, 0.75f);
                return;
            }

            if (currenthitPoint > amount - (amount * defNumber))
            {
                currenthitPoint -= (amount - (amount * defNumber));
            }
            else
            {
                currenthitPoint = 0f;
            }

            BattleManager.ins.BarHitPoint();
            if (currenthitPoint <= maxhitPoint / 5f)
            {
                if (!isRage20)
                {
                    OnRage();
                    isRage20 = true;
                }
            }

            CombatTextManager.ins.ShowImageHero(Mathf.RoundToInt(amount), new Vector3(transform.position.x + Random.Range(-0.25f, 0.25f), transform.position.y + Random.Range(1.25f, 2f), 0f), BRITEVEX.Contans.CONSTANTS.TwoY, 0.75f);
            unitAnim.OnFlashRoutine();
            // The hit reaction plays only from a state tagged Idel.
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Idel"))
            {
                anim.SetTrigger("BeHit");
            }
            animLight.AnimationState.SetAnimation(0, AnimationName, false);
            PlaySoundHit(hitClip);

            if (currenthitPoint <= 0f)
            {
                Die();
            }
        }

        /// <summary>
        /// Starts or restarts rage, which raises weapon damage by 70 percent until Update sees
        /// timetoRage seconds pass.
        /// </summary>
        public void OnRage()
        {
            timeRage = Time.timeSinceLevelLoad;
            isRage = true;
            BattleManager.ins.OnOffBackGroundRage(true);
            if(rageObj !=null)
                rageObj.SetActive(true);
        }

        //<summary>
        //Event death this char OnDie
        //</summary>
        public virtual void Die()
        {
            // Hides the gun layer, sets BattleManager animation speed to 0.2, and clears isAlive,
            // so Update only keeps the combo cleared and FixedUpdate stops.
            anim.SetLayerWeight(1, 0);
            BattleManager.ins.SpeedAnimation(0.2f);
            anim.SetTrigger("Dead");
            isAlive = false;
            PlaySoundHit(dieClip);
            Debug.Log("Test Die");
            if (rageObj != null)
            {
                rageObj.SetActive(false);
            }
        }

        /// <summary>
        /// The first death offers a revive through BattleManager; once a revive has been used, the
        /// battle is lost.
        /// </summary>
        public void OnDeath()
        {
            if (isUseRevive)
            {
                ReallyDeath();
            }
            else
            {
                BattleManager.ins.OnRevive();
            }
        }

        /// <summary>
        /// Brings the hero back through the Appear state with 30 percent hit points when isGold is
        /// set, otherwise 50. isUseRevive makes the next death final.
        /// </summary>
        public void OnRevive(bool isGold)
        {
            BattleManager.ins.SpeedAnimation(1f);
            anim.Play("Appear");
            if (isGold)
            {
                currenthitPoint = maxhitPoint * 0.3f;
            }
            else
            {
                currenthitPoint = maxhitPoint * 0.5f;
            }
            isUseRevive = true;
            BattleManager.ins.BarHitPoint();
            isAlive = true;
            PlaySoundAttack(reviveClip);
        }

        public void ReallyDeath()
        {
            BattleManager.ins.DestroyGameObject(this.gameObject);
            BattleManager.ins.Lose();
        }

        /// <summary>
        /// Fetches unitAnim again, so this works even before OnGetComponent has run.
        /// </summary>
        public void SetSpeedAnimation(float speed)
        {
            unitAnim = GetComponentInChildren<UnitAnimation>();
            unitAnim.SetSpeedAnimation(speed);
        }

        /// <summary>
        /// Hits each enemy within 0.75 units of the hero, then each other enemy collider in an x by
        /// y box at the sword bone. The first list keeps one enemy from being hit by both passes.
        /// Each hit rolls IsCrit separately, and a crit adds 40 percent, so 100 becomes 140.
        /// </summary>
        public virtual void LauchAttack(float damage, float x, float y)
        {
            List<UnitEnemyObject> enemiesToTakeDane = new List<UnitEnemyObject>();
            List<UnitEnemyObject> enemies = SpawnEnemyManager.ins.GetEnemyAlive();
            for (int i = 0; i < enemies.Count; i++)
            {
                if (Vector3.Distance(transform.position, enemies[i].transform.position) < 0.75f)
                {
                    bool critical = IsCrit();
                    float hitDamage = critical ? damage + damage * 0.4f : damage;
                    enemies[i].TakeDamage(hitDamage, critical, enemyTakeDown.Contains(enemies[i]), false);
                    enemyTakeDown.Clear();
                    enemyTakeDown.Add(enemies[i]);
                    enemiesToTakeDane.Add(enemies[i]);
                }
            }

            // Only the Enemy layer is checked, with the box at angle 0.
            Collider2D[] hitEnemies = Physics2D.OverlapBoxAll(SwordPostion, new Vector2(x, y), 0, LayerMask.GetMask("Enemy"));
            if (hitEnemies.Length > 0)
            {
                foreach (Collider2D col in hitEnemies)
                {
                    UnitEnemyObject enemy = col.GetComponent<UnitEnemyObject>();
                    if (enemiesToTakeDane.Contains(enemy))
                    {
                        continue;
                    }
                    bool critical = IsCrit();
                    float hitDamage = critical ? damage + damage * 0.4f : damage;
                    enemy.TakeDamage(hitDamage, critical, enemyTakeDown.Contains(enemy), false);
                    enemyTakeDown.Clear();
                    enemyTakeDown.Add(enemy);
                }
            }
        }

        /// <summary>
        /// Hits every enemy within radiusCombo5Attack of a point two halfOneX steps ahead of the
        /// hero, using DamageCombo6 and the same 40 percent crit.
        /// </summary>
        public void AttackCombo5()
        {
            CameraExtension.Shake(Camera.main, CameraShake.Types.LOW, CameraShake.TypesAxis.All);
            List<UnitEnemyObject> enemies = SpawnEnemyManager.ins.GetEnemyAlive();
            PlaySoundAttack(attackRange);
            for (int i = 0; i < enemies.Count; i++)
            {
                if (Vector3.Distance(transform.position + (isFacingRight ? BRITEVEX.Contans.CONSTANTS.halfOneX * 2f : -BRITEVEX.Contans.CONSTANTS.halfOneX * 2f), enemies[i].transform.position) < radiusCombo5Attack)
                {
                    bool critical = IsCrit();
                    float hitDamage;
                    if (critical)
                    {
                        hitDamage = DamageCombo6 + DamageCombo6 * 0.4f;
                    }
                    else
                    {
                        hitDamage = DamageCombo6;
                    }
                    enemies[i].TakeDamage(hitDamage, critical, enemyTakeDown.Contains(enemies[i]), false);
                    enemyTakeDown.Clear();
                    enemyTakeDown.Add(enemies[i]);
                }
            }
        }

        /// <summary>
        /// Opens a timeToCombo8 window during which Update hits enemies every frame.
        /// </summary>
        public void OnCombo8()
        {
            isCombo8 = true;
            timeCombo8 = Time.time;
            PlaySoundAttack(attackClip[3]);
            Debug.Log("test combo 8");
        }

        /// <summary>
        /// Each call hits every enemy in a 0.5 by 1 box at the Combo5 bone for a quarter of
        /// DamageWeapon1, without crits. The total damage therefore depends on how many frames fall
        /// in the window.
        /// </summary>
        private void Combo8Hit()
        {
            Collider2D[] hitEnemies = Physics2D.OverlapBoxAll(Combo5Postion, new Vector2(0.5f, 1f), 0, LayerMask.GetMask("Enemy"));
            if (hitEnemies.Length > 0)
            {
                foreach (Collider2D col in hitEnemies)
                {
                    UnitEnemyObject enemy = col.GetComponent<UnitEnemyObject>();
                    enemy.TakeDamage(DamageWeapon1 / 4, false, false, false);
                }
            }
            if (Time.time - timeCombo8 >= timeToCombo8)
            {
                isCombo8 = false;
            }
            Debug.Log("test combo  //////");
        }

        /// <summary>
        /// Landing blow: deals a third of DamageWeapon1 to enemies within radiusEndJumpAttack of a
        /// point one halfOneX ahead. It shows the rage effect again if rage is still on.
        /// </summary>
        public void EndJumpAttack()
        {
            PlaySoundAttack(endJumpAttackClip);
            CameraExtension.Shake(Camera.main, CameraShake.Types.LOW, CameraShake.TypesAxis.All);
            List<UnitEnemyObject> enemies = SpawnEnemyManager.ins.GetEnemyAlive();
            for (int i = 0; i < enemies.Count; i++)
            {
                if (Vector3.Distance(transform.position + (isFacingRight ? BRITEVEX.Contans.CONSTANTS.halfOneX : -BRITEVEX.Contans.CONSTANTS.halfOneX), enemies[i].transform.position) < radiusEndJumpAttack)
                {
                    enemies[i].TakeDamage(DamageWeapon1 / 3, false, enemyTakeDown.Contains(enemies[i]), false);
                    enemyTakeDown.Clear();
                    enemyTakeDown.Add(enemies[i]);
                }
            }
            if (isRage)
            {
                if(rageObj != null)
                    rageObj.SetActive(true);
            }
        }

        /// <summary>
        /// Each combo step calls LauchAttack with its own box size and damage and plays its clip;
        /// OnHitAttack5 and OnHitAttack4 reach widest, at 5.5 and 7 units.
        /// </summary>
        public virtual void OnHitAttack()
        {
            LauchAttack(DamageWeapon1, 1.5f, 2);
            PlaySoundAttack(attackClip[0]);
        }

        public virtual void OnHitAttack2_4()
        {
            LauchAttack(DamageWeapon1, 2f, 2.5f);
            PlaySoundAttack(attackClip[0]);
        }

        public virtual void OnHitAttack5()
        {
            LauchAttack(DamageWeapon1, 5.5f, 2);
            PlaySoundAttack(attackClip[2]);
        }

        public virtual void OnHitAttack4()
        {
            LauchAttack(DamageCombo4, 7f, 2);
        }

        public virtual void OnHitAttack2()
        {
            LauchAttack(DamageWeapon1, 2.5f, 2.5f);
            PlaySoundAttack(attackClip[1]);
        }

        public void OnHitAttack2_10()
        {
            LauchAttack(DamageWeapon1, 2f, 2.5f);
            PlaySoundAttack(attackClip[4]);
        }

        public void OnHitAttack2_10_2()
        {
            LauchAttack(DamageWeapon1, 2f, 2.5f);
        }

        //<summary>
        //Skill_1
        //</summary>
        public virtual void OnSkill1()
        {
            if (!isAlive)
            {
                return;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }

            // The skill is ready when its timer reaches the cooldown and no Skill state is
            // playing. Starting it switches to the sword, restarts the timer, freezes enemies
            // through OnEffectSkill, and stops the hero.
            if (timeSkill1 >= timetoSkill1)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    if (!isWeapon1)
                    {
                        isWeapon1 = true;
                    }

                    isSkill1 = true;
                    timeSkill1 = 0f;
                    BattleManager.ins.OnSkill1();
                    anim.SetTrigger("Skill1");
                    OnEffectSkill();
                    FixMoveWhenUseSkill();
                }
            }
        }

        /// <summary>
        /// Ends the freeze and starts the damage channel. Setting _timeEachSkill1 to the interval
        /// makes the first tick come at once.
        /// </summary>
        public virtual void OnMakeDamageSkill1()
        {
            PlaySoundAttack(skillClips[0]);
            OffEffectSkill();
            isSkill1_2 = true;
            _timeEachSkill1 = timeEachSkill1;
        }

        /// <summary>
        /// Each frame of the channel moves the hero by joystick at 1.37 × runSpeed, so a runSpeed
        /// of 4 gives 5.48. Every timeEachSkill1 seconds it hits enemies within radiusSkill1
        /// horizontally and under 1 unit vertically for DamageSkill1, rounded.
        /// </summary>
        private void Skill1()
        {
            List<UnitEnemyObject> enemies = SpawnEnemyManager.ins.GetEnemyAlive();
            _timeEachSkill1 += Time.deltaTime;

            OnMove(joyStick.InputDirection.x);

            rigid.velocity = new Vector2(hMove * (runSpeed * 1.37f), rigid.velocity.y);
            if (_timeEachSkill1 >= timeEachSkill1)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    if (Mathf.Abs(transform.position.x - enemies[i].transform.position.x) < radiusSkill1)
                    {
                        if (Mathf.Abs(transform.position.y - enemies[i].transform.position.y) < 1)
                        {
                            enemies[i].TakeDamage(Mathf.Round(DamageSkill1), false, false, false);
                        }
                    }
                }
                _timeEachSkill1 = 0f;
            }
        }

        //<summary>
        //Skill_2
        //</summary>
        public virtual void OnSkill2()
        {
            if (!isAlive)
            {
                return;
            }

            // Skill 2 needs numberSkillUnlock of at least 2; Skill 3 needs 3 and Skill 4 needs 4.
            if (numberSkillUnlock < 2)
            {
                return;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }

            if (timeSkill2 >= timetoSkill2)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    if (!isWeapon1)
                    {
                        isWeapon1 = true;
                    }

                    isSkill2 = true;
                    timeSkill2 = 0f;
                    BattleManager.ins.OnSkill2();
                    FixMoveWhenUseSkill();
                    anim.SetTrigger("Skill2");
                    PlaySoundAttack(skillClips[1]);
                    OnEffectSkill();
                }
            }
        }

        /// <summary>
        /// Hands the facing and DamageSkill2 to skill2, which does the hitting, then ends the skill
        /// and the freeze.
        /// </summary>
        public virtual void TurnOnSkill2()
        {
            skill2.SetAnim(isFacingRight, DamageSkill2);
            isSkill2 = false;
            OffEffectSkill();
        }

        public virtual void TurnOffSkill2()
        {
            isSkill2 = false;
        }

        private void Skill2()
        {

        }

        //<summary>
        //Skill_3
        //</summary>
        public virtual void OnSkill3()
        {
            if (!isAlive)
            {
                return;
            }

            Debug.Log(numberSkillUnlock.ToString());

            if (numberSkillUnlock < 3)
            {
                return;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }

            if (timeSkill3 >= timetoSkill3)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    if (!isWeapon1)
                    {
                        isWeapon1 = true;
                    }

                    isSkill3 = true;
                    timeSkill3 = 0f;
                    anim.SetTrigger("Skill3");
                    BattleManager.ins.OnSkill3();
                    PlaySoundAttack(skillClips[2]);
                    FixMoveWhenUseSkill();
                    OnEffectSkill();
                    Debug.Log("test Skill 3 ");
                }
            }
        }

        /// <summary>
        /// Ends the freeze, hits every enemy within radiusSkill3 once for DamageSkill3, plays the
        /// skill3 effect, and clears isSkill3 so movement resumes.
        /// </summary>
        public void MakeDamageSkill3()
        {
            OffEffectSkill();
            List<UnitEnemyObject> enemies = SpawnEnemyManager.ins.GetEnemyAlive();
            for (int i = 0; i < enemies.Count; i++)
            {
                if (Vector3.Distance(transform.position, enemies[i].transform.position) < radiusSkill3)
                {
                    enemies[i].TakeDamage(DamageSkill3, false, false, false);
                }
            }
            if (skill3 != null)
            {
                skill3.AnimationState.SetAnimation(0, "War_Skill_03", false);
            }
            isSkill3 = false;
        }

        //<summary>
        //Skill_4
        //</summary>
        public virtual void OnSkill4()
        {
            if (!isAlive)
            {
                return;
            }

            if (numberSkillUnlock < 4)
            {
                return;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Jump") || anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
            {
                return;
            }

            if (timeSkill4 >= timetoSkill4)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
                {
                    if (!isWeapon1)
                    {
                        isWeapon1 = true;
                    }

                    isSkill4 = true;
                    timeSkill4 = 0f;
                    anim.SetTrigger("Skill4");
                    BattleManager.ins.OnSkill4();

                    FixMoveWhenUseSkill();
                    OnEffectSkill();
                    PlaySoundAttack(skillClips[3]);
                }
            }
        }

        /// <summary>
        /// Ends the freeze and calls BattleManager.WhenChangeDemon; clearing isAlive stops this
        /// hero's input and physics.
        /// </summary>
        public void MakeSkill4()
        {
            OffEffectSkill();
            BattleManager.ins.WhenChangeDemon();
            isAlive = false;
            isSkill4 = false;
        }

        /// <summary>
        /// Stops walking at once, so the skill begins standing still.
        /// </summary>
        public void FixMoveWhenUseSkill()
        {
            anim.SetFloat("Speed", 0);
            rigid.velocity = Vector2.zero;
            hMove = 0f;
        }

        /// <summary>
        /// Gun press, ignored during a jump attack or an Attack or Skill state. It switches to the
        /// gun before checking bullets, so an empty gun is still selected. In the air it starts a
        /// jump attack, in War_Jump_Gun it fires directly, and otherwise it sets IsShoot once
        /// timeBetweenBullets has passed.
        /// </summary>
        public virtual void OnDownAttack2()
        {

            if (isCan)
            {
                return;
            }

            if (isJumpAttack)
            {
                return;
            }

            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack") || anim.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
            {
                return;
            }

            if (isWeapon1)
            {
                isWeapon1 = false;
            }

            if (currentBullet <= 0)
            {
                return;
            }

            if (!isGround)
            {
                JumpAttack();
                return;
            }

            if (!isShoot)
            {
                if (anim.GetCurrentAnimatorStateInfo(1).IsName("War_Jump_Gun") && timeShot >= timeBetweenBullets)
                {
                    Shotting1();
                    isShoot = true;
                    timeShot = 0f;
                    Debug.Log("Jump shoot");
                    return;
                }
            }

            if (!isShoot)
            {
                if (timeShot >= timeBetweenBullets)
                {
                    isShoot = true;
                    anim.SetBool("IsShoot", isShoot);
                    timeShot = 0f;
                }
            }
        }

        /// <summary>
        /// Releasing the key clears IsShoot so the gun stops.
        /// </summary>
        public virtual void OnUpAttack2()
        {
            if (isShoot)
            {
                isShoot = false;
                anim.SetBool("IsShoot", isShoot);
            }
        }

        /// <summary>
        /// Aims from shoot bone 1 toward posFireShoot; a direction of (1, 1) gives 45 degrees about
        /// the z axis. The direction is not normalized and also sets the push, so a longer gap
        /// gives a faster shot.
        /// </summary>
        public void ShootInJump()
        {
            Vector2 direction = posFireShoot.position - Shoot1Postion;

            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
            CreateShootInJump(direction, posFireShoot.position, rot, true);
            CreateEffectShoot(posFireShoot.position, rot);
        }

        /// <summary>
        /// Takes a bullet, plays the effect at shoot bone 1 (moved back by halfOneX when facing
        /// left), and fires. Shotting2 does the same for bone 2.
        /// </summary>
        public void Shotting1()
        {
            if (currentBullet <= 0 || isLoadBullet == true)
            {
                return;
            }

            currentBullet--;
            BattleManager.ins.SubBullet(currentBullet);
            effectShoot1.AnimationState.SetAnimation(0, "animation", false);
            effectShoot1.transform.parent.position = isFacingRight ? Shoot1Postion : Shoot1Postion - BRITEVEX.Contans.CONSTANTS.halfOneX;
            CreateShootProjectile(true, isFacingRight ? Vector2.right : Vector2.left);
        }

        public void Shotting2()
        {
            if (currentBullet <= 0 || isLoadBullet == true)
            {
                return;
            }
            currentBullet--;
            BattleManager.ins.SubBullet(currentBullet);
            effectShoot2.AnimationState.SetAnimation(0, "animation", false);
            effectShoot2.transform.parent.position = isFacingRight ? Shoot2Postion : Shoot2Postion - BRITEVEX.Contans.CONSTANTS.halfOneX;
            CreateShootProjectile(false, isFacingRight ? Vector2.right : Vector2.left);
        }

        /// <summary>
        /// Gets a ShotGun projectile from BattleManager, rolls IsCrit2 with a 40 percent crit bonus
        /// on rage-adjusted gun damage, pushes it with 180 times the direction, and places it at
        /// the chosen bone.
        /// </summary>
        private void CreateShootProjectile(bool isPos1, Vector3 direction)
        {
            GameObject projecttileObject = BattleManager.ins.CreateProjectile("ShotGun");
            bool critical = IsCrit2();
            float damage;
            if (critical)
            {
                damage = totalDamageWeapon2 + totalDamageWeapon2 * 0.4f;
            }
            else
            {
                damage = totalDamageWeapon2;
            }
            projecttileObject.GetComponent<ShotProjectileObject>().LauchProjectile(direction, isFacingRight, damage, critical);
            projecttileObject.GetComponent<Rigidbody2D>().AddForce(direction * 180f);
            projecttileObject.transform.position = isPos1 ? Shoot1Postion : Shoot2Postion;
            PlaySoundAttack(shootClip);
        }

        /// <summary>
        /// Same as CreateShootProjectile but with a force of 250, the given position and the given
        /// rotation, and no sound.
        /// </summary>
        private void CreateShootInJump(Vector3 direction, Vector3 pos, Quaternion rotation, bool isRight)
        {
            GameObject projecttileObject = BattleManager.ins.CreateProjectile("ShotGun");
            bool critical = IsCrit2();
            float damage;
            if (critical)
            {
                damage = totalDamageWeapon2 + totalDamageWeapon2 * 0.4f;
            }
            else
            {
                damage = totalDamageWeapon2;
            }
            projecttileObject.GetComponent<ShotProjectileObject>().LauchProjectile(direction, isRight, damage, critical);
            projecttileObject.GetComponent<Rigidbody2D>().AddForce(direction * 250f);
            projecttileObject.transform.position = pos;
            projecttileObject.transform.rotation = rotation;
        }

        /// <summary>
        /// Places a gun effect at the muzzle with the shot's rotation, parented under
        /// BattleManager.
        /// </summary>
        private void CreateEffectShoot(Vector3 pos, Quaternion rot)
        {
            GameObject effect = BattleManager.ins.CreateVFX("EffectGun");
            effect.GetComponent<EffectHitScripts>().LauchEffect();
            effect.transform.position = pos;
            effect.transform.rotation = rot;
            effect.transform.SetParent(BattleManager.ins.transform);
        }

        /// <summary>
        /// Sets both values directly, without refreshing the hit-point bar.
        /// </summary>
        public void SetStats(float hitpoint, float maxhitPoint)
        {
            this.currenthitPoint = hitpoint;
            this.maxhitPoint = maxhitPoint;
        }


        public void PlaySoundAttack(AudioClip clip)
        {
            if (clip != null)
                audioSourceAttack.PlayOneShot(clip);
        }

        public void PlaySoundHit(AudioClip clip)
        {
            if (clip != null)
                audioSourceHit.PlayOneShot(clip);
        }


        /// <summary>
        /// During the freeze, BattleManager animation speed is 0 while this Animator is set back to
        /// 1, and enemies alive now get isCanDo false. OffEffectSkill restores both, but only for
        /// the enemies alive at that moment.
        /// </summary>
        protected void OnEffectSkill()
        {
            BattleManager.ins.SpeedAnimation(0f);
            anim.speed = 1f;
            List<UnitEnemyObject> enemies = SpawnEnemyManager.ins.GetEnemyAlive();
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].isCanDo = false;
            }
            BattleManager.ins.OpenEffectSkill();
        }

        protected void OffEffectSkill()
        {
            BattleManager.ins.SpeedAnimation(1f);
            List<UnitEnemyObject> enemies = SpawnEnemyManager.ins.GetEnemyAlive();
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].isCanDo = true;
            }
            BattleManager.ins.OffEffectSkill();
        }

        public void BeAttackByE7()
        {

        }


        /// <summary>
        /// A level-up resets exp to 0, dropping any surplus, and at most one level is gained per
        /// call. With maxExp 100 and currentExp 90, adding 30 gives 120, which becomes 0 at the
        /// next level.
        /// </summary>
        public void AddExp(int exp)
        {
            this.currentExp += exp;

            // The last rank has no next one, so its exp keeps adding up.
            if (level < BRITEVEX.Contans.CONSTANTS.ExpLevel.Length && currentExp >= maxExp)
            {
                currentExp = 0;
                level += 1;
                maxExp = BRITEVEX.Contans.CONSTANTS.ExpLevel[level - 1];

                BattleManager.ins.BarExpFristTime();
            }
        }

        /// <summary>
        /// Heals by maxhitPoint × (health + slot 14 / 100), capped at max; health 0 with slot 14 at
        /// 20 heals 20 percent. A dead hero is not healed.
        /// </summary>
        public void AddHealth(int health)
        {
            if (isAlive)
            {
                this.currenthitPoint += maxhitPoint * (health + valueSkill[14] / 100f);
                if (currenthitPoint >= maxhitPoint)
                {
                    currenthitPoint = maxhitPoint;
                }

                BattleManager.ins.BarHitPoint();
            }
        }

        /// <summary>
        /// A crit happens when a random float from 1 to 100 is at most ispercentCrit1, or when
        /// BattleManager.comboEnemy is a positive multiple of numberComboToCrit. With 5, counts of
        /// 5, 10 and 15 crit, and the second test excludes 0.
        /// </summary>
        public bool IsCrit()
        {
            if (Random.Range(1f, 100f) <= ispercentCrit1 || (BattleManager.ins.comboEnemy % numberComboToCrit == 0 && BattleManager.ins.comboEnemy >= numberComboToCrit))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gun crit: the same rule with ispercentCrit2 and a fixed step of 10, which
        /// boosterCanUse[5] does not change.
        /// </summary>
        public bool IsCrit2()
        {
            if (Random.Range(1f, 100f) <= ispercentCrit2 || (BattleManager.ins.comboEnemy % 10 == 0 && BattleManager.ins.comboEnemy >= 10))
            {
                return true;
            }
            return false;
        }

        //<summary>
        // each battle play a random  demon style
        //</summary>
        public virtual void RandomCombo()
        {
            // Random.Range with integers excludes 4, giving 1 to 3; style 1 has 8 steps, and
            // styles 2 and 3 have 4.
            comboNumber = Random.Range(1, 4);

            if (comboNumber == 1)
            {
                comboParams = 8;
            }
            else if (comboNumber == 2)
            {
                comboParams = 4;
            }
            else
            {
                comboParams = 4;
            }

            anim.SetInteger("ComboNumber", comboNumber);
            Debug.Log(comboNumber.ToString() + "////");
        }

        /// <summary>
        /// Listener added in Start to Perloader.OnRankUp; shows the rank-up text above the hero.
        /// </summary>
        void SpawnRankUp()
        {
            CombatTextManager.ins.ShowRankUp(new Vector3(transform.position.x + Random.Range(-0.25f, 0.25f), transform.position.y + Random.Range(1.25f, 2f), 0f), BRITEVEX.Contans.CONSTANTS.TwoY, 2f);

            Debug.Log("Test Rank up");
        }

        /// <summary>
        /// Clearing isAlive stops input and physics after the win.
        /// </summary>
        public void Win()
        {
            anim.SetTrigger("Win");
            isAlive = false;
            audioSourceAttack.Stop();
        }

        /// <summary>
        /// These virtual hooks are empty in this class.
        /// </summary>
        public virtual void AttackCombo3Demon()
        {

        }

        public virtual void Skill1Demon()
        {

        }

        public virtual void Skill2Demon()
        {

        }

        public virtual void Skill3Demon()
        {

        }

        public virtual void WhenChangeHero()
        {

        }
    }

}
