/*
 * Floats a pooled combat popup away from its spawn point and returns it to SimplePool after
 * duration seconds. Show stamps the start time and the crit flag. Update moves the popup by motion
 * per second, keeps it facing away from the main camera, and pulses the scale of a crit popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatText : MonoBehaviour
{
    public float duration = 3f;
    public bool isActive;
    public Text txt;
    public Image lootImg;
    public Vector3 motion;
    public float lastShow;
    public Image calculator;
    public Image number1;
    public Image number2;
    public Image number3;
    bool isCrit;
    private void Awake()
    {
        txt = GetComponent<Text>();
    }

    private void Update()
    {
        if (Time.time - lastShow > duration)
        {
            SimplePool.Despawn(this.gameObject);
            transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            isCrit = false;
        }
        transform.position += motion * Time.deltaTime;
        transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position);
        if (isCrit)
        {
            // Crit pulse: x and y grow by 0.001 per frame up to 0.015, then alternate between
            // 0.015 and 0.014. y is copied from x and z is left unchanged.
            if (transform.localScale.x < 0.015f)
            {
                transform.localScale = new Vector3(transform.localScale.x + 0.001f, transform.localScale.x + 0.001f, transform.localScale.z);
            }
            else if (transform.localScale.x >= 0.015f)
            {
                transform.localScale = new Vector3(transform.localScale.x - 0.001f, transform.localScale.x - 0.001f, transform.localScale.z);
            }
        }

    }
    public void Show(bool isCrit = false)
    {
        lastShow = Time.time;
        this.isCrit = isCrit;
    }
}
