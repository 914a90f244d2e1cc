/*
 * Sets the attached camera's orthographic size once at start from a table of screen aspect ratios
 * rounded to two decimals, using 3.2 for any ratio not listed.
 */
using UnityEngine;

public class FixScreen : MonoBehaviour
{
    private Camera camera;
    private void Start()
    {
        camera = GetComponent<Camera>();
        EnableCamera();
    }

    private void Update()
    {

    }

    private void EnableCamera()
    {
        // The ratio is width over height, so a portrait screen gives less than 1 and takes the
        // default.
        float ratio = (float)Screen.width / Screen.height;
        // Rounding to hundredths lets the exact float comparisons match: 1920x1080 gives 1.777...,
        // which rounds to 1.78 and picks 2.56.
        float roundedRatio = Mathf.Round(ratio * 100) / 100;
        if (roundedRatio == 2.17f)
        {
            camera.orthographicSize = 2.16f;
        }
        else if (roundedRatio == 2.06f)
        {
            camera.orthographicSize = 2.33f;
        }
        else if (roundedRatio == 1.78f)
        {
            camera.orthographicSize = 2.56f;
        }
        else if (roundedRatio == 1.71f)
        {
            camera.orthographicSize = 2.7f;
        }
        else if (roundedRatio == 1.67f)
        {
            camera.orthographicSize = 2.93f;
        }
        else if (roundedRatio == 1.6f)
        {
            camera.orthographicSize = 3.3f;
        }
        else if (roundedRatio == 1.5f)
        {
            camera.orthographicSize = 3.6f;
        }
        else if (roundedRatio == 1.33f)
        {
            camera.orthographicSize = 4.06f;
        }
        else
        {
            camera.orthographicSize = 3.2f;
        }


        Debug.Log(string.Empty + roundedRatio);
    }
}
