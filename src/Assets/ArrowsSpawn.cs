/*
 * Moves the object toward the second waypoint at speed units per second and, once within 0.1 units
 * of it, snaps it back to the first waypoint, looping forever.
 */
using UnityEngine;

public class ArrowsSpawn : MonoBehaviour
{
    [SerializeField] private float speed = 5f;
    [SerializeField] private GameObject[] waypoints;
    // Update is called once per frame
    void Update()
    {
        if (Vector2.Distance(waypoints[1].transform.position, transform.position) < 0.1f) {
            transform.position = waypoints[0].transform.position;
        }
        transform.position = Vector2.MoveTowards(transform.position, waypoints[1].transform.position, Time.deltaTime * speed);
    }
}
