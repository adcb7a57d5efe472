/*
 * Destroys this tunnel segment once it is more than 30 units behind the camera.
 */
using UnityEngine;

public class DegeneratorTunnel : MonoBehaviour
{
    Transform cam;

    void Start()
    {
        cam = Camera.main.transform;
    }

    void Update()
    {
        if (transform.position.x < cam.position.x - 30)
        {
            Destroy(gameObject);
        }
    }
}
