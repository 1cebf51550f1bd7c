/*
 * Swaps the heart UI image to the sprite for 2, 1 or 0 remaining hearts, loaded from Resources.
 * Any other count leaves the image unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hearts : MonoBehaviour
{
    private Image img;

    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();
    }

    /// <summary>
    /// The sprite is loaded again on every call instead of being kept.
    /// </summary>
    public void ChangeSprite(int pocet)
    {
        if (pocet == 2)
        {
            img.sprite = Resources.Load<Sprite>("Hearts/heart_2");
        }

        if (pocet == 1)
        {
            img.sprite = Resources.Load<Sprite>("Hearts/heart_1");
        }

        if (pocet == 0)
        {
            img.sprite = Resources.Load<Sprite>("Hearts/heart_0");
        }
    }
}
