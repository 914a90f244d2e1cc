/*
 * Base behaviour for one enemy in battle. LauchEnemy readies it for a life, Update steers it
 * toward the hero and fires attack triggers on the Animator, and TakeDamage or HitDownDamage lower
 * hit points and choose between hurt, knockdown and death. Die pays out coins, health pickups,
 * experience and kill counters through BattleManager and Perloader, then Reset moves the object to
 * the EnemyWhenDie layer. OnDeath hides it and hands it to BattleManager. Components are looked up
 * in Start, so the other methods depend on it having run.
 */
using UnityEngine;
using Spine.Unity;
using BRITEVEX.Contans;
using UnityEngine.Events;

namespace BRITEVEX.Battle
{
    public class UnitEnemyObject : MonoBehaviour
    {
        public CONSTANTS.EnemyName nameEnemy;
        public int level = 1;
        public float damage = 1f;
        public CONSTANTS.EnemyType type;
        public CONSTANTS.TypeBeHitDown typeBeHitDown;

        /// <summary>
        /// Difficulty from the last LauchEnemy call; CalculatorAchievement reads it to choose the
        /// hard or crazy counters.
        /// </summary>
        private CONSTANTS.Difficulty diff;

        public UnitHeroObject heroPlayer;
        protected AudioSource audioSource;
        public AudioClip[] attackClip;
        public AudioClip[] hitClip;
        public AudioClip[] dieClip;

        private UnitAnimation unitAnim;
        public Spine.Unity.SkeletonAnimation skeletonAnimation;
        protected Rigidbody2D rigid;
        [SerializeField] private Transform posTextHealth;
        public string AnimationName;

        /// <summary>
        /// LauchEnemy copies hitPoint into currentHitPoint on each spawn. attackPersecond is the
        /// cooldown in seconds that timeToAttack must reach before the next attack.
        /// </summary>
        protected float hitPoint;
        protected float currentHitPoint;
        protected float attackPersecond;
        public float timeToAttack;
        private Vector2 startPos;
        private Vector2 endPos;
        public float AttackRange;
        private float baseHitPoint;
        private float baseDamage;
        private float transition;
        private float lastHit;
        protected float walkSpeed;
        protected float runSpeed;
        protected int exp;

        public bool isFacingRight;
        private bool isSinking;
        private SpriteRenderer spriteRenderer;
        private Spine.Unity.SkeletonAnimator skeletonAnimator;
        [HideInInspector] public Animator anim;
        private Collider2D capsuleCollider;
        /// <summary>
        /// isAlive is false from Die until the next LauchEnemy. isCanDo gates all movement and
        /// attacks in Update.
        /// </summary>
        public bool isAlive;
        public bool isCanDo;
        private Color myColor;

