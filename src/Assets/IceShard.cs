/*
 * Launches the shard at 5 units per second toward the character's position at spawn time and
 * points its up axis along that path. It removes itself when it hits the player or level geometry,
 * or once the boss is defeated.
 */
using UnityEngine;

public class IceShard : MonoBehaviour
{
    public Transform charakterTransform;
    private Rigidbody2D rb;
    public Boss boss;
    private float speed = 5f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        // charakterTransform must be set before Start, which Boss does right after Instantiate.
        // Later player movement does not re-aim the shard.
        Vector3 direction = (charakterTransform.position - transform.position).normalized;
        rb.velocity = direction * speed;
        transform.up = direction;
    }

    void Update()
    {
        if(boss.health <= 0) {
            Destroy(gameObject);
        }
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.CompareTag("Player") || collision.collider.CompareTag("levelCollider"))
        {
            Destroy(gameObject);
        }
    }
}
