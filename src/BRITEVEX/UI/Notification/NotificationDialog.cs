using BRITEVEX.UISystem;
using TMPro;
using UnityEngine;

namespace BRITEVEX.UI.Notification
{
    /// <summary>
    /// Dialog that shows a one-line message, set with SetText before Show.
    /// </summary>
    public class NotificationDialog : UISystemScreen
    {
        [SerializeField]
        private TextMeshProUGUI notificationText;

        public void SetText(string text)
        {
            notificationText.text = text;
        }
    }
}
