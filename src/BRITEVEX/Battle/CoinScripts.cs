/*
 * A dropped coin that pops out sideways, flies toward the hero while
 * LevelManager.ins.boosterCanUse[3] is set, and is collected within 1.25 units of a point above
 * the hero, or removed when its lifetime runs out.
 */
using UnityEngine;
namespace BRITEVEX.Battle
{
    public class CoinScripts : MonoBehaviour
    {
        private Rigidbody2D rigid;

        private AudioSource audioSource;

        private float lifetime = 5f;

        private float speed = 6f;

        private void Awake()
        {
            rigid = GetComponent<Rigidbody2D>();
            audioSource = GetComponent<AudioSource>();
        }

        ///###EVENT
        public void OnAddForce(float time)
        {
            // Random.Range with int bounds excludes the upper bound, so x is -1 or 1 and the
            // upward impulse is 4, 5 or 6.
            rigid.AddForce(new Vector2(Random.Range(0, 2) > 0 ? -1 : 1, Random.Range(4, 7)), ForceMode2D.Impulse);
            lifetime = time;
        }

        private void Update()
        {
            // A lifetime of zero or less turns off expiry, so the coin then stays until collected.
            if (lifetime > 0f)
            {
                lifetime -= Time.deltaTime;
                if (lifetime < 0f)
                {
                    DestroyItSelf();
                    return;
                }
            }

            if (LevelManager.ins.boosterCanUse[3])
            {
                float step = speed * Time.deltaTime; // calculate distance to move

                transform.position = Vector2.MoveTowards(transform.position, BattleManager.ins.heroPlayer.transform.position + BRITEVEX.Contans.CONSTANTS.halfOneY, step);
            }


            // Collection is tested after any magnet move this frame, against the hero position
            // offset by CONSTANTS.halfOneY.
            if (Vector2.Distance(transform.position, BattleManager.ins.heroPlayer.transform.position + BRITEVEX.Contans.CONSTANTS.halfOneY) <= 1.25f)
            {
                BattleManager.ins.EachCoin();
                CombatTextManager.ins.ShowImageGold(3, this.transform.position, BRITEVEX.Contans.CONSTANTS.TwoY,0.75f);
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
