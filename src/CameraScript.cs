/*
 * Each physics step, eases the camera toward the spot that would put the target at the centre of
 * its view, measured at the target's depth, with height pinned to zero.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public float dampTime = 0.3f;
    private Vector3 velocity = Vector3.zero;
    public Transform target;

    void FixedUpdate()
    {
        if (target)
        {
            Vector3 point = camera.WorldToViewportPoint(target.position);
            Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
            Vector3 destination = transform.position + delta;
            destination.y = 0;
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }

}
