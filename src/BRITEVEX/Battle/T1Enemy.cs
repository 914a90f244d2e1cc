/*
 * Runs a stationary enemy that launches a VFXT1 effect from one of three spawn points whenever its
 * attack timer allows. MoveAndAttack waits out the Appear state and the cooldown. DoAttack
 * triggers the animation, picks a spawn point and direction at random and launches the effect, and
 * the effect calls ProjectOnHit to damage the hero.
 */
using BRITEVEX.DB;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class T1Enemy : UnitEnemyObject
    {
        /// <summary>
        /// Per-level stats, indexed by level - 1. No speed is loaded, because this enemy does not
        /// walk.
        /// </summary>
        [SerializeField] T1DB[] dbLv;
        /// <summary>
        /// Spawn points for the effect; whichever one is picked must be assigned, or DoAttack
        /// throws.
        /// </summary>
        [SerializeField] Transform bornPosRight, bornPosLeft, bornPosBottom;
        public override void LauchEnemy(int level, Contans.CONSTANTS.Difficulty diff, bool isSpawnHealth)
        {
            damage = dbLv[level - 1].damage;
            hitPoint = dbLv[level - 1].health;
            attackPersecond = 1 / dbLv[level - 1].timeperSec;
            exp = dbLv[level - 1].exp;
            base.LauchEnemy(level, diff, isSpawnHealth);
        }
        public override void MoveAndAttack()
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Appear")) return;
            // Since attackPersecond is 1 / timeperSec, the wait between attacks equals timeperSec.
            if (timeToAttack >= 1 / attackPersecond)
            {
                DoAttack();
            }
        }
        public override void DoAttack()
        {
            if(!anim.GetCurrentAnimatorStateInfo(0).IsTag("Attack"))
            {
                anim.SetTrigger("Attack");
                var projectile = BattleManager.ins.CreateVFX("VFXT1");
                // Range(0, 4) gives 0 to 3. Values 2 and 3 both use the bottom point, with
                // opposite signs on the last argument, so the bottom point comes up half the time
                // and each side a quarter.
                int random = Random.Range(0, 4);
                if(random == 0)
                {
                    projectile.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -25));
                    projectile.transform.position = bornPosRight.position;
                    projectile.GetComponent<T1VFXMove>().Fly(ProjectOnHit, 1, -1.5f);
                } else if(random == 1)
                {
                    projectile.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 205));
                    projectile.transform.position = bornPosLeft.position;
                    projectile.GetComponent<T1VFXMove>().Fly(ProjectOnHit, 1, 1.5f);
                } else if (random == 2)
                {
                    projectile.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    projectile.transform.position = bornPosBottom.position;
                    projectile.GetComponent<T1VFXMove>().Fly(ProjectOnHit, 0, -2);
                } else
                {
                    projectile.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    projectile.transform.position = bornPosBottom.position;
                    projectile.GetComponent<T1VFXMove>().Fly(ProjectOnHit, 0, 2);
                }
                // The effect is parented after it is placed, so it stays with the BattleManager
                // rather than the enemy.
                projectile.transform.SetParent(BattleManager.ins.transform);
                PlaySound(attackClip);
                timeToAttack = 0;
            }
        }

        /// <summary>
        /// Takes no arguments and deals damage only if the hero still exists and is alive.
        /// </summary>
        public void ProjectOnHit ()
        {
            if (heroPlayer != null)
            {
                if (heroPlayer.isAlive)
                {
                    heroPlayer.TakeDamage(damage, false);
                }
            }
        }
    }
}
