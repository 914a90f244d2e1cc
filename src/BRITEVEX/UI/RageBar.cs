/*
 * A rage meter that fills as currentPoint / maxPoint, then drains over 15 seconds once full, then
 * stops. SetHitPointFristTime starts filling from zero, and OnHitPointUseBoost marks a boost so
 * the end of the drain starts filling again instead of stopping.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BRITEVEX.UI
{
    public class RageBar : MonoBehaviour
    {
        private bool isRage;
        private bool isTime;

        public Image bar;

        public float currentPoint;
        public float maxPoint;
        public float currentTime;
        private float timeRage;
        private bool isDone;
        private bool isUseBoots;

        private void Update()
        {
            if (isDone)
            {
                return;
            }
            if (isRage)
            {
                HealthChange();
            }
            else if (isTime)
            {
                // At 15 seconds with no boost, updates stop and the last fill stays; with a boost,
                // time resets and filling resumes, though TimeRage still runs once in this frame.
                if (currentTime >= 15 && !isUseBoots)
                {
                    isDone = true;
                }

                else if (currentTime >= 15 && isUseBoots)
                {
                    isUseBoots = false;
                    currentTime = 0f;
                    isRage = true;
                }

                TimeRage();
            }
        }

        private void HealthChange()
        {
            float amount = currentPoint / maxPoint;
            bar.fillAmount = amount;
            if (amount >= 1)
            {
                isTime = true;
                isRage = false;
            }
        }

        private void TimeRage()
        {
            currentTime += Time.deltaTime;
            // Drains linearly from 1 at 0 s to 0 at 15 s, so 7.5 s gives 0.5.
            float amount = (15 - currentTime)/15;
            bar.fillAmount = amount;
        }

        //### SET VALUE ###
        public void OnHitPoint(float currentPoint)
        {
            this.currentPoint = currentPoint;
        }

        public void OnHitPointUseBoost(float currentPoint)
        {
            this.currentPoint = currentPoint;
            isUseBoots = true;
        }

        public void SetHitPointFristTime(float maxHitPoint)
        {
            isRage = true;
            maxPoint = maxHitPoint;
            currentPoint = 0f;
        }

    }
}
