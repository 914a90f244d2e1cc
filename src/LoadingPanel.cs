using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading cover of the persistent root: LoadLevel shows it, loads the scene through
/// SceneManager and hides it once the new scene runs.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    public static LoadingPanel ins;
    [SerializeField] private GameObject panel;

    void Awake()
    {
        ins = this;
    }

    public void LoadLevel(string sceneName)
    {
        panel.SetActive(true);
        StartCoroutine(Load(sceneName));
    }

    IEnumerator Load(string sceneName)
    {
        // The caller finishes its frame (PlayGameDialog reads its circles after this call).
        yield return null;
        SceneManager.LoadScene(sceneName);
        yield return null;
        panel.SetActive(false);
    }
}
