/*
 * Switches the platform's visibility and collision on a timer: solid for 3 seconds at start, then
 * 3 seconds hidden and 4 seconds solid in turn.
 */
using UnityEngine;

public class DisappearingPlatform : MonoBehaviour
{
    private float timer;
    private Renderer render;
    private BoxCollider2D coll;

    private void Start()
    {
        timer = 3;
        render = GetComponent<Renderer>();
        coll = GetComponent<BoxCollider2D>();
    }
    private void Update()
    {
        timer -= Time.deltaTime;
        // Any negative leftover time is thrown away when the timer resets, so each phase can last
        // slightly longer than its set length.
        if (timer <= 0)
        {
            if (render.enabled == true)
            {
                render.enabled = false;
                coll.enabled = false;
                timer = 3;
            }
            else
            {
                render.enabled = true;
                coll.enabled = true;
                timer = 4;
            }
        }
    }
}
