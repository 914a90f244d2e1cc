using UnityEngine;

namespace BRITEVEX.Battle
{
    public static class Extensions
    {
        /// <summary>
        /// A table speed (heroes 100 and up) in world units per second: 100 gives 4.
        /// </summary>
        public static float MoveSpeed(this float speed)
        {
            return speed / 25f;
        }

        public static Vector2 ToVector2(this Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        /// <summary>
        /// Seconds as minutes and seconds: 95 gives "01:35".
        /// </summary>
        public static string ToMinandSec(this int seconds)
        {
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }
    }
}
