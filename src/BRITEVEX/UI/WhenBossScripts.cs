using UnityEngine;
namespace BRITEVEX.UI
{
    public class WhenBossScripts : MonoBehaviour
    {
        private CanvasGroup fadeGr;
        private float openTime;
        private bool isLoad = true;
        private float minimumShowTime = 5;
        // Start is called before the first frame update
        void Start()
        {
            fadeGr = GetComponent<CanvasGroup>();
        }

        // Update is called once per frame
        void Update()
        {
            if (isLoad)
            {
                return;
            }
            // Alpha is driven by the time since openTime, which Open sets.
            fadeGr.alpha = 1f - (Time.time - openTime);
            if (Time.time - openTime > minimumShowTime && openTime != 0f)
            {
                // Once minimumShowTime has passed since openTime, alpha rises one per second. At 1
                // the group is hidden and Update stops working again.
                fadeGr.alpha = Time.time - openTime - minimumShowTime;
                if (fadeGr.alpha >= 1)
                {
                    fadeGr.alpha = 0f;
                    isLoad = true;
                }
            }
        }

        /// <summary>
        /// Shows the group fully opaque. openTime is never below minimumShowTime, so it is nonzero
        /// for the check in Update.
        /// </summary>
        public void Open()
        {
            isLoad = false;
            fadeGr.alpha = 1f;
            if (Time.time < minimumShowTime)
            {
                openTime = minimumShowTime;
            }
            else
            {
                openTime = Time.time;
            }
            Debug.Log("test");

        }
    }
}
