/*
 * Spawns tunnel segments 30 units apart, starting at x 30, while keeping 30 units ahead of the
 * camera, each turned -90° about x.
 */
using UnityEngine;

public class GeneratorTunnel : MonoBehaviour
{
    public Transform cam;

    public GameObject tunnel;

    float spawnPoint;
    void Update()
    {
        if (transform.position.x < cam.position.x + 30f)
        {
            spawnPoint += 30f;
            Instantiate(tunnel, Vector2.right * spawnPoint, Quaternion.AngleAxis(-90f, Vector2.right));
            transform.position = Vector2.right * spawnPoint;
        }
    }
}
