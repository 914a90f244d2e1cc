/*
 * A health pickup launched straight up that expires after the time given to OnAddForce, or is
 * collected within 1.5 units of a point above the hero, calling BattleManager.EachHealth and
 * showing a health popup.
 */
using UnityEngine;
namespace BRITEVEX.Battle
{
    public class HealthScripts : MonoBehaviour
    {
        private Rigidbody2D rigid;

        private AudioSource audioSource;

        private float lifetime = 5f;

        private void Awake()
        {
            rigid = GetComponent<Rigidbody2D>();
            audioSource = GetComponent<AudioSource>();
        }

        ///###EVENT
        public void OnAddForce(float time)
        {
            // The impulse is 7 straight up, with no sideways part.
            rigid.AddForce(new Vector2(0, 7), ForceMode2D.Impulse);
            lifetime = time;
        }

        private void Update()
        {
            if (lifetime > 0f)
            {
                lifetime -= Time.deltaTime;
                // Expiry does not return early, so the collection check below still runs in the
                // same frame.
                if (lifetime < 0f)
                {
                    DestroyItSelf();
                }
            }
            if (Vector2.Distance(transform.position, BattleManager.ins.heroPlayer.transform.position + BRITEVEX.Contans.CONSTANTS.halfOneY) <= 1.5f)
            {
                BattleManager.ins.EachHealth();
                CombatTextManager.ins.ShowImageHealth(this.transform.position, BRITEVEX.Contans.CONSTANTS.TwoY, 0.75f);
                audioSource.Play();
                DestroyItSelf();
            }

        }

        public void DestroyItSelf()
        {
            BattleManager.ins.DestroyGameObject(gameObject);
        }
    }
}
