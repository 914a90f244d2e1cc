/// <summary>
/// The two extra missions of a level and its rewards, read as missionInformations[indexMap - 1].
/// </summary>
[System.Serializable]
public class MissionInformation
{
    public string Mission2;
    public string Mission3;
    public int valueGem;
    public int Gold1;
    public int Exp1;
}
