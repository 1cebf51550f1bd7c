/*
 * Respawns a spike prefab, turned 180 degrees, at its first child's starting position once it has
 * had no children for 5 seconds. The new spike is parented to this object, so the child count
 * controls when the next one spawns.
 */
using UnityEngine;

public class BossSpike : MonoBehaviour
{
    private Vector3 spawnPosition;
    private float cooldown = 5f;
    private GameObject spike;
    private GameObject createdSpike;

    private void Start() {
        spike = Resources.Load<GameObject>("BossSpike/spikes");
        // Requires at least one child when Start runs.
        spawnPosition = transform.GetChild(0).transform.position;
    }

    private void Update() {
        if(transform.childCount <= 0 && cooldown <= 0) {
            createdSpike = Instantiate(spike, spawnPosition, Quaternion.Euler(0, 0, 180));
            createdSpike.transform.parent = gameObject.transform;
            cooldown = 5f;
        }
        else if(transform.childCount <= 0)
            cooldown -= Time.deltaTime;
        
    }
}
