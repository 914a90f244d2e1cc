using UnityEngine;

public class FrogScroller : MonoBehaviour
{
    public float speed;
    private Vector2 startPos;
    // Start is called before the first frame update
    void Start()
    {
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolls left at speed and jumps back to the start every 16 units.
        float offset = Mathf.Repeat(Time.time * speed, 16);
        transform.position = (startPos + Vector2.left * offset);
    }
}
