/*
 * Controls the player character each frame. It turns horizontal input into velocity, jumps when
 * grounded, picks an animation state from input and vertical speed, and spawns a fireball on Q.
 * The sprite's flipX, set from input direction during the animation step, also decides which side
 * the fireball appears on and which way it flies.
 */
using UnityEngine;

public class Ovladanie_charakteru : MonoBehaviour
{
    [SerializeField]
    private float jump_force = 10;
    [SerializeField]
    private float move_speed = 6;

    private Rigidbody2D rb;
    private Animator anim;
    private SpriteRenderer sprite;
    private BoxCollider2D box_coll;
    [SerializeField]
    private LayerMask ground;

    /// <summary>
    /// The numeric order matters: the animator parameter "stav" receives the values 0 to 3 from
    /// this enum.
    /// </summary>
    private enum StavPohybu {statie, bezanie, skakanie, padanie};
    private GameObject fireball;
    private float os_x;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        box_coll = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        MoveLeftRight();
        Jump();
        Animation(); 
        // Fireball runs after Animation so that flipX already reflects this frame's input.
        Fireball();
    }

    private void MoveLeftRight()
    {
        os_x = Input.GetAxisRaw("Horizontal");
        // Velocity is overwritten every frame while keeping vertical speed, so horizontal movement
        // stops at once when there is no input.
        rb.velocity = new Vector2(move_speed * os_x, rb.velocity.y);
    }

    private void Jump()
    {
            
        // GetButtonDown is true only on the frame of the press, and the character must be grounded
        // on that same frame.
        if (Input.GetButtonDown("Jump") && OnGround()) {
            rb.velocity = new Vector2(rb.velocity.x, jump_force);
        }
    }

    private void Animation()
    {
        StavPohybu stav_pohybu;
        if (os_x > 0.0f)
        {
            stav_pohybu = StavPohybu.bezanie;
            // flipX keeps its last value when there is no input, so the character keeps facing the
            // way it last moved.
            sprite.flipX = false;
        }
        else if (os_x < 0.0f)
        {
            stav_pohybu = StavPohybu.bezanie;
            sprite.flipX = true;
        }

        else
        {
            stav_pohybu = StavPohybu.statie;
        }

        // Vertical motion overrides running and standing. The 0.01 dead zone avoids flicker from
        // tiny vertical speeds while on the ground.
        if (rb.velocity.y > .01f) 
        {
            stav_pohybu = StavPohybu.skakanie;
        }
        else if (rb.velocity.y < -.01f )
        {
            stav_pohybu = StavPohybu.padanie;
        }
      
        anim.SetInteger("stav", (int)stav_pohybu);
    }

    private bool OnGround()
    {
        // Casts the collider's own box 0.1 units downward against the ground layer; any hit counts
        // as grounded.
        return Physics2D.BoxCast(box_coll.bounds.center, box_coll.bounds.size, 0f, Vector2.down, .1f, ground);
    }

    private void Fireball()
    {
        if (Input.GetKeyDown(KeyCode.Q)) 
        {
            // The prefab is loaded on each press. The fireball spawns 0.7 units to the side the
            // character faces and 0.5 units up.
            fireball = Resources.Load<GameObject>("Fireball/Fireball");

            if (sprite.flipX == true)
            {
                fireball = Instantiate(fireball, gameObject.transform.position + new Vector3(-0.7f, 0.5f, 0), Quaternion.identity);
                // flipX is set right after Instantiate, before the fireball's Start reads it to
                // reverse its speed.
                fireball.GetComponent<SpriteRenderer>().flipX = true;
            }
            else
            {
                fireball = Instantiate(fireball, gameObject.transform.position + new Vector3(0.7f, 0.5f, 0), Quaternion.identity);
            }    
        }
    }
}
