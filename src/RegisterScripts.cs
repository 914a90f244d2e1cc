using Firebase.Database;
using BRITEVEX.UISystem;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
public class RegisterScripts : MonoBehaviour
{
    [SerializeField]
    private TextAsset assetName;
    [SerializeField]
    private Button btnRandom;
    private string[] names;
    //last random index
    private int lastIndex;
    [SerializeField]
    private TMPro.TMP_InputField inputText;

    private void Start()
    {
        // Names are split on Windows line endings only; a file saved with bare newlines yields a
        // single entry holding every name.
        string[] tempArr = new string[1] { "\r\n" };
        names = assetName.text.Split(tempArr, System.StringSplitOptions.None);
        btnRandom.onClick.AddListener(OnRandom);
    }
    /// <summary>
    /// on random name click
    /// </summary>
    private void OnRandom()
    {
        // Random.Range with ints excludes the upper bound, so the last two entries are never
        // picked, e.g. with 10 entries only indexes 0..7 are possible.
        int temp = Random.Range(0, names.Length - 2);
        // Only one reroll is made, so the same name can still repeat twice in a row.
        if (temp == lastIndex)
        {
            temp = Random.Range(0, names.Length - 2);
        }
        inputText.text = names[temp];
        lastIndex = temp;
    }
}
