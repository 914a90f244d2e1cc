/*
 * Follows the hero in LateUpdate once BattleManager signals a spawn, easing toward the hero and
 * clamping to the horizontal range set by SetClampX and a fixed vertical band.
 */
using UnityEngine;
namespace BRITEVEX.Battle
{
    public class CameraManager : MonoBehaviour
    {
        public static CameraManager ins;

        private Transform target;
        public float smoothing;
        private Vector3 offset;
        private float lowY;
        private float minX;
        private float maxX;
        // Start is called before the first frame update
        void Start()
        {
            // FindPlayer runs on each SpawnPlayer event, so the target is taken again whenever a
            // hero is spawned.
            BattleManager.ins.SpawnPlayer.AddListener(FindPlayer);
        }

        private void LateUpdate()
        {
            if (target == null || !BattleManager.ins.isPlay)
            {
                return;
            }


            Vector3 targetCamPos = target.position + offset;

            // Lerp by smoothing times deltaTime covers a fraction of the remaining gap each frame;
            // x is then clamped to minX..maxX (both 0 until SetClampX is called), y to 0..0.51,
            // and z fixed at -10.
            transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), Mathf.Clamp(transform.position.y, 0f, 0.51f), -10);
        }

        private void FindPlayer()
        {
            target = BattleManager.ins.heroPlayer.transform;
            offset = new Vector3(0f, 0f, 0f);
            lowY = transform.position.y;

        }

        public void SetClampX(float minX, float maxX)
        {
            this.minX = minX;
            this.maxX = maxX;
        }
    }
}
