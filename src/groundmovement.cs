/*
 * Each frame moves the ground along z to the player's z plus the offset's z, taking x and y from
 * this object's own position.
 */
using UnityEngine;

public class groundmovement : MonoBehaviour
{
    public Transform ground;
    public Transform player;
    public Vector3 offset;

    // Update is called once per frame
    void Update()
    {
        Vector3 groundposition = transform.position;
        groundposition.z=player.position.z+offset.z;
        ground.position= groundposition;
    }
}
