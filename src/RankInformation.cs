/// <summary>
/// One rank's rewards and the perks it lists.
/// </summary>
[System.Serializable]
public class RankInformation
{
    public int number1;
    public int number2;
    public string des1;
    public string des2;
    public string des3;
    public string des4;
}
