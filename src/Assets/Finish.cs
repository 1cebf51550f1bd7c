/*
 * Completes a level when the player enters a Finish-tagged trigger holding that level's full item
 * count. It plays a sound, sets a static completion flag and returns to the menu after one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Finish : MonoBehaviour
{
    /// <summary>
    /// These flags are static, so they keep their values across scene loads during one run, which
    /// is how MainMenu reads them.
    /// </summary>
    public static bool tutorial = false;
    public static bool level1 = false;
    public static bool level2 = false;
    public static bool level3 = false;
    public static bool level4 = false;
    public ItemCollector item_collector;
    [SerializeField]
    private AudioSource finish_sound;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // The checks run in order and only the first match fires. The item total tells which level
        // was finished; for example, 4 eggs sets level1.
        if (collision.gameObject.CompareTag("Finish") && item_collector.scroll == 1)
        {
            finish_sound.Play();
            tutorial = true;
            // Invoke uses the method name as a string, so renaming LoadMenu would break the
            // delayed call without a compile error.
            Invoke("LoadMenu", 1f);
        }
        else if (collision.gameObject.CompareTag("Finish") && item_collector.egg == 4) 
        {
            finish_sound.Play();
            level1 = true;
            Invoke("LoadMenu", 1f);
        }
        else if (collision.gameObject.CompareTag("Finish") && item_collector.milk == 2)
        {
            finish_sound.Play();
            level2 = true;
            Invoke("LoadMenu", 1f);

        }
        else if (collision.gameObject.CompareTag("Finish") && item_collector.flour == 3)
        {
            finish_sound.Play();
            level3 = true;
            Invoke("LoadMenu", 1f);
        }
        else if (collision.gameObject.CompareTag("Finish") && item_collector.apple == 4)
        {
            finish_sound.Play();
            level4 = true;
            Invoke("LoadMenu", 1f);
        }
    }
    public void LoadMenu()
    {
        SceneManager.LoadScene(1);
    }
}
