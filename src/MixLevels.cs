/*
 * Writes a volume level to the mixer's exposed SFXVol or BackGroundVol parameter and stores the
 * same level on Perloader.ins.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MixLevels : MonoBehaviour
{
    public AudioMixer masterMixer;

    public void SetSfxLv(float sfxLv)
    {
        masterMixer.SetFloat("SFXVol", sfxLv);
        Perloader.ins.fxVol = sfxLv;
    }

    public void SetMusicLv(float musicLv)
    {
        masterMixer.SetFloat("BackGroundVol", musicLv);
        Perloader.ins.bgVol = musicLv;
    }

}
