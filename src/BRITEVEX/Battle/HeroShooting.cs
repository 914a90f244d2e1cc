/*
 * Holds the settings for a hero's gun: damage per shot, seconds between shots and range, plus
 * fields for the gun's particles, line, audio and light, and an effect display time.
 */
using UnityEngine;
namespace BRITEVEX.Battle
{
    public class HeroShooting : MonoBehaviour
    {
        public int damagePerShot = 20;
        public float timeBetweenBullets = 0.6f;
        public float range = 5;
        private bool isShooting;
        float timer;
        int shootableMask;

        ParticleSystem gunParticels;
        LineRenderer gunLine;
        AudioSource gunAudio;
        Light gunLight;
        /// <summary>
        /// In seconds, like timeBetweenBullets.
        /// </summary>
        float effectDisplayTime = 0.2f;
        // Start is called before the first frame update
        void Start()
        {
        }
    }
}
