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
        Vector3 tPos = transform.position;

        // Tunnel pieces are 30 long, so they are removed a full piece behind the camera.
        if (tPos.x < cam.position.x - 30)
        {
            Destroy(gameObject);
        }
    }
}
