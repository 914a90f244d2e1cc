/*
 * ShakeCamera restarts a countdown from duration, ignoring type and axis; LateUpdate nudges the
 * transform each frame until it runs out.
 */
using UnityEngine;

namespace BRITEVEX.Battle
{
    /// <summary>
    /// Shakes the camera it sits on for a moment (CameraExtension.Shake).
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        public enum Types { LOW }
        public enum TypesAxis { All }

        [SerializeField] private float duration = 0.2f;
        [SerializeField] private float strength = 0.05f;
        float timeShake;

        public void ShakeCamera(Types type, TypesAxis axis)
        {
            timeShake = duration;
        }

        void LateUpdate()
        {
            if (timeShake > 0f)
            {
                timeShake -= Time.deltaTime;
                // Each step is exactly strength long (sin² + cos² = 1), so 0.05 units by default.
                transform.position += new Vector3(Mathf.Sin(timeShake * 150f), Mathf.Cos(timeShake * 150f), 0f) * strength;
            }
        }
    }
}
