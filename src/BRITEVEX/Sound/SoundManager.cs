/*
 * Holds audio sources, serialized clips and on and off flags for music and sound, but the Awake,
 * Start and PlaySound bodies are empty, so calling PlaySound plays nothing.
 */
using UnityEngine;

namespace BRITEVEX.Sound
{
    public class SoundManager : MonoBehaviour
    {
        private AudioSource[] audioSource;
        private AudioSource audioSoundSource;
        private AudioSource audioMusicSource;
        private AudioClip audioWin;
        private AudioClip audioLose;
        [SerializeField]
        private AudioClip audioClip;
        [SerializeField]
        private AudioClip audioMain;
        [SerializeField]
        private AudioClip audioFighting;
        private AudioClip audioButton;
        private AudioClip audioClose;
        bool isOnMusic = true;
        bool isOnSound = true;
        void Awake()
        {

        }
        void Start()
        {

        }
        public void PlaySound(AudioSource source, AudioClip clip)
        {

        }
    }
}
