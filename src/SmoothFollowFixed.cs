/*
 * Camera follower stepped with physics: it stands distance behind the target along the target's
 * yaw and height above it, the height eased by heightDamping, looking at the target.
 */
using UnityEngine;

public class SmoothFollowFixed : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;

    void FixedUpdate()
    {
        if (!target)
        {
            return;
        }
        float wantedHeight = target.position.y + height;
        Vector3 pos = target.position - Quaternion.Euler(0, target.eulerAngles.y, 0) * Vector3.forward * distance;
        pos.y = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);
        transform.position = pos;
        transform.LookAt(target);
    }
}
