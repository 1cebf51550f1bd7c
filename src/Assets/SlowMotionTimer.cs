/*
 * Runs a slow-motion ability on a cooldown. A 15-second countdown is shown in whole seconds; once
 * it runs out, Left Shift halves Time.timeScale for 5 seconds, then restores it and restarts the
 * countdown. Each frame, SlowMotion switches state first, then the timer advances and ChangeSprite
 * reads the same fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlowMotionTimer : MonoBehaviour
{
    public float timer;
    private bool isInSlowMotion;

    private Image img;
    private Text text;

    void Start()
    {
        timer = 15f;
        img = GetComponent<Image>();
        text = gameObject.GetComponentInChildren<Text>();
    }

    
    void Update()
    {
        SlowMotion();
        
        if (isInSlowMotion)
        {
            // Time.deltaTime is already halved at timeScale 0.5, so doubling it makes the 5
            // seconds of slow motion last about 5 real seconds.
            timer -= Time.deltaTime * 2;
        }

        else
        {
            // Rounds up for display, so 14.3 shows 15 and 0.2 shows 1.
            text.text = ((int)timer + 1).ToString();
            timer -= Time.deltaTime;
        }

        ChangeSprite();
    }


    private void SlowMotion()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift) && timer <= 0 && !isInSlowMotion)
        {
            Time.timeScale = 0.5f;
            Time.fixedDeltaTime = Time.timeScale * 0.01f;
            timer = 5f;

            isInSlowMotion = true;
            return;
        }

        else if (timer <= 0 && isInSlowMotion)
        {
            text.enabled = true;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;

            isInSlowMotion = false;
            timer = 15f;
            return;
        }

        else if (!isInSlowMotion && timer < 0)
        {
            // Clamping to 0 holds the ready state that the Shift check needs and hides the
            // countdown.
            timer = 0;
            text.enabled = false;
            return;
        }
    }

    private void ChangeSprite()
    {
        if (!isInSlowMotion && timer > 0)
        {
            img.sprite = Resources.Load<Sprite>("Timer/clock_4");
        }
        // Splits the 5 seconds of slow motion into four 1.25-second steps, clock_0 to clock_3.
        if ((isInSlowMotion &&timer > 3.75) ||  (!isInSlowMotion && timer < 0))
        {
            img.sprite = Resources.Load<Sprite>("Timer/clock_0");
        }

        else if(isInSlowMotion && timer > 2.5f)
        {
            img.sprite = Resources.Load<Sprite>("Timer/clock_1");
        }

        else if(isInSlowMotion &&timer > 1.25f)
        {
            img.sprite = Resources.Load<Sprite>("Timer/clock_2");
        }
        else if(isInSlowMotion &&timer > 0)
        {
            img.sprite = Resources.Load<Sprite>("Timer/clock_3");
        }
    }
}
