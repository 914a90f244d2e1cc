/*
 * Shows a notification panel with a given message through Show, and hides it again when the
 * confirm button, wired up in Start, is clicked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AlreadyNameScripts : MonoBehaviour
{
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private TextMeshProUGUI textNoti;
    private void Start()
    {
        btnConfirm.onClick.AddListener(OnConfirm);
    }
    /// <summary>
    /// on confirm click
    /// </summary>
    private void OnConfirm()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the message before activating the panel, so the new text is already there when the
    /// panel appears.
    /// </summary>
    public void Show(string textNotification)
    {
        textNoti.text = textNotification;
        gameObject.SetActive(true);
    }
}
