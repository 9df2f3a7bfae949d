/*
 * Each frame, eases the camera toward the target on both axes, then clamps x between the two
 * marker transforms and pins y at 8.5, so only the horizontal easing has any effect.
 */
using UnityEngine;

public class Custom2DCamera : MonoBehaviour
{
    public Transform target;
    public float smoothTime = 0.3F;
    private Vector2 velocity;
    
    public Transform farLeft;
    public Transform farRight;

    void Update()
    {
        transform.position = new Vector3(Mathf.SmoothDamp(transform.position.x, target.position.x, ref velocity.x, smoothTime), Mathf.SmoothDamp(transform.position.y, target.position.y, ref velocity.y, smoothTime), transform.position.z);
        Vector3 targetPos = transform.position;
        targetPos.x = Mathf.Clamp(targetPos.x, farLeft.position.x, farRight.position.x);
        targetPos.y = 8.5f;
        transform.position = targetPos;
    }

}
