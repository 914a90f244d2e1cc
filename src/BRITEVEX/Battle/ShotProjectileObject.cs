/*
 * Runs a pooled bullet from launch until it hits an enemy, hits the ground or one second passes.
 * LauchProjectile zeroes the Rigidbody2D velocity, stores damage, crit and facing, starts the
 * one-second lifetime and flips the Spine skeleton to match the facing. Touching a living
 * Enemy-tagged unit applies damage and spawns a gun hit effect. Ground contact spawns the same
 * effect, aligned to the bullet's rotation. Each of these paths ends in SimplePool.Despawn.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

namespace BRITEVEX.Battle
{
    public class ShotProjectileObject : MonoBehaviour
    {
        float speed = 40f;
        Vector3 direction;
        float damage;
        Rigidbody2D rigid;
        SkeletonAnimator skeletonAnimator;
        float lifeTime;
        bool isCrit;
        bool isRight;
        private void Awake()
        {
            skeletonAnimator = GetComponentInChildren<SkeletonAnimator>();
            rigid = GetComponent<Rigidbody2D>();
        }

        private void Update()
        {
            if (lifeTime > 0)
            {
                lifeTime -= Time.deltaTime;
                if (lifeTime <= 0)
                {
                    DestroyIfSelf();
                }

            }
        }
        public void LauchProjectile(Vector3 direction, bool isRight, float damage, bool iscrit)
        {
            this.direction = direction;
            rigid.velocity = Vector3.zero;
            this.isRight = isRight;
            this.damage = damage;
            this.isCrit = iscrit;
            lifeTime = 1f;
            Flip();
        }
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Enemy")
            {
                UnitEnemyObject unitEnemyObject = other.GetComponent<UnitEnemyObject>();
                // A dead enemy's collider is ignored: no damage, no effect, and the bullet keeps
                // going.
                if (unitEnemyObject.isAlive)
                {
                   

                    unitEnemyObject.TakeDamage(damage, isCrit, false, true);
                    GameObject vfx = BattleManager.ins.CreateVFX("HitEffectGun");
                    vfx.GetComponent<EffectHitScripts>().LauchEffect();
                    // When facing left, the effect is placed 0.5 units to the right of the bullet.
                    // The effect skeleton's flipX is set to isRight, the opposite of the bullet's
                    // own flip in Flip.
                    if (isRight)
                    {
                        vfx.transform.position = transform.position;
                        
                    }
                    else vfx.transform.position = new Vector3(transform.position.x + 0.5f, transform.position.y, 0f);
                    vfx.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().skeleton.flipX = isRight;
                    rigid.velocity = Vector3.zero;
                    DestroyIfSelf();
                }

            }
            if (other.tag == "Ground")
            {
                GameObject vfx = BattleManager.ins.CreateVFX("HitEffectGun");
                vfx.transform.position = transform.position;
                vfx.transform.rotation = transform.rotation;
                vfx.GetComponent<EffectHitScripts>().LauchEffect();
                rigid.velocity = Vector3.zero;
                DestroyIfSelf();
            }


        }
        public void DestroyIfSelf()
        {
            SimplePool.Despawn(gameObject);
        }
        protected void Flip()
        {
            skeletonAnimator.skeleton.flipX = !isRight;
        }
    }
}
