/*
 * Counts pickups by tag. Each pickup destroys the item, plays a sound and updates that item's
 * "n/target" UI text, and Finish reads the public counts to decide which level is complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCollector : MonoBehaviour
{
    public int scroll = 0;
    public int egg = 0;
    public int milk = 0;
    public int flour = 0;
    public int apple = 0;

    [SerializeField]
    private Text scroll_text;
    [SerializeField]
    private Text egg_text;
    [SerializeField]
    private Text milk_text;
    [SerializeField]
    private Text flour_text;
    [SerializeField]
    private Text apple_text;

    [SerializeField]
    private AudioSource item_sound;

    public void Start()
    {
        
    }
    /// <summary>
    /// Because of the else-if chain, one collider changes at most one counter per trigger. Each
    /// text field is used only in its own branch, so a scene without eggs, for example, can leave
    /// egg_text unassigned.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Recipe"))
        {
            item_sound.Play();
            Destroy(collision.gameObject);
            scroll++;
            // The targets shown here (1 scroll, 4 eggs, 2 milk, 3 flour, 4 apples) match the exact
            // counts Finish checks, so changing one means changing the other.
            scroll_text.text = scroll + "/1";
        }
        else if (collision.gameObject.CompareTag("egg"))
        {
            item_sound.Play();
            Destroy(collision.gameObject);
            egg++;
            egg_text.text = egg + "/4";
        }
        else if (collision.gameObject.CompareTag("milk"))
        {
            item_sound.Play();
            Destroy(collision.gameObject);
            milk++;
            milk_text.text = milk + "/2";
        }
        else if (collision.gameObject.CompareTag("flour"))
        {
            item_sound.Play();
            Destroy(collision.gameObject);
            flour++;
            flour_text.text = flour + "/3";
        }
        else if (collision.gameObject.CompareTag("apple"))
        {
            item_sound.Play();
            Destroy(collision.gameObject);
            apple++;
            apple_text.text = apple + "/4";
        }
    }
}
