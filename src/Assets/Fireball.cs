/*
 * Moves a fireball sideways at 5 units per second, leftward if its sprite was flipped before
 * Start. It destroys itself when it hits ice (destroying the ice too), the boss or level geometry.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    private float fireball_speed = 5f;
    private SpriteRenderer fireball_sprite;

    // Start is called before the first frame update
    void Start()
    {
        fireball_sprite = GetComponent<SpriteRenderer>();
        // The direction is fixed once, here. The spawner must set flipX before this Start runs,
        // and Ovladanie_charakteru does so right after Instantiate.
        if(fireball_sprite.flipX == true)
        {
            fireball_speed *= -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        MoveFireball();
    }

    void MoveFireball()
    {
        gameObject.transform.position += new Vector3(fireball_speed, 0, 0) * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("ice"))
        {
            Destroy(collision.gameObject);
            Destroy(gameObject);
        }

        if(collision.gameObject.CompareTag("Boss") || collision.gameObject.CompareTag("levelCollider"))
        {
            Destroy(gameObject);
        }
    }
}
