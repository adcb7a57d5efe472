/*
 * Keeps the camera's x a fixed distance from the hammer, measured once in Start; y and z stay put.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Transform hammer;

    float offset;

    void Start()
    {
        offset = transform.position.x - hammer.position.x;
    }

    void Update()
    {
        Vector3 tPos = transform.position;

        tPos.x = hammer.position.x + offset;

        transform.position = tPos;
    }
}
