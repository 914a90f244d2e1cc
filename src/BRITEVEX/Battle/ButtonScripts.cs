/*
 * Relays pointer down and up on this UI element to BattleManager.ins.OnClick with the configured
 * type, passing true on press and false on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using BRITEVEX.Contans;
namespace BRITEVEX.Battle
{
    public class ButtonScripts : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public CONSTANTS.ButtonType type;

        public void OnPointerDown(PointerEventData eventData)
        {
            BattleManager.ins.OnClick(type, true);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            BattleManager.ins.OnClick(type, false);
        }
    }
}
