using BRITEVEX.Battle;
using BRITEVEX.UISystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Splash screen built on UISystemScreen. Its Start and Update are empty, so all behaviour comes
/// from the base class.
/// </summary>
public class SplashScreen : UISystemScreen
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
