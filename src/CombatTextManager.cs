using UnityEngine;

/// <summary>
/// Floating texts of the battle (damage numbers, Miss, picked gold and health, rank up), each a
/// pooled CombatText that rises by motion and goes back to the pool after duration.
/// </summary>
public class CombatTextManager : MonoBehaviour
{
    public static CombatTextManager ins;
    [SerializeField] private GameObject combatText;
    [SerializeField] private Sprite goldSprite;
    [SerializeField] private Sprite healthSprite;
    [SerializeField] private Color colorEnemy = Color.white;
    [SerializeField] private Color colorCrit = Color.yellow;
    [SerializeField] private Color colorHero = Color.red;
    [SerializeField] private Color colorLoot = Color.green;

    void Awake()
    {
        ins = this;
    }

    /// <summary>
    /// size is the font size of the art; the text keeps the prefab's.
    /// </summary>
    public void Show(string text, int size, Color color, Vector3 pos, Vector3 motion, float duration)
    {
        Spawn(text, color, null, pos, motion, duration, false);
    }

    public void ShowImageHero(int amount, Vector3 pos, Vector3 motion, float duration)
    {
        Spawn("-" + amount, colorHero, null, pos, motion, duration, false);
    }

    public void ShowImageEnemy(int amount, bool isCrit, Vector3 pos, Vector3 motion, float duration)
    {
        Spawn(amount.ToString(), isCrit ? colorCrit : colorEnemy, null, pos, motion, duration, isCrit);
    }

    public void ShowImageGold(int amount, Vector3 pos, Vector3 motion, float duration)
    {
        Spawn("+" + amount, colorLoot, goldSprite, pos, motion, duration, false);
    }

    public void ShowImageHealth(Vector3 pos, Vector3 motion, float duration)
    {
        Spawn("+HP", colorLoot, healthSprite, pos, motion, duration, false);
    }

    public void ShowRankUp(Vector3 pos, Vector3 motion, float duration)
    {
        Spawn("Rank Up", colorLoot, null, pos, motion, duration, false);
    }

    void Spawn(string text, Color color, Sprite loot, Vector3 pos, Vector3 motion, float duration, bool isCrit)
    {
        var c = SimplePool.Spawn(combatText, pos, Quaternion.identity).GetComponent<CombatText>();
        c.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        c.txt.text = text;
        c.txt.color = color;
        c.lootImg.sprite = loot;
        c.lootImg.gameObject.SetActive(loot != null);
        c.motion = motion;
        c.duration = duration;
        c.Show(isCrit);
    }
}
