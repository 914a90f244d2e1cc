using UnityEngine;

/// <summary>
/// Spins its object around Z by 2 degrees each frame, so the speed depends on frame rate.
/// </summary>
public class ContainerCircle : MonoBehaviour
{
    int angle;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // int accumulates without wrapping until overflow. Euler takes the angle modulo 360
        // anyway.
        angle += 2;
        transform.rotation = Quaternion.Euler(0f, 0f, angle);
    }
}
