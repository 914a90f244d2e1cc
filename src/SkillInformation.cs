/// <summary>
/// One skill of the skill tree. A struct: Perloader.AddSkill fills one variable and adds it 17
/// times, and each Add keeps its own copy.
/// </summary>
[System.Serializable]
public struct SkillInformation
{
    public string NameSkill;
    public string DesSkill;
    // Indexed by skill level, five steps each.
    public int[] ValueSkill;
    public int[] CostSkill;
}
