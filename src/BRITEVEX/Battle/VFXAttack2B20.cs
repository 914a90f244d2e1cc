/*
 * Sends an attack effect in a straight line and hands player contact back to its caller.
 * LauchAttack stores the speed, facing and hit callback, and Update moves the object right or left
 * along its own axes by speed units per second. On touching a Player-tagged collider it invokes
 * the callback and returns itself to SimplePool.
 */
using UnityEngine;
using DG.Tweening;

namespace BRITEVEX.Battle
{
    public class VFXAttack2B20 : MonoBehaviour
    {
        public delegate void CallbackOnHitTarget();
        public CallbackOnHitTarget OnHitTarget;
        float damage;
        float speed;
        bool isFacingRight;

        public void LauchAttack(float damage, float speed, bool isFacingRight, CallbackOnHitTarget OnHitTarget)
        {
            this.damage = damage;
            this.speed = speed;
            this.isFacingRight = isFacingRight;
            this.OnHitTarget = OnHitTarget;
        }
        private void Update()
        {
            if (isFacingRight)
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
            }
            else transform.Translate(Vector2.left * speed * Time.deltaTime);
        }
        private void OnTriggerEnter2D(Collider2D other)
        {
            if(other.tag == "Player")
            {               
                OnHitTarget();
                DestroyIfSelf();
                Debug.Log("test damage");
            }
        }
        public void DestroyIfSelf()
        {
                SimplePool.Despawn(gameObject);
        }
    }
}
