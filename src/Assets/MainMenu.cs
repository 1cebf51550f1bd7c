/*
 * Drives the level-select menu from Finish's static completion flags. Start hides every progress
 * sprite and level button. Each frame, Update shows the collected ingredient, a green mark and the
 * next level's button for each finished stage. Finishing level 4 hides the recipe texts and marks
 * and shows the cake. The public methods are button handlers that load scenes by build index: 2 to
 * 6 for the tutorial and levels, 7 for the boss and 9 for settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public SpriteRenderer paper_scroll;
    public SpriteRenderer green1;
    public SpriteRenderer green2;
    public SpriteRenderer green3;
    public SpriteRenderer recipe;
    public GameObject level1;
    public GameObject level2;
    public GameObject level3;
    public GameObject level4;

    public SpriteRenderer egg;
    public SpriteRenderer milk;
    public SpriteRenderer flour;
    public SpriteRenderer apple;
    public SpriteRenderer egg_recipe;
    public SpriteRenderer milk_recipe;
    public SpriteRenderer flour_recipe;
    public SpriteRenderer apple_recipe;
    public Text scroll;
    public Text egg_t;
    public Text milk_t;
    public Text flour_t;
    public Text apple_t;

    public Text cake_recipe;
    public GameObject cake;

    private void Start()
    {
        egg.enabled = false;
        milk.enabled = false;
        flour.enabled = false;
        apple.enabled = false;
        recipe.enabled = false;
        paper_scroll.enabled = false;
        green1.enabled = false;
        green2.enabled = false;
        green3.enabled = false;
        level1.SetActive(false);
        level2.SetActive(false);
        level3.SetActive(false);
        level4.SetActive(false);
        cake.SetActive(false);
    }
    /// <summary>
    /// The flags are checked every frame and each block is independent, so a finished stage shows
    /// its rewards even if earlier flags are false. The level 4 block runs last and turns off the
    /// green marks enabled above it.
    /// </summary>
    private void Update()
    {

        // Finishing the tutorial reveals the scroll and recipe, removes the scroll counter text
        // and unlocks the level 1 button.
        if (Finish.tutorial == true)
        {
            paper_scroll.enabled = true;
            recipe.enabled = true;
            Destroy(scroll);
            level1.SetActive(true);
        }

        if (Finish.level1 == true)
        {
            egg.enabled = true;
            Destroy(egg_t);
            green1.enabled = true;
            level2.SetActive(true);
        }

        if (Finish.level2 == true)
        {
            milk.enabled = true;
            Destroy(milk_t);
            green2.enabled = true;
            level3.SetActive(true);
        }

        if (Finish.level3 == true)
        {
            flour.enabled = true;
            Destroy(flour_t);
            green3.enabled = true;
            level4.SetActive(true);
        }

        // apple_t is only turned off, not destroyed like the other counter texts, and no further
        // level button is unlocked here.
        if (Finish.level4 == true)
        {
            apple.enabled = true;
            cake_recipe.enabled = false;
            egg_recipe.enabled = false;
            milk_recipe.enabled = false;
            flour_recipe.enabled = false;
            apple_recipe.enabled = false;
            apple_t.enabled = false;
            green1.enabled = false;
            green2.enabled = false;
            green3.enabled = false;
            cake.SetActive(true);
        }
    }
    public void Tutorial()
    {
        SceneManager.LoadScene(2);
    }

    public void Level_1() 
    {
        SceneManager.LoadScene(3); 
    }

    public void Level_2()
    {
        SceneManager.LoadScene(4);
    }

    public void Level_3()
    {
        SceneManager.LoadScene(5);
    }
    public void Level_4()
    {
        SceneManager.LoadScene(6);
    }

    public void Quit() { Application.Quit();}
    public void Boss() {
        SceneManager.LoadScene(7);
    }

    public void Settings() { SceneManager.LoadScene(9); }

}
