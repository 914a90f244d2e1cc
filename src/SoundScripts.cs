/*
 * Plays short UI sound effects through one AudioSource using PlayOneShot, so clips can overlap;
 * DontDestroyOnLoad keeps the object alive across scene loads.
 */
using UnityEngine;

public class SoundScripts : MonoBehaviour
{
    private AudioSource audioSource;
    [SerializeField]private AudioClip clipButton;
    [SerializeField]private AudioClip buyButton;
    [SerializeField]private AudioClip startGameButton;
    [SerializeField]private AudioClip popup;
    // Start is called before the first frame update
    private void Start()
    {
        // The source is fetched in Start, so the PlayOneShoot methods need Start to have run.
        audioSource = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    public void PlayOneShoot()
    {
        audioSource.PlayOneShot(clipButton);
    }
    public void PlayOneShootBuy()
    {
        audioSource.PlayOneShot(buyButton);
    }
    public void PlayOneShootStartGame()
    {
        audioSource.PlayOneShot(startGameButton);
    }
    public void PlayOneShootPopup()
    {
        audioSource.PlayOneShot(popup);
    }
}
