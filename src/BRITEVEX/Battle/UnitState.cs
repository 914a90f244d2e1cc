namespace BRITEVEX.Battle
{
    /// <summary>
    /// What a hero is doing, as UnitHeroObject.unitState hands it to UnitAnimation.
    /// </summary>
    public enum UnitState { Idle, Run, Attack, Jump, JumpAttack, End_JumpAttack, Flash }
}
