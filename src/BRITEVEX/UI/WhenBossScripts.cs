using UnityEngine;
namespace BRITEVEX.UI
{
    public class WhenBossScripts : MonoBehaviour
    {
        private CanvasGroup fadeGr;
        private float loadTime;
        private bool isLoad = true;
        private float minimumLogotime = 5;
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
            // Alpha is driven by the time since loadTime, which Open sets.
            fadeGr.alpha = 1f - (Time.time - loadTime);
            if (Time.time - loadTime > minimumLogotime && loadTime != 0f)
            {
                // Once minimumLogotime has passed since loadTime, alpha rises one per second. At 1
                // the group is hidden and Update stops working again.
                fadeGr.alpha = Time.time - loadTime - minimumLogotime;
                if (fadeGr.alpha >= 1)
                {
                    fadeGr.alpha = 0f;
                    isLoad = true;
                }
            }
        }

        /// <summary>
        /// Shows the group fully opaque. loadTime is never below minimumLogotime, so it is nonzero
        /// for the check in Update.
        /// </summary>
        public void Open()
        {
            isLoad = false;
            fadeGr.alpha = 1f;
            if (Time.time < minimumLogotime)
            {
                loadTime = minimumLogotime;
            }
            else
            {
                loadTime = Time.time;
            }
            Debug.Log("test");

        }
    }
}
