/*
 * Displays a number of up to two digits as two digit images, taking each digit's sprite from
 * comboTextSprires by its value, and hides the panel on request.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BRITEVEX.UI.InGame
{
    public class PanelComboText : MonoBehaviour
    {
        [SerializeField]
        Image img1;
        [SerializeField]
        Image img2;
        [SerializeField]
        Sprite[] comboTextSprires;
        public void Show(int score)
        {
            // Numbers of 100 or more skip the sprite update, so the panel reappears with its
            // previous digits. Example: 47 gives img1 sprite 4 and img2 sprite 7; 7 hides img1 and
            // shows sprite 7.
            if (score < 100)
            {
                int onesDigit = score % 10;
                score /= 10;
                if (score > 0)
                {
                    if (!img1.enabled)
                    {
                        img1.enabled = true;
                    }
                    img1.sprite = comboTextSprires[score];
                }
                else
                {
                    img1.enabled = false;
                }
                img2.sprite = comboTextSprires[onesDigit];
            }

            gameObject.SetActive(true);
        }
        public void OffPanel()
        {
            gameObject.SetActive(false);
        }
    }
}
