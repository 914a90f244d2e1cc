/*
 * Drifts an effect at a fixed velocity and reports player contact. Fly stores the callback and the
 * x and y speeds, and Update moves the object by (x, y) units per second along its own axes. A
 * Player-tagged trigger invokes the callback without removing the object.
 */
using UnityEngine;
using DG.Tweening;
namespace BRITEVEX.Battle
{
    public class T1VFXMove : MonoBehaviour
    {
        public delegate void CallbackOnHitPlayer();
        public CallbackOnHitPlayer OnHitTarget;
        public float x;
        public float y;

        // Start is called before the first frame update
        void Start()
        {

        }
        public void Fly(CallbackOnHitPlayer onhit, float x, float y)
        {
            OnHitTarget = onhit;
            this.x = x;
            this.y = y;
        }

        // Update is called once per frame
        void Update()
        {
            transform.Translate(new Vector2(x, y) * Time.deltaTime);
        }
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Player")
            {
                OnHitTarget();
            }
        }
    }
}
