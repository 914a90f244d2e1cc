using UnityEngine;

namespace BRITEVEX.UI.Upgrade
{
    /// <summary>
    /// One node of the skill tree: its lock mark, its line from the node before it, and its
    /// selection highlight. Its button calls SkillUpgrade.SetSkill with the node's 1-based number.
    /// </summary>
    public class SkillItemScript : MonoBehaviour
    {
        /// <summary>
        /// True while the node can be bought. SkillUpgrade.UnLockButton reads it.
        /// </summary>
        public bool isUnLock;
        [SerializeField] GameObject lockImg;
        [SerializeField] GameObject lineLight;
        [SerializeField] GameObject lightObj;

        /// <summary>
        /// Highlights the node; the caller keeps the highlight to hide it when another is chosen.
        /// </summary>
        public GameObject Click()
        {
            lightObj.SetActive(true);
            return lightObj;
        }

        /// <summary>
        /// Closes the node and clears its highlight, as SkillUpgrade.Init starts from a closed tree.
        /// </summary>
        public void Lock()
        {
            isUnLock = false;
            lockImg.SetActive(true);
            lightObj.SetActive(false);
        }

        public void Unlock()
        {
            isUnLock = true;
            lockImg.SetActive(false);
        }

        public void LockLight()
        {
            lineLight.SetActive(false);
        }

        public void UnLockLight()
        {
            lineLight.SetActive(true);
        }
    }
}
