using UnityEngine;
using DG.Tweening;

public class RotateScripts : MonoBehaviour
{
    [SerializeField]
    float speedRotation;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates about Z at speedRotation degrees per second, independent of frame rate.
        transform.Rotate(Vector3.forward * speedRotation * Time.deltaTime);
    }
       
}
