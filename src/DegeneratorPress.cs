/*
 * Puts its press at a random height between -1.2 and 1.2, and destroys the whole object once it is
 * 15 units behind the camera.
 */
using UnityEngine;

public class DegeneratorPress : MonoBehaviour
{
    public Transform press;

    Transform cam;

    void Start()
    {
        press.position = new Vector2(transform.position.x, Random.Range(-1.2f, 1.2f));
        cam = Camera.main.transform;
    }

    void Update()
    {
        if (transform.position.x < cam.position.x - 15)
        {
            Destroy(gameObject);
        }
    }
}
