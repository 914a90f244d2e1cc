using UnityEngine;

namespace BRITEVEX.Battle
{
    /// <summary>
    /// A pooled effect that goes back to the pool by itself once its time is up.
    /// </summary>
    public class VFXObject : MonoBehaviour
    {
        float lifeTime;

        public void AutoDestroyAfter(float time)
        {
            lifeTime = time;
        }

        void Update()
        {
            if (lifeTime > 0f)
            {
                lifeTime -= Time.deltaTime;
                if (lifeTime <= 0f)
                {
                    SimplePool.Despawn(gameObject);
                }
            }
        }
    }
}
