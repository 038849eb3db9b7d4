/*
 * Each physics step sets a z-only rotation derived from the direction from this object to the
 * world origin.
 */
using UnityEngine;

public class RotateAroundPlayer : MonoBehaviour
{
    public Camera cam;
    void FixedUpdate()
    {
        Quaternion rot = Quaternion.LookRotation((Vector3.zero - transform.position).normalized, transform.TransformDirection(-Vector3.forward));
        transform.rotation = new Quaternion(0, 0, rot.z, rot.w);
    }
}
