/*
 * Keeps the camera centred on the player, 0.5 units above, each frame while keeping its own z
 * depth.
 */
using UnityEngine;

public class Ovladanie_kamery : MonoBehaviour
{
    [SerializeField]
    private Transform player;

    private void Update()
    {
        transform.position = new Vector3(player.position.x, player.position.y + 0.5f, transform.position.z);
    }
}
