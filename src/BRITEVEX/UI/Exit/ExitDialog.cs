/*
 * A UISystemScreen whose single button closes the application through Application.Quit, wired in
 * Start.
 */
using UnityEngine;
using BRITEVEX.UISystem;
using UnityEngine.UI;
namespace BRITEVEX.UI.Exit
{
    public class ExitDialog : UISystemScreen
    {
        [SerializeField]
        private Button btnExitGame;
        private void Start()
        {
            btnExitGame.onClick.AddListener(Quit);
        }
        private void Quit ()
        {
            Application.Quit();
        }
    }
}
