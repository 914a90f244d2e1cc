using UnityEngine;
namespace BRITEVEX.Battle
{
    public class MoveCheckDamgeB20 : MonoBehaviour
    {
        /// <summary>
        /// Bone transforms assigned in the Unity inspector.
        /// </summary>
        public Transform[] bone;

        // Update is called once per frame
        void Update()
        {

        }
    }

}
