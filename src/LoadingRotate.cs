using UnityEngine;
using DG.Tweening;

public class LoadingRotate : MonoBehaviour
{
    [SerializeField]
    public float speedRotation = 10f;    
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Rotates about Z at speedRotation degrees per second; the default is 10.
        transform.Rotate(Vector3.forward * speedRotation * Time.deltaTime);
    }
       
}
