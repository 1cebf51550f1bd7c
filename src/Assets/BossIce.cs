/*
 * When a fireball enters this trigger, switches the parent spike's Rigidbody2D to Dynamic so the
 * spike falls under physics.
 */
using UnityEngine;

public class BossIce : MonoBehaviour
{
    private GameObject spike;
    private void Start() {
        spike = transform.parent.gameObject;        
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("fireball"))
        {
            spike.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }
}
