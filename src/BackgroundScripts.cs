/*
 * Moves a background layer sideways at one fifth of the camera's horizontal travel, for parallax;
 * Start records both starting positions that LateUpdate relies on.
 */
using UnityEngine;

public class BackgroundScripts : MonoBehaviour
{
    public float a;
    public float h;

    private Vector2 startPos;
    private Vector2 tempPos;
    private float speed = 0.5f,offset;
    private float startCameraX;
    

    void Start()
    {
        this.startPos = this.transform.position;
        // startCameraX plus offset equals the layer's starting x, so it begins exactly where it
        // was placed.
        this.offset = this.transform.position.x - Camera.main.transform.position.x;
        this.startCameraX = Camera.main.transform.position.x;
    }

    private void LateUpdate()
    {
        float cameraMoved = Camera.main.transform.position.x - this.startCameraX;
        
        // A camera 10 units from its start x puts the layer 2 units past its own start x.
        float newPos = this.startCameraX + this.offset + cameraMoved/5f;
        // A Lerp factor of 1 returns the target itself, so the layer snaps each frame; z is forced
        // to 0.
        this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(newPos, this.transform.position.y, 0), 1f );
    }
}
