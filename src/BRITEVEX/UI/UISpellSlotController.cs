/*
 * A skill slot whose icon is loaded from Resources under UI/SkillIcon and whose overlay drains at
 * one full fill per coolDownSkill seconds while isCoolingDown is set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
namespace BRITEVEX.UI
{
    public class UISpellSlotController : MonoBehaviour
    {
        [SerializeField]
        private Image skillSprite;

        [SerializeField]
        private Image skillFill;

        private bool isCoolingDown;
        private float coolDownSkill;
        private void LoadSkill(string name, float coolDownSkill)
        {
            skillSprite.sprite = Resources.Load<Sprite>(string.Format("UI/SkillIcon/{0}", name));
            this.coolDownSkill = coolDownSkill;
        }

        private void Update()
        {
            if (isCoolingDown)
            {
                skillFill.fillAmount -= 1.0f / coolDownSkill * Time.deltaTime;
                // Within 0.01 of empty the fill snaps to zero and the countdown ends.
                if (skillFill.fillAmount <= 0.01f)
                {
                    skillFill.fillAmount = 0;
                    isCoolingDown = false;
                }
            }
        }
    }
}
