namespace BRITEVEX.Battle
{
    /// <summary>
    /// Whose animation events a UnitAnimation passes on: its unitHeroObject or its unitEnemyObject.
    /// </summary>
    public enum TypeCharacter { Hero, Enemy }
}
