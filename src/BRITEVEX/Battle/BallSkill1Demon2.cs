/*
 * Pooled projectile for a demon skill. One of three launch methods stores the damage and pushes
 * the body with a fixed force mirrored by facing. On its first trigger contact with a
 * Ground-tagged collider, it spawns an impact effect, returns itself to the pool and damages every
 * alive enemy within 2 units of the landing point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class BallSkill1Demon2 : MonoBehaviour
    {
        private Rigidbody2D rigid;
        private float damage;
        private int indexVFX;

        private void Awake()
        {
            rigid = GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// The three launch variants trade horizontal push for vertical push: (30,20), (20,25) and
        /// (10,30). Variant 1 throws widest and variant 3 arcs highest; isRight only sets the sign
        /// of x.
        /// </summary>
        public void LauchProjectile1(float damage, bool isRight)
        {
            this.damage = damage;
            rigid.AddForce(new Vector2((isRight) ? 30 : -30, 20));
            indexVFX = 1;
        }

        public void LauchProjectile2(float damage, bool isRight)
        {
            this.damage = damage;

            rigid.AddForce(new Vector2((isRight) ? 20 : -20, 25));
            indexVFX = 2;
        }

        public void LauchProjectile3(float damage, bool isRight)
        {
            this.damage = damage;
            rigid.AddForce(new Vector2((isRight) ? 10 : -10, 30));
            indexVFX = 3;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Only ground contact counts; overlapping enemies or any other trigger does nothing.
            if (other.tag == "Ground")
            {

                var vfx = BattleManager.ins.CreateVFX("VFXSkill1Demon");
                vfx.transform.position = this.transform.position;
                vfx.transform.SetParent(BattleManager.ins.transform);
                DestroyIfSelf();
                Debug.Log("test");
                List<UnitEnemyObject> enemys = SpawnEnemyManager.ins.GetEnemyAlive();
                for (int i = 0; i < enemys.Count; i++)
                {
                    if(Vector2.Distance(transform.position, enemys[i].transform.position) < 2f)
                    {
                        enemys[i].TakeDamage(damage, false, false);
                    }
                }
            }
        }

        public void DestroyIfSelf()
        {
            SimplePool.Despawn(gameObject);
        }
    }
}
