/*
 * Deals 10 damage to the UnitHeroObject of any object tagged Player that enters this object's 2D
 * trigger.
 */
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class M6EnemyTakeDamage : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.tag.Equals("Player"))
            {
                var heroPlayer = other.GetComponent<UnitHeroObject>();
                heroPlayer.TakeDamage(10);
                Debug.Log("test");
            }
           
        }
    }
}
