/*
 * Moves a pooled 2D projectile toward a target point and reports when it touches the player. A
 * FlyToPostion method launches it with one Rigidbody2D push, or FlyTranslate makes Update steer it
 * straight at targetPos; each one stores the hit callback and the target point. Every frame Update
 * despawns it below a floor height, turns Single and Meteor types to face along the
 * start-to-target line, and runs the optional lifetime set by AutoDestroyAfter. Touching a
 * Player-tagged collider fires OnHitTarget and returns the object to SimplePool unless its target
 * type is Unit.
 */
using UnityEngine;
using Spine;
using DG.Tweening;

namespace BRITEVEX.Battle
{
    public class ProjectileObject : MonoBehaviour
    {
        /// <summary>
        /// Only Unit changes behaviour here: OnTriggerEnter2D leaves a Unit projectile alive after
        /// a Player hit, while None and Position projectiles are despawned.
        /// </summary>
        public enum TargeType
        {
            None = 0,
            Unit = 1,
            Position = 2,
        }

        public delegate void CallbackOnHitTarget(ProjectileObject projectile);
        public CallbackOnHitTarget OnHitTarget;
        public UnitHeroObject target;

        [SerializeField]
        Transform pointTrigger;
        Rigidbody2D rigidbody;
        Vector2 targetPos;
        Vector2 startPos;
        Vector3 nextPos;

        [SerializeField]

        TargeType Type = TargeType.None;
        [SerializeField]

        ProjectileType projectileType;

        public enum ProjectileType
        {
            Single = 1,
            Bomb = 2,
            Meteor = 3,
            SingleSpine = 4,
        }

        [SerializeField]
        bool flying;

        float arcHeight = 0.5f;
        float speed = 10f;

        /// <summary>
        /// Seconds left before a timed despawn. At zero or below no timer runs; AutoDestroyAfter
        /// sets it and Update counts it down.
        /// </summary>
        float _lifetime;

        [SerializeField]
        float splashRadius = 0.5f;

        [SerializeField]
        float projectileSpeed = 5f;       

       /// <summary>
       /// Divisor applied to the facing angle in LookAt2D: with 1 the sprite turns by the true
       /// angle, with 2 by half of it.
       /// </summary>
       public float offset;
       float speedTranslate;
       bool isRight;

        /// <summary>
        /// Each FlyToPostion variant zeroes the velocity first, so the single AddForce push starts
        /// from rest. The push's x is negated when localScale.x is positive, so a sprite with
        /// positive scale is pushed toward negative x. The variants differ only in the push vector,
        /// and only E3 also records startPos; the others keep the startPos of an earlier launch,
        /// which Update reads for Single rotation.
        /// </summary>
        public void FlyToPostionM2( Vector3 endPos, CallbackOnHitTarget onHit, float speed)
        {          
            rigidbody.velocity = Vector2.zero;
            targetPos = endPos;
            this.OnHitTarget = onHit;
            flying = true;
            rigidbody.AddForce(new  Vector2(transform.localScale.x > 0 ? -35 : 35, 12));
        }
        public void FlyToPostionM5(Vector3 endPos, CallbackOnHitTarget onHit, float speed)
        {
           
            rigidbody.velocity = Vector2.zero;           
            targetPos = endPos;
            this.OnHitTarget = onHit;
            flying = true;
           rigidbody.AddForce(new Vector2(transform.localScale.x > 0 ? -28 : 28, 8));
        }
        public void FlyToPostionM3(Vector3 endPos, CallbackOnHitTarget onHit, float speed)
        {
            rigidbody.velocity = Vector2.zero;          
            targetPos = endPos;
            this.OnHitTarget = onHit;
            flying = true;
            rigidbody.AddForce(new Vector2(transform.localScale.x > 0 ? -22 : 22, 0));            
        }
        public void FlyToPostionE3(Vector3 endPos, CallbackOnHitTarget onHit, float speed)
        {
            rigidbody.velocity = Vector2.zero;
            targetPos = endPos;
            startPos = transform.position;
            this.OnHitTarget = onHit;
            flying = true;
            rigidbody.AddForce(new Vector2(transform.localScale.x > 0 ? -22 : 22,0));
        }
        /// <summary>
        /// Works like the other launchers, but the caller supplies the push: x = 30, y = 10 with a
        /// positive localScale.x gives a force of (-30, 10).
        /// </summary>
        public void FlyToPostionE2(Vector3 endPos, CallbackOnHitTarget onHit, float speed,int x, int y)
        {
            rigidbody.velocity = Vector2.zero;
            targetPos = endPos;
            this.OnHitTarget = onHit;
            flying = true;
            rigidbody.AddForce(new Vector2(transform.localScale.x > 0 ? -x : x, y));
        }
        public void FlyToPostionM6(Vector3 endPos, CallbackOnHitTarget onHit, float speed)
        {
            rigidbody.velocity = Vector2.zero;
            targetPos = endPos;
            this.OnHitTarget = onHit;
            flying = true;
            rigidbody.AddForce(new Vector2(transform.localScale.x > 0 ? -22 : 22, 0));
        }
        /// <summary>
        /// Sets up the Meteor path without any force. Update then moves the transform straight
        /// toward targetPos at speed units per second, and the recorded startPos fixes the facing.
        /// </summary>
        public void FlyTranslate(Vector3 targetPos,float speed, CallbackOnHitTarget onhit, bool isRight)
        {
            this.targetPos = targetPos;
            this.speedTranslate = speed;
            this.OnHitTarget = onhit;
            this.isRight = isRight;
            startPos = transform.position;          
        }        

