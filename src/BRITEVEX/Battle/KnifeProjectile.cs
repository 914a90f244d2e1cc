/*
 * A knife that turns to face its target, then after one second flies straight at a point above it;
 * on arrival it returns itself to SimplePool and damages the target's UnitEnemyObject. The
 * overload taking only a facing just activates and orients it; the one taking damage and target
 * starts the flight, detaches it from its parent and fires the Attack trigger.
 */
using UnityEngine;
using DG.Tweening;
using BRITEVEX.Contans;
using Spine.Unity;
namespace BRITEVEX.Battle
{
    public class KnifeProjectile : MonoBehaviour
    {
        [SerializeField]
        private Animator anim;
        [SerializeField]
        private SkeletonAnimator skeletonAnimator;
        private float damage;
        private Transform target;
        private bool isFly;
        private bool isFacingRight = true;
        public bool isChooseAttack;
        public float offset;
        Vector2 startPos;
        /// <summary>
        /// Added to the target position so the knife aims 0.75 above the target's pivot.
        /// </summary>
        private Vector3 aimOffset = new Vector3(0f, 0.75f, 0f);
        float timeWaitMove;
        Vector3 nextPos;
        private Vector3 tarPos;

        public void LauchAttack(bool isFacingRight)
        {
            gameObject.SetActive(true);
            transform.rotation = Quaternion.EulerAngles(new Vector3(0f, 0f, 0f));

            if (isFacingRight)
            {
                skeletonAnimator.skeleton.flipX = true;
            }
            else
            {
                skeletonAnimator.skeleton.flipX = false;
            }
        }

        public void LauchAttack(float damage, Transform target)
        {
            this.target = target;
            this.damage = damage;

            isFly = true;
            isChooseAttack = true;
            startPos = transform.position;
            transform.SetParent(null);

            if (target.position.x > transform.position.x)
            {
                skeletonAnimator.skeleton.flipX = true;
            }
            else
            {
                skeletonAnimator.skeleton.flipX = false;
            }

            anim.SetTrigger("Attack");
        }
        private void Update()
        {
            if (!isFly)
            {
                return;
            }

            // The aim point is recomputed every frame, so a moving target is followed.
            tarPos = target.position + aimOffset;

            if (target.position.x - transform.position.x > 0)
            {
                // For a target on the left the vector is reversed, turning the angle by 180
                // degrees to match the flipped, left-facing skeleton.
                transform.rotation = LookAt2D(tarPos - transform.position, true);
            }
            else
            {
                transform.rotation = LookAt2D(transform.position - tarPos, false);

            }


            // The timer runs through the flight and is reset only on arrival, so for the first
            // second the knife only rotates.
            timeWaitMove += Time.deltaTime;

            if (timeWaitMove > 1f)
            {
                float step = 5 * Time.deltaTime; // calculate distance to move


                // When this frame's step of 5 units per second reaches the aim point, the knife
                // snaps to the target's pivot; at 60 fps the step is about 0.083.
                if (step >= Vector2.Distance(transform.position.ToVector2(), tarPos))
                {
                    transform.position = target.position;
                    DestroyIfSelf();
                    target.GetComponent<UnitEnemyObject>().TakeDamage(damage, false, false);
                    // Clearing both flags and the timer readies this pooled instance for its next
                    // launch.
                    isFly = false;
                    isChooseAttack = false;
                    timeWaitMove = 0f;
                }
                else
                {
                    transform.position = Vector2.MoveTowards(transform.position, tarPos, step);
                }
            }
        }

        /// <summary>
        /// Arc path: x moves at 5 units per second, y follows the start-to-target line plus a
        /// height that is zero at both ends and 1 at the midpoint; with distX 4 and nextX - x0 = 2,
        /// height = 2 * -2 / (-0.25 * 16) = 1.
        /// </summary>
        private void Test()
        {
            float x0 = startPos.x, x1 = target.position.x, distX=x1-x0;
            float nextX = Mathf.MoveTowards(transform.position.x, x1, 5 * Time.deltaTime);
            float baseY = Mathf.Lerp(startPos.y, target.position.y, (nextX - x0) / distX);
            float height = (nextX - x0) * (nextX - x1) / (-0.25f * distX * distX);
            nextPos =new Vector3(nextX, baseY + height, transform.position.z);

            transform.rotation = LookAt2D(nextPos - transform.position, false);

            transform.position = nextPos;

            if (Vector2.Distance(transform.position, target.position) < 0.2f)
            {
                transform.position = target.position;
                DestroyIfSelf();
                target.GetComponent<UnitEnemyObject>().TakeDamage(damage, false, false);
                isFly = false;
                isChooseAttack = false;
                timeWaitMove = 0f;
            }

        }

        public void Flip()
        {
            if (!isFly)
            {
                if (skeletonAnimator != null)
                {
                    skeletonAnimator.skeleton.flipX = !skeletonAnimator.skeleton.flipX;
                }
                isFacingRight = !isFacingRight;
            }
        }

        void DestroyIfSelf()
        {
            SimplePool.Despawn(this.gameObject);
        }

        /// <summary>
        /// Rotates about z by the angle of forwards measured from +x, via Atan2 in degrees; (0, 1)
        /// gives 90.
        /// </summary>
        private Quaternion LookAt2D(Vector3 forwards,bool check)
        {
            return Quaternion.Euler(0f, 0f, Mathf.Atan2(forwards.y, forwards.x) * Mathf.Rad2Deg);
        }
    }
}
