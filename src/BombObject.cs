using UnityEngine;

public class BombObject : MonoBehaviour
{
    [SerializeField]
    private Transform groundCheck;
    [SerializeField]
    private LayerMask grLayerMask;
    private float groundCheckRadius = 0.05f;
    [SerializeField]
    private float speedRotation = 50.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates at speedRotation degrees per second only while nothing on grLayerMask overlaps
        // groundCheck.
        Collider2D objectCheck2D = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, grLayerMask);
        if (objectCheck2D != null)
        {
            return;
        }
        transform.Rotate(Vector3.forward * speedRotation * Time.deltaTime);
    }
}
