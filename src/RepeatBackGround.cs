using UnityEngine;

public class RepeatBackGround : MonoBehaviour
{
    SpriteRenderer sprite;
    float speed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The offset grows with Time.time, giving 0.5 UV units of scroll per second, so the
        // texture needs a repeating wrap mode.
        Vector2 offset = new Vector2(Time.time * speed,0);
        sprite.material.mainTextureOffset = offset;
    }
}
