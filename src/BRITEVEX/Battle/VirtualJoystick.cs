using UnityEngine;

namespace BRITEVEX.Battle
{
    /// <summary>
    /// The on-screen stick: InputDirection is where it is pushed, -1 to 1 on each axis.
    /// </summary>
    public class VirtualJoystick : MonoBehaviour
    {
        public Vector3 InputDirection;
    }
}
