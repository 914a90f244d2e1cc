/*
 * A half-dial bar for health or experience: each frame it fills the image to currentPoint /
 * maxPoint, turns a pointer through up to 180 degrees and prints a percentage. The modes differ in
 * turning direction and rounding, and the values come from OnHitPoint or the first-time setters.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace BRITEVEX.UI
{
    public class BarHealthExp : MonoBehaviour
    {
        private enum TypeBar
        {
            Health,
            Exp
        }
        [SerializeField]
        private TypeBar typeBar;

        public Image bar;

        public RectTransform imgPoint;

        public Text text;

        public float currentPoint;
        public float maxPoint;
        private float pointAngle;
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
            float amount = currentPoint / maxPoint;
            bar.fillAmount = amount;
            if (typeBar == TypeBar.Health)
            {
                // Health turns the pointer clockwise (negative z) and rounds up, so 0.994 shows
                // 100%.
                pointAngle = amount * 180;
                imgPoint.localEulerAngles = new Vector3(0, 0, -pointAngle);
                text.text = Mathf.Ceil(amount * 100) + "%";
            }
            else
            {
                // Experience truncates instead, so 0.994 shows 99%, and turns the pointer the
                // other way.
                text.text = (int)(amount * 100) + "%";
                pointAngle = amount * 180;
                imgPoint.localEulerAngles = new Vector3(0, 0, pointAngle);
            }
        }

        #endregion

        #region SET TEXT
        public void OnHitPoint(float currentPoint)
        {
            this.currentPoint = currentPoint;
        }

        public void SetHitPointFristTime(float maxHitPoint)
        {
            maxPoint = maxHitPoint;
            currentPoint = maxHitPoint;
        }

        public void SetExpFirstTime(float maxExp, float currentExp)
        {
            // Unlike the health setter, this lets the bar start partly filled.
            maxPoint = maxExp;
            currentPoint = currentExp;
        }
        #endregion
    }
}
