/*
 * Plain data record for a booster: a display name, a description, an integer value and its Types
 * category.
 */
namespace BRITEVEX.Map
{
    public class BoosterContainer
    {
        public string name;
        public string des;
        public int value;
        public Types type;
    }
}
