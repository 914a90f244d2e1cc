using UnityEngine;

namespace BRITEVEX.UISystem
{
    /// <summary>
    /// Base of the menu screens and dialogs: a screen shows and hides its own object.
    /// </summary>
    public class UISystemScreen : MonoBehaviour
    {
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
