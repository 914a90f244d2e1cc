/*
 * Camera extension methods: one scales an object so it exactly covers the camera's view at that
 * object's distance, the other shakes the camera through its CameraShake component if it has one.
 */
using UnityEngine;
using DG.Tweening;

namespace BRITEVEX.Battle
{
    public static class CameraExtension
    {
        public static void CameraFillOjbect(this Camera cam, GameObject objScale)
        {
            // Rotation is reset first so the viewport corners map to an axis-aligned rectangle,
            // with the object's distance used as the depth for those corners.
            cam.transform.rotation = Quaternion.Euler(Vector3.zero);
            float distance = (Vector3.Distance(objScale.transform.position, cam.transform.position));
            Vector3 leftBottom = cam.ViewportToWorldPoint(new Vector3(0f, 0f, distance));
            Vector3 rightTop = cam.ViewportToWorldPoint(new Vector3(1f, 1f, distance));
            Vector3 difference = rightTop - leftBottom;
            // Only x and y take the view size; z keeps the object's own scale.
            difference.z = objScale.transform.localScale.z;
            objScale.transform.localScale = difference;
        }


        public static void Shake(this Camera camera, CameraShake.Types type, CameraShake.TypesAxis axis = CameraShake.TypesAxis.All)
        {
            CameraShake shake = camera.GetComponent<CameraShake>();

            if (shake != null)
            {
                shake.ShakeCamera(type, axis);
            }
        } 
    }
}
