/*
 * Spawns a press every 3.5 units along x while keeping 20 units ahead of the camera; the first is
 * at x 8.5.
 */
using UnityEngine;

public class GeneratorPress : MonoBehaviour
{
    public Transform cam;

    public GameObject press;

    float spawnPoint = 5f;
    void Update()
    {
        if (transform.position.x < cam.position.x + 20f)
        {
            spawnPoint += 3.5f;
            Instantiate(press, Vector2.right * spawnPoint, Quaternion.identity);
            transform.position = Vector2.right * spawnPoint;
        }
    }
}
