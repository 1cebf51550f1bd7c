/*
 * Runs a boss fight whose attacks grow stronger as health drops. Above two thirds it fires single
 * ice shards, in the middle third it fires triple shards, and in the last third it also pushes the
 * player right with a blizzard every frame. Spikes cost 3 health and fireballs cost 1, and each
 * hit updates the health bar and the animator state. At zero health it plays a defeat clip, turns
 * off its collider and loads the credits scene after 8 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

public class Boss : MonoBehaviour
{
    public int health;
    private int maxHealth = 120;
    
    private Animator animator;
    private enum State { idle, hurt, death };

    public HealthBar healthBar;
    private State state;

    private AudioSource audio_hit;

    private GameObject iceShard;
    private float cooldownIceShard = 4f;
    private GameObject createdIceShard;

    private GameObject tripleIceShard;
    private GameObject createdTripleIceShard;

    [SerializeField]
    private GameObject charakter;
    private Rigidbody2D charakter_rb;

    private float blizzardForce = 15f;

    private Vector2 blizzardDirection;

    [SerializeField]
    private TilemapRenderer blizzardRenderer;

    void Start()
    {
        health = maxHealth;
        animator = GetComponent<Animator>();
        audio_hit = GetComponent<AudioSource>();
        audio_hit.clip = Resources.Load<AudioClip>("BossMusic/bossHit");
        iceShard = Resources.Load<GameObject>("IceShard/IceShard");
        tripleIceShard = Resources.Load<GameObject>("IceShard/tripleIceShard");
        charakter_rb = charakter.GetComponent<Rigidbody2D>();

        healthBar.InitializeValue(maxHealth);

        blizzardDirection = Vector2.right * blizzardForce;
    }
    
    void Update()
    {
        // With maxHealth 120, integer division gives thresholds of 80 and 40: health 120–81 spawns
        // single shards, 80–41 spawns triple shards, and 40–1 spawns triple shards plus the
        // blizzard. At 0 or below nothing spawns.
        if(health > maxHealth / 3 * 2)
        {
            SpawnIceShard();
        }
        else if(health > maxHealth / 3 && health <= maxHealth / 3 * 2)
        {
            SpawnTripleIceShards();            
        }
        else if(health > 0 && health <= maxHealth / 3)
        {
            SpawnTripleIceShards();
            Blizzard();
        }
        // The animator reads state as an integer: 0 is idle, 1 is hurt, 2 is death.
        animator.SetInteger("state", (int)state);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("spike"))
        {
            health -= 3;
            // Only the spike is destroyed here; a fireball that hits the boss is not removed by
            // this method.
            Destroy(collision.gameObject);
            Hit();
        }
        if(collision.CompareTag("fireball"))
        {
            health--;
            Hit();
        }
    }
    void AnimationIdle()
    {
        state = State.idle;
    }

    void Hit()
    {
        if(health > 0)
        {
            healthBar.ChangeValue(health);
            if(!audio_hit.isPlaying)
                audio_hit.Play();
            state = State.hurt;
        }
        else {
            healthBar.ChangeValue(health);
            audio_hit.clip = Resources.Load<AudioClip>("BossMusic/bossDefeat");
            audio_hit.Play();
            state = State.death;
            // Turning off the collider stops further triggers, so Hit cannot run again to restart
            // the defeat clip or schedule a second credits load.
            GetComponent<BoxCollider2D>().enabled = false;
            Invoke(nameof(LoadCredits), 8f);
        }
    }

    void LoadCredits()
    {
        SceneManager.LoadScene(8);
    }

    void SpawnIceShard()
    {
        // Both spawn methods share this cooldown. It starts at 4, so the first shard appears 4
        // seconds in; single shards reset it to 4 and triple shards to 3.
        if (cooldownIceShard <= 0) {
            createdIceShard = Instantiate(iceShard, transform.position, Quaternion.identity);
            // Each shard aims at the character's position during its own Start and uses the boss
            // reference to remove itself once health reaches zero.
            createdIceShard.GetComponent<IceShard>().charakterTransform = charakter.GetComponent<Transform>();
            createdIceShard.GetComponent<IceShard>().boss = this;
            cooldownIceShard = 4f;
        }
        // The decrement runs after the check on every frame, so the countdown continues even right
        // after a spawn.
        cooldownIceShard -= Time.deltaTime;
    }

    void SpawnTripleIceShards()
    {
        if (cooldownIceShard <= 0) {
            createdTripleIceShard = Instantiate(tripleIceShard, transform.position, Quaternion.identity);
            createdTripleIceShard.GetComponent<IceShard>().charakterTransform = charakter.GetComponent<Transform>();
            createdTripleIceShard.GetComponent<IceShard>().boss = this;
            cooldownIceShard = 3f;
        }
        cooldownIceShard -= Time.deltaTime;
    }

    void Blizzard()
    {
        // This is the only place the blizzard tilemap is changed, so once shown it stays visible.
        blizzardRenderer.enabled = true;
        charakter_rb.AddForce(blizzardDirection);
    }
}
