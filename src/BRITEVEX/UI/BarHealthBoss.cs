/*
 * Boss health bar that each frame shows currentPoint / maxPoint on a slider and as a rounded-up
 * percentage, after SetHitPointFristTime has set the maximum.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace BRITEVEX.UI
{
    public class BarHealthBoss : MonoBehaviour
    {
        [SerializeField]
        private Text healthTxt;

        [SerializeField]
        private Slider sliderHealth;


        private float currentPoint;
        private float maxPoint;

        #region WORK

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            HealthChange();
        }

        private void HealthChange()
        {
            // Before SetHitPointFristTime both values are 0, and 0/0 gives NaN.
            float amount = currentPoint / maxPoint;
            sliderHealth.value = amount;
            // Ceil rounds up, so 0.2% shows as 1% and only zero health shows 0%.
            healthTxt.text = Mathf.Ceil(amount * 100) + "%";
        }

        #endregion

        #region SET TEXT
        public void SetHitPointFristTime(float maxHitPoint)
        {
            maxPoint = maxHitPoint;
            currentPoint = maxHitPoint;
        }

        public void OnHitPoint(float currentPoint)
        {
            this.currentPoint = currentPoint;
        }
        #endregion
    }
}
