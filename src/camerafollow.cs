/*
 * Each physics step eases the camera toward the player's position plus the offset, then aims the
 * camera at the player.
 */
using UnityEngine;

public class camerafollow : MonoBehaviour
{
    public Transform player;
    public Vector3 offset;
    public float speed= 0.125f;
    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate()
    {
        Vector3 desiredposition= player.position+offset;
        // A speed of 0.125 closes one eighth of the remaining gap on each step.
        Vector3 smoothedposition = Vector3.Lerp(transform.position, desiredposition, speed);
        transform.position = smoothedposition;
        transform.LookAt(player);
    }
}
