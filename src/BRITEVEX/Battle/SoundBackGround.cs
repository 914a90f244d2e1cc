/*
 * Plays battle background music on this object's AudioSource. Start picks clips[0] when
 * LevelManager's indexMap is odd and clips[1] when it is even. PlaySoundBoss switches to clips[2],
 * and StopSound halts playback.
 */
using BRITEVEX.Battle;
using UnityEngine;

namespace BRITEVEX.Battle
{
    public class SoundBackGround : MonoBehaviour
    {
        private AudioSource audioSource;
        [SerializeField] private AudioClip[] clips;
        [SerializeField] private AudioClip winClips;
        [SerializeField] private AudioClip loseClips;
        // Start is called before the first frame update
        void Start()
        {
            // The AudioSource is fetched here, so PlaySoundBoss and StopSound need Start to have
            // run first.
            audioSource = GetComponent<AudioSource>();
            if (LevelManager.ins.indexMap % 2 != 0)
            {
                PlaySound(clips[0]);
            }
            else
            {
                PlaySound(clips[1]);
            }
        }

        private void PlaySound(AudioClip clip)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }

        public void PlaySoundBoss()
        {
            audioSource.clip = clips[2];
            audioSource.Play();
        }

        public void StopSound()
        {
            audioSource.Stop();
        }


    }
}