        #region ShootBone
        /// <summary>
        /// Each bone property returns the world position of a Spine bone held by UnitAnimation.
        /// When that bone is not assigned, it falls back to the enemy's own position.
        /// </summary>
        public Vector3 ShootBone
        {
            get
            {
                if (unitAnim.ShootBone != null)
                {
                    return unitAnim.ShootBone.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }

        public Vector3 ShootBoneMap2
        {
            get
            {
                if (unitAnim.ShootBoneMap2 != null)
                {
                    return unitAnim.ShootBoneMap2.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }

        public Vector3 BombBone
        {
            get
            {
                if (unitAnim.BombBone != null)
                {
                    return unitAnim.BombBone.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }

        public Vector3 HammerBone
        {
            get
            {
                if (unitAnim.HammerBone != null)
                {
                    return unitAnim.HammerBone.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }

        public Vector3 HeadShootBone
        {
            get
            {
                if (unitAnim.HeadShootBone != null)
                {
                    return unitAnim.HeadShootBone.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }

        public Vector3 BoneB10
        {
            get
            {
                if (unitAnim.BoneB10 != null)
                {
                    return unitAnim.BoneB10.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }

        public Vector3 BoneHook
        {
            get
            {
                if (unitAnim.HookBone != null)
                {
                    return unitAnim.HookBone.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }

        public Vector3 BoneAttack2B20
        {
            get
            {
                if (unitAnim.Attack2B20 != null)
                {
                    return unitAnim.Attack2B20.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }
        public Vector3 BoneAttack2RageB20
        {
            get
            {
                if (unitAnim.Attack2RageB20 != null)
                {
                    return unitAnim.Attack2RageB20.GetWorldPosition(unitAnim.transform);
                }
                else
                {
                    return this.transform.position;
                }
            }
        }
        #endregion

        /// <summary>
        /// Signed horizontal gap to the hero from the last MoveAndAttack; it is positive when the
        /// hero is to the right.
        /// </summary>
        [HideInInspector]
        public float _distance;

        /// <summary>
        /// Count of consecutive combo hits kept by TakeDamage; reaching 3 knocks the enemy down and
        /// resets it.
        /// </summary>
        public int numberBeCombo;

        /// <summary>
        /// percentSpawn is copied from BattleManager in Start and compared in Die. The coin count
        /// per drop lies between minCoin and maxCoin inclusive.
        /// </summary>
        private int percentSpawn;
        [SerializeField] private int minCoin;
        [SerializeField] private int maxCoin;
        private bool isSpawnHealth;
        #region Logic
        /// <summary>
        /// Must run before the enemy acts, since isCanDo starts false. Health refills, and the
        /// attack timer starts full so the first attack needs no wait. Difficulty adds 3 levels on
        /// Hard or 5 on Crazy, capped at 10: level 8 on Crazy gives 13, which is stored as 10.
        /// </summary>
        public virtual void LauchEnemy(int level, CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            isAlive = true;
            isCanDo = true;
            currentHitPoint = hitPoint;
            timeToAttack = attackPersecond;
            var plusLevel = (diff == CONSTANTS.Difficulty.Hard) ? 3 : ((diff == CONSTANTS.Difficulty.Crazy) ? 5 : 0);
            this.diff = diff;
            this.level = level + plusLevel;
            if (this.level > 10)
            {
                this.level = 10;
            }
            this.isSpawnHealth = isSpawnHealth;
            gameObject.layer = LayerMask.NameToLayer("Enemy");

            FindHero();
        }

        public void SetDifficulty(CONSTANTS.Difficulty diff)
        {

        }
        /// <summary>
        /// Called from Die: resets the hit flash through UnitAnimation and swaps to the
        /// EnemyWhenDie layer, which LauchEnemy swaps back.
        /// </summary>
        public void Reset()
        {
            unitAnim.ResetFlashRoutine();
            gameObject.layer = LayerMask.NameToLayer("EnemyWhenDie");
        }
        #endregion

        public virtual void Start()
        {
            anim = GetComponentInChildren<Animator>();
            skeletonAnimator = GetComponentInChildren<Spine.Unity.SkeletonAnimator>();
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            capsuleCollider = GetComponent<CapsuleCollider2D>();
            unitAnim = GetComponentInChildren<UnitAnimation>();
            rigid = GetComponent<Rigidbody2D>();
            audioSource = GetComponent<AudioSource>();
            // Subscribing FindHero refreshes heroPlayer whenever BattleManager announces a player
            // spawn; Update also retries while the reference is null.
            BattleManager.ins.SpawnPlayer.AddListener(FindHero);
            percentSpawn = BattleManager.ins.percentSpawn;
        }

        public void FindHero()
        {
            heroPlayer = BattleManager.ins.heroPlayer;
        }

        /// <summary>
        /// The checks run in order: hero, then isCanDo, then the HitDown and Attack states. Those
        /// two states freeze both movement and the attack timer, so the cooldown only counts while
        /// the enemy is free to act.
        /// </summary>
        public virtual void Update()
        {
            if (heroPlayer == null)
                FindHero();

            // Nothing runs while the battle has no hero.
            if (heroPlayer == null || !heroPlayer.isAlive)
                return;

            if (!isCanDo)
                return;

            if (isAlive)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown"))
                    return;
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
                    return;
                timeToAttack += Time.deltaTime;

                // Facing flips only when the hero is on the other side; a zero gap counts as the
                // right side.
                float distance = heroPlayer.transform.position.x - transform.position.x;
                if (distance >= 0 && isFacingRight == false)
                {
                    Flip();
                }
                else if (distance < 0 && isFacingRight == true)
                {
                    Flip();
                }

                MoveAndAttack();
            }
        }

        public void LookAtTarget()
        {
            if (heroPlayer != null)
            {
                float _distance = heroPlayer.transform.position.x - transform.position.x;
                if ((_distance < 0 && isFacingRight == true) || (_distance > 0 && isFacingRight == false))
                {
                    Flip();
                }
            }
        }
        /// <summary>
        /// Moves straight at the hero on both axes at walkSpeed per second, and stops once the gap
        /// is within one frame's step. For example, walkSpeed 2 at 0.02 s gives a step of 0.04.
        /// </summary>
        public virtual void Move()
        {
            float step = walkSpeed * Time.deltaTime;
            float _distance = Vector2.Distance(transform.position, heroPlayer.transform.position);
            if (step < _distance)
            {
                transform.position = Vector2.MoveTowards(transform.position, heroPlayer.transform.position, step);
            }
        }

        /// <summary>
        /// Attacks only when all three conditions hold: the horizontal gap is within AttackRange, a
        /// Melee enemy is at most 0.5 apart vertically, and the cooldown has elapsed; otherwise it
        /// walks. E.g. with AttackRange 1.5 and the hero 1.2 to the left and 0.3 lower, a Melee
        /// enemy attacks once timeToAttack reaches attackPersecond.
        /// </summary>
        public virtual void MoveAndAttack()
        {
            _distance = heroPlayer.transform.position.x - transform.position.x;
            float differenceY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
            if (Mathf.Abs(_distance) <= AttackRange
                && (type == CONSTANTS.EnemyType.Melee ? differenceY <= .5f : true) && timeToAttack >= attackPersecond)
            {
                DoAttack();
            }
            else
            {
                Move();
            }
        }

        public virtual void DoAttack()
        {
            // Skipping while an Attack-tagged state plays stops one swing from retriggering itself
            // or resetting the cooldown.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                anim.SetTrigger("Attack");
                PlaySound(attackClip);
                timeToAttack = 0.0f;
            }
        }


        /// <summary>
        /// Deals melee damage at the hit moment. It measures full distance and allows 0.25 beyond
        /// AttackRange, so a hero who stepped slightly back is still hit. Range and Fly enemies
        /// deal no damage here.
        /// </summary>
        public virtual void OnHitAttack()
        {

            if (heroPlayer == null)
                return;
            if (type == CONSTANTS.EnemyType.Range || type == CONSTANTS.EnemyType.Fly)
            {

            }
            else
            {
                var _distance = Vector3.Distance(transform.position, heroPlayer.transform.position);
                var differenceY = Mathf.Abs(transform.position.y - heroPlayer.transform.position.y);
                if (_distance <= AttackRange + .25f)
                {
                    if (type == CONSTANTS.EnemyType.Melee ? differenceY <= .5f : true)
                    {
                        heroPlayer.TakeDamage(damage, false);
                    }
                }
            }
        }

        public virtual void OnHitAttack2()
        {

        }

        /// <summary>
        /// Hits arriving after hit points reach zero are ignored, so a death is processed once.
        /// Each accepted hit shows the rounded amount, flashes, replays AnimationName on Spine
        /// track 0 and counts toward the battle combo before the outcome is chosen.
        /// </summary>
        public virtual void TakeDamage(float amount, bool critical, bool stillCombo, bool isWeapon2 = false)
        {
            if (currentHitPoint > 0)
            {
                currentHitPoint -= amount;

                // Health is clamped at zero: 5 left and a hit of 8 leaves 0.
                if (currentHitPoint < 0f)
                {
                    currentHitPoint = 0f;
                }
                CombatTextManager.ins.ShowImageEnemy(Mathf.RoundToInt(amount), critical, posTextHealth.position, CONSTANTS.TwoY, 0.75f);

                if (unitAnim != null)
                {
                    unitAnim.OnFlashRoutine();
                }
                skeletonAnimation.AnimationState.SetAnimation(0, AnimationName, false);
                BossHealthChange();
                BattleManager.ins.CountCombo();

                if (currentHitPoint <= 0)
                {
                    // A critical killing blow also raises killCritEnemy. Die then runs before the
                    // achievement counters.
                    if (critical)
                    {
                        BattleManager.ins.killCritEnemy++;
                    }
                    Die();
                    CalculatorAchievement(isWeapon2);
                }
                else
                {
                    // How a surviving enemy reacts: a critical hit goes to HitDown, which ignores
                    // Bosses. A normal hit builds the combo on a Normal enemy, only plays BeHit on
                    // a Miniboss and plays nothing on a Boss.
                    if (!critical)
                    {
                        if (typeBeHitDown == CONSTANTS.TypeBeHitDown.Normal)
                        {
                            // A hit outside a combo zeroes the count, and each combo hit adds 1,
                            // so the third combo hit in a row reaches 3 and knocks down. BeHit is
                            // skipped during an attack so the swing keeps playing.
                            if (!stillCombo)
                            {
                                numberBeCombo = 0;

                            }
                            else
                            {
                                numberBeCombo++;
                            }
                            if (numberBeCombo >= 3)
                            {
                                numberBeCombo = 0;
                                HitDown();
                            }
                            else
                            {
                                if (!(anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack")))
                                {
                                    anim.SetTrigger("BeHit");
                                }
                            }
                        }
                        else if (typeBeHitDown == CONSTANTS.TypeBeHitDown.Miniboss)
                        {
                            if (!(anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack")))
                            {
                                anim.SetTrigger("BeHit");
                            }
                        }
                    }
                    else
                    {
                        HitDown();
                    }
                }
            }
        }

        public virtual void BossHealthChange()
        {

        }
        public virtual void OnAttack2RageB20()
        {

        }

        /// <summary>
        /// Knocks down unless the enemy is a Boss or is already in HitDown. The guard keeps
        /// repeated calls from restarting the animation or counting extra knockbacks.
        /// </summary>
        public void HitDown()
        {
            if (typeBeHitDown == CONSTANTS.TypeBeHitDown.Boss)
                return;
            if (!(anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown")))
            {
                anim.SetTrigger("HitDown");
                unitAnim.OnFlashRoutine();
                BattleManager.ins.CountKnockback();
            }
        }

        /// <summary>
        /// Applies damage and a knockdown in one step. Unlike HitDown it ignores typeBeHitDown, so
        /// Bosses fall too. A kill here calls Die only, so no combo, critical or achievement
        /// counter changes.
        /// </summary>
        public void HitDownDamage(float amount)
        {
            if (!(anim.GetCurrentAnimatorStateInfo(0).IsName("HitDown"))&&currentHitPoint>0)
            {                
                    currentHitPoint -= amount;
                anim.SetTrigger("HitDown");
                skeletonAnimation.AnimationState.SetAnimation(0, AnimationName, false);
                unitAnim.OnFlashRoutine();
                CombatTextManager.ins.ShowImageEnemy(Mathf.RoundToInt(amount), false, posTextHealth.position, CONSTANTS.TwoY, 0.75f);
                if (currentHitPoint <= 0)
                {
                    Die();
                }                
            }        
        }


        private void SetSpeedAnimation(float speed)
        {
            unitAnim.SetSpeedAnimation(speed);
        }

        /// <summary>
        /// Random.Range(0, 100) yields 0 to 99, and coins drop only above percentSpawn: with
        /// percentSpawn 30, rolls of 31 to 99 drop coins, 69 times in 100. isSpawnHealth, set per
        /// life, adds one health item.
        /// </summary>
        public virtual void Die()
        {
            Perloader.ins.allEnemyKill++;
            if (Random.Range(0, 100) > percentSpawn)
            {
                SpawnCoin();
            }
            if (isSpawnHealth)
            {
                SpawnHealthItem();
            }
            PlaySound(dieClip);
            BattleManager.ins.WhenEnemyDie.Invoke();
            BattleManager.ins.ExpHitPoint(exp);
            anim.SetTrigger("Dead");
            isAlive = false;
            Reset();
        }

        /// <summary>
        /// Per-name counters exist only for M1 to M5, boss counters for Miniboss and Boss types.
        /// The total and weapon counters rise on every kill, the difficulty counters only on Hard
        /// or Crazy.
        /// </summary>
        private void CalculatorAchievement(bool isWeapon2)
        {
            switch (nameEnemy)
            {
                case CONSTANTS.EnemyName.M1:
                    BattleManager.ins.enemyM1++;
                    break;
                case CONSTANTS.EnemyName.M2:
                    BattleManager.ins.enemyM2++;
                    break;
                case CONSTANTS.EnemyName.M3:
                    BattleManager.ins.enemyM3++;
                    break;
                case CONSTANTS.EnemyName.M4:
                    BattleManager.ins.enemyM4++;
                    break;
                case CONSTANTS.EnemyName.M5:
                    BattleManager.ins.enemyM5++;
                    break;
                default:
                    break;
            }


            if (typeBeHitDown == CONSTANTS.TypeBeHitDown.Miniboss || typeBeHitDown == CONSTANTS.TypeBeHitDown.Boss)
            {
                BattleManager.ins.enemyBoss++;
                if (diff == CONSTANTS.Difficulty.Hard)
                {
                    BattleManager.ins.enemyBossHard++;
                }
                else if (diff == CONSTANTS.Difficulty.Crazy)
                {
                    BattleManager.ins.enemyBossCrazy++;
                }
            }
            BattleManager.ins.allEnemy++;
            if (diff == CONSTANTS.Difficulty.Hard)
            {
                BattleManager.ins.allEnemyHard++;
            }
            else if (diff == CONSTANTS.Difficulty.Crazy)
            {
                BattleManager.ins.allEnemyCrazy++;
            }
            if (isWeapon2)
            {
                BattleManager.ins.killEnemyWeapon2++;
            }
            else
            {
                BattleManager.ins.killEnemyWeapon1++;
            }
        }

        private void SpawnCoin()
        {

            // The integer Random.Range excludes its maximum, hence the +1: minCoin 2 and maxCoin 4
            // give 2, 3 or 4 coins, each launched from posTextHealth with force 5.
            var coinCount = Random.Range(minCoin, maxCoin + 1);
            for (var i = 0; i < coinCount; i++)
            {
                var coin = BattleManager.ins.CreateCoin().GetComponent<CoinScripts>();
                coin.transform.position = posTextHealth.position;
                coin.OnAddForce(5.0f);
            }


        }



        private void SpawnHealthItem()
        {
            HealthScripts heath = BattleManager.ins.CreateHealth().GetComponent<HealthScripts>();
            heath.transform.position = posTextHealth.position;
            heath.OnAddForce(5.0f);
        }


        /// <summary>
        /// Lerping by deltaTime closes a frame-rate-dependent fraction of the gap per call, about a
        /// sixtieth at 60 frames per second. The enemy eases toward pos rather than jumping there.
        /// </summary>
        public void BeMagnet(Vector3 pos)
        {
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime);
        }

        public virtual void OnDeath()
        {
            transform.position = CONSTANTS.SpawnHidePosition;
            BattleManager.ins.DestroyGameObject(gameObject);
        }

        public virtual void OnBack()
        {

        }

        public virtual void OnSkill()
        {

        }
        public virtual void OnEndAttack2()
        {

        }

        public virtual void PullOn()
        {

        }
        /// <summary>
        /// spriteRenderer takes precedence, and the Spine skeletons are flipped only when it is
        /// absent. flipX ends up true when facing right.
        /// </summary>
        public void Flip()
        {
            isFacingRight = !isFacingRight;
            if (spriteRenderer != null)
            {
                spriteRenderer.flipX = isFacingRight;
            }
            else if (skeletonAnimator != null)
            {
                skeletonAnimator.skeleton.flipX = isFacingRight;
                skeletonAnimation.skeleton.flipX = isFacingRight;
            }
        }

        /// <summary>
        /// The integer range gives indices 0 to Length-1, so each clip array needs at least one
        /// clip.
        /// </summary>
        public void PlaySound(AudioClip[] clips)
        {
            audioSource.PlayOneShot(clips[Random.Range(0, clips.Length)]);
        }
    }
}
