/*
 * A light that moves sideways at the speed given to Calculator, reverses every three seconds, and
 * damages the hero on any frame their x positions are within 0.05.
 */
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class LightMove : MonoBehaviour
    {
        float right;
        float left;
        private int index;
        private bool isRight;
        private float speed = 3f;
        private float timeChange;
        private float timeToChange = 3f;
        private float damage;

        public void Calculator(bool isRight, float damage, float speed)
        {
            right = transform.position.x + 5f;
            left = transform.position.x - 5f;
            this.isRight = isRight;
            this.timeChange = 0f;
            this.damage = damage;
            this.speed = speed;
        }

        void Update()
        {
            // Direction flips on a timer, not on position; at speed 3 each leg covers about 9
            // units.
            timeChange += Time.deltaTime;
            if (timeChange >= timeToChange)
            {
                timeChange = 0f;
                isRight = !isRight;
            }
            if (isRight)
            {
                transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector3.left * speed * Time.deltaTime);
            }

            // Damage lands on every frame the x gap stays under 0.05, whatever the y, so one slow
            // pass can hit several times.
            if (Mathf.Abs(transform.position.x - BattleManager.ins.heroPlayer.transform.position.x) < 0.05f)
            {
                BattleManager.ins.heroPlayer.TakeDamage(damage, false);
            }
        }
    }
}
