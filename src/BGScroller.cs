using UnityEngine;

/// <summary>
/// A background layer that moves with the camera by its own fraction of the camera's way.
/// </summary>
public class BGScroller : MonoBehaviour
{
    public Transform cameraTransform;
    public float parallax;
    float startX;
    float cameraStartX;

    void Start()
    {
        startX = transform.position.x;
        cameraStartX = cameraTransform.position.x;
    }

    void LateUpdate()
    {
        transform.position = new Vector3(startX + (cameraTransform.position.x - cameraStartX) * parallax, transform.position.y);
    }
}
