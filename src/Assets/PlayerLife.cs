/*
 * Manages the player's three hearts and respawning. Touching traps, the boss or ice shards, or
 * pressing R, freezes the body and starts the death animation. Die removes a heart, updates the
 * heart display and returns the player to the respawn point, or reloads the scene once no hearts
 * remain. Touching a checkpoint moves the respawn point there and removes the checkpoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerLife : MonoBehaviour
{
    private int pocet_srdce = 3;
    [SerializeField]
    private GameObject[] checkpoints;
    private Rigidbody2D rb;
    private Animator anim_player;
    private Vector3 start_position;
    [SerializeField]
    private Hearts hearts;
    [SerializeField]
    private AudioSource death_sound;


    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim_player = GetComponent<Animator>();
        pocet_srdce = 3;
        start_position = GetComponent<Transform>().position;
    }

    // Update is called once per frame
    void Update()
    {
        Reset();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("traps") || collision.gameObject.CompareTag("Boss") || collision.gameObject.CompareTag("iceShard"))
        {
            death_sound.Play();
            // A Static body stops moving and is not affected by physics until Die sets it back to
            // Dynamic.
            rb.bodyType = RigidbodyType2D.Static;
            anim_player.SetTrigger("smrt");
        }
        if (collision.gameObject.CompareTag("checkpoint"))
        {
            start_position = collision.gameObject.transform.position;
            // Destroying the checkpoint means each one can move the respawn point only once.
            Destroy(collision.gameObject);
        }
    }

    private void Die()
    {
        pocet_srdce--;
        // Starting from 3, the first three deaths leave 2, 1 and 0 hearts and respawn each time;
        // the fourth brings the count to -1 and reloads the level.
        if (pocet_srdce >= 0)
        {
            hearts.ChangeSprite(pocet_srdce);
            GetComponent<Transform>().position = start_position;
            rb.bodyType = RigidbodyType2D.Dynamic;
        }
        else
        {
            RestartLevel();
        }
    }

    private void Reset()
    {
        if(Input.GetKeyDown(KeyCode.R))
        {
            death_sound.Play();
            rb.bodyType = RigidbodyType2D.Static;
            anim_player.SetTrigger("smrt");
        }
    }

    private void RestartLevel()
    {
        // Reloading the scene runs Start again, which resets the hearts to 3 and the respawn point
        // to the player's placed position.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
