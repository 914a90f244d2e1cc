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
        // Names are split on Windows or bare line endings; empty lines, such as after the last
        // name, are dropped.
        string[] lineEndings = new string[2] { "\r\n", "\n" };
        names = assetName.text.Split(lineEndings, System.StringSplitOptions.RemoveEmptyEntries);
        btnRandom.onClick.AddListener(OnRandom);
    }
    /// <summary>
    /// on random name click
    /// </summary>
    private void OnRandom()
    {
        // Random.Range with ints excludes the upper bound, so every name can be picked.
        int index = Random.Range(0, names.Length);
        // Only one reroll is made, so the same name can still repeat twice in a row.
        if (index == lastIndex)
        {
            index = Random.Range(0, names.Length);
        }
        inputText.text = names[index];
        lastIndex = index;
    }
}