        private void Awake()
        {
            rigidbody = GetComponent<Rigidbody2D>();
        }
        public void DestroyIfSelf()
        {
            SimplePool.Despawn(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
            // Below y = -3 the projectile goes back to the pool and the rest of this frame's work
            // is skipped.
            if (transform.position.y <= -3)
            {
                DestroyIfSelf();
                return;
            }
            if (projectileType == ProjectileType.Single)
            {
                // Both branches yield a vector that points rightward, so the angle stays between
                // -90 and 90 degrees and the sprite is never turned upside down. For start (0,0)
                // and target (-4,-4) the vector is (4,4), which gives 45 degrees before the
                // division by offset.
                if (targetPos.x  > startPos.x)
                {
                    transform.rotation = LookAt2D(targetPos- startPos);
                }
                else transform.rotation = LookAt2D(startPos-targetPos);
            }
            if (projectileType == ProjectileType.Meteor)
            {
                transform.position = Vector2.MoveTowards(transform.position, targetPos, speedTranslate * Time.deltaTime);
                if (targetPos.x > startPos.x)
                {
                    transform.rotation = LookAt2D(targetPos - startPos);
                }
                else transform.rotation = LookAt2D(startPos - targetPos);
            }
                           
            // Countdown started by AutoDestroyAfter. After AutoDestroyAfter(2), the projectile
            // despawns on the first frame where two seconds of deltaTime have added up. A Bomb
            // first leaves a VFXBomb effect at its position, parented under BattleManager.
            if(_lifetime > 0)
            {
                _lifetime -= Time.deltaTime;
                if (_lifetime <= 0)
                {
                    if (projectileType == ProjectileType.Bomb)
                    {
                        GameObject vfx = BattleManager.ins.CreateVFX("VFXBomb");
                        vfx.transform.position = transform.position;
                        vfx.transform.SetParent(BattleManager.ins.transform);
                    }
                    DestroyIfSelf();
                }

            }
        }

        public void AutoDestroyAfter(float time)
        {
            _lifetime = time;
        }

         private void OnTriggerEnter2D(Collider2D other)
         {
            // The hit callback runs before any despawn, so it can still read this projectile's
            // position and fields.
            if(other.tag == "Player")
            {
                OnHitTarget(this);
                if(Type == TargeType.Unit)
                {
                    
                   
                    return;
                }                   
                                 
                DestroyIfSelf();                
            }
         }
      
        /// <summary>
        /// Turns a direction into a Z rotation: Atan2 gives the angle in radians, which is
        /// converted to degrees and divided by offset.
        /// </summary>
        Quaternion LookAt2D(Vector2 forwards)
        {
            return Quaternion.Euler(0, 0, Mathf.Atan2(forwards.y, forwards.x) * Mathf.Rad2Deg/ offset);
        }
    }
}
