/*
 * Builds a bare player object (rigidbody, animator, sprite, collider and the movement script with
 * layer 6 as ground) and drives it with axis, button and key input one frame at a time. Other
 * tests attach the item collector, finish and life scripts, or a following camera. Trigger and
 * collision handlers are invoked with SendMessage rather than physics contacts. The fireball
 * prefab is registered before anything spawns or loads it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// Enters the ground mask as 1 &lt;&lt; 6 = 64. A collider on layer 7 falls outside it.
    /// </summary>
    const int GroundLayer = 6;

    static GameObject Character()
    {
        var g = new GameObject("Charakter") { tag = "Player" };
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Animator>();
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<BoxCollider2D>();
        Set(g.AddComponent<Ovladanie_charakteru>(), "ground", (LayerMask)(1 << GroundLayer));
        return g;
    }

    static void FireballPrefab()
    {
        var fireball = new GameObject("Fireball") { tag = "fireball" };
        fireball.AddComponent<SpriteRenderer>();
        fireball.AddComponent<BoxCollider2D>();
        fireball.AddComponent<Fireball>();
        // Must run before the character fires or the Theory loads this path.
        Host.Prefab("Fireball/Fireball", fireball);
    }

    [Fact]
    public void CharacterRunsAndJumpsFromTheGround()
    {
        var g = Character();
        Collider("ground", 0, -1).gameObject.layer = GroundLayer;
        Host.SetAxis("Horizontal", 1);
        Host.Press("Jump");
        Host.Frame();

        // Axis 1 gives x velocity 6 and Jump gives y 10. With both, stav is 2 and the sprite is
        // unflipped.
        Assert.Equal(new Vector2(6, 10), g.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(2, g.GetComponent<Animator>().GetInteger("stav"));
        Assert.False(g.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void CharacterRunsLeftFlippedAndJumpsNotWithoutGroundInTheMask()
    {
        var g = Character();
        var rb = g.GetComponent<Rigidbody2D>();
        var animator = g.GetComponent<Animator>();
        Host.SetAxis("Horizontal", -1);
        Host.Frame();
        // Axis -1 gives x -6, stav 1 and a flipped sprite.
        Assert.Equal(-6, rb.velocity.x);
        Assert.Equal(1, animator.GetInteger("stav"));
        Assert.True(g.GetComponent<SpriteRenderer>().flipX);

        // The collider below is on layer 7, outside the mask, so Jump leaves y at 0.
        Collider("wall", 0, -1).gameObject.layer = GroundLayer + 1;
        Host.Press("Jump");
        Host.Frame();
        Assert.Equal(0, rb.velocity.y);

        Host.SetAxis("Horizontal", 0);
        // Velocity is set directly, so only the animation choice is tested: y -3 gives stav 3 and
        // zero gives 0.
        rb.velocity = new Vector2(0, -3);
        Host.Frame();
        Assert.Equal(3, animator.GetInteger("stav"));
        rb.velocity = new Vector2();
        Host.Frame();
        Assert.Equal(0, animator.GetInteger("stav"));
    }

    [Fact]
    public void FireballFliesFromTheFacingSide()
    {
        FireballPrefab();
        var g = Character();
        g.transform.position = new Vector3(1, 2, 0);
        Host.Press(KeyCode.Q);
        // The character is at (1, 2), and the fireball reaches (1.7, 2.5) after the first 0.25 s
        // frame. The next 0.25 s moves it 1.25 to x 2.95, which is 5 units per second.
        Host.Frame(0.25f);
        // The script keeps the spawned fireball in its fireball field.
        var fireball = Get<GameObject>(g.GetComponent<Ovladanie_charakteru>(), "fireball");
        Near(new Vector3(1.7f, 2.5f, 0), fireball.transform.position);
        Host.Frame(0.25f);
        Near(new Vector3(2.95f, 2.5f, 0), fireball.transform.position);
        Assert.False(fireball.GetComponent<SpriteRenderer>().flipX);

        Host.SetAxis("Horizontal", -1);
        Host.Press(KeyCode.Q);
        Host.Frame(0.25f);
        fireball = Get<GameObject>(g.GetComponent<Ovladanie_charakteru>(), "fireball");
        // Facing left, it appears at x 0.3, mirrored about x 1 from 1.7, with a flipped sprite.
        Near(new Vector3(0.3f, 2.5f, 0), fireball.transform.position);
        Assert.True(fireball.GetComponent<SpriteRenderer>().flipX);
        Host.SetAxis("Horizontal", 0);
        Host.Frame(0.25f);
        // With the axis back at 0 it still moves 1.25 left to -0.95, so its direction is fixed at
        // spawn.
        Near(new Vector3(-0.95f, 2.5f, 0), fireball.transform.position);
    }

    [Theory]
    [InlineData("ice", true)]
    [InlineData("levelCollider", false)]
    public void FireballGoesOnIceBossOrLevelAndTakesIceWithIt(string tag, bool targetGoes)
    {
        FireballPrefab();
        var fireball = Object.Instantiate(Resources.Load<GameObject>("Fireball/Fireball"), new Vector3(), Quaternion.identity);
        var target = Collider(tag);
        // The fireball is destroyed in both cases. The target goes only when tagged ice.
        fireball.SendMessage("OnTriggerEnter2D", target);
        Host.Frame();

        Assert.True(fireball == null);
        Assert.Equal(targetGoes, target == null);
    }

    [Fact]
    public void CameraFollowsThePlayerAboveItKeepingItsDepth()
    {
        var player = Character();
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        Set(camera.AddComponent<Ovladanie_kamery>(), "player", player.transform);
        player.transform.position = new Vector3(3, 4, 0);
        Host.Frame();

        // The camera takes the player's x, sits 0.5 above its y (4 to 4.5) and keeps its own z of
        // -10.
        Near(new Vector3(3, 4.5f, -10), camera.transform.position);
    }

    [Fact]
    public void ItemsAreCountedShownAndRemovedWithASound()
    {
        var collector = Character().AddComponent<ItemCollector>();
        Fill(collector);
        Collider2D egg1 = Collider("egg"), egg2 = Collider("egg"), milk = Collider("milk"), stone = Collider("stone");
        foreach (var item in new[] { egg1, egg2, milk, stone })
            collector.gameObject.SendMessage("OnTriggerEnter2D", item);
        Host.Frame();

        // Counts are shown against totals: 2/4 eggs and 1/2 milk. Collected items are destroyed,
        // while the stone stays.
        Assert.Equal("2/4", Get<Text>(collector, "egg_text").text);
        Assert.Equal("1/2", Get<Text>(collector, "milk_text").text);
        Assert.True(egg1 == null && egg2 == null && milk == null);
        Assert.False(stone == null);
        Assert.True(Get<AudioSource>(collector, "item_sound").isPlaying);
        Assert.Equal(0, collector.scroll + collector.flour + collector.apple);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(3, false)]
    public void FinishWithTheLevelsItemsLoadsTheMenuASecondLater(int eggs, bool finished)
    {
        // Starts in build index 3, whose finish sets Finish.level1.
        Host.Reset(3);
        Finish.tutorial = Finish.level1 = false;
        var g = Character();
        var collector = g.AddComponent<ItemCollector>();
        // Four eggs meet the requirement. With three nothing happens: no load, no sound, and
        // level1 stays false.
        collector.egg = eggs;
        var finish = g.AddComponent<Finish>();
        finish.item_collector = collector;
        Fill(finish);
        g.SendMessage("OnTriggerEnter2D", Collider("Finish"));

        // The scene is still 3 at 0.875 s. By 1.125 s a finished level has loaded index 1.
        Host.Run(0.875f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Host.Run(0.25f);
        Assert.Equal(finished ? 1 : 3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(finished, Finish.level1);
        Assert.Equal(finished, Get<AudioSource>(finish, "finish_sound").isPlaying);
        Assert.False(Finish.tutorial);
    }

    /// <summary>
    /// The test reads the Image on the Hearts object to see which heart sprite is shown.
    /// </summary>
    static PlayerLife Life(GameObject character, out Image image)
    {
        var hearts = new GameObject("Hearts");
        image = hearts.AddComponent<Image>();
        var life = character.AddComponent<PlayerLife>();
        Set(life, "hearts", hearts.AddComponent<Hearts>());
        Fill(life);
        return life;
    }

    [Fact]
    public void TrapKillsAndDieRespawnsAtTheStartWithAHeartLess()
    {
        var g = Character();
        var life = Life(g, out var image);
        var rb = g.GetComponent<Rigidbody2D>();
        Host.Frame();

        g.transform.position = new Vector3(4, 1, 0);
        // A traps contact plays the death sound, makes the body Static and sets smrt. Die is sent
        // separately.
        g.SendMessage("OnCollisionEnter2D", new Collision2D(Collider("traps")));
        Assert.True(Get<AudioSource>(life, "death_sound").isPlaying);
        Assert.Equal(RigidbodyType2D.Static, rb.bodyType);
        Assert.True(g.GetComponent<Animator>().GetBool("smrt"));

        g.SendMessage("Die");
        // One death shows heart_2 and respawns at (0, 0, 0), where the first frame found the
        // character, not at (4, 1).
        Assert.Equal("heart_2", image.sprite.name);
        Near(new Vector3(), g.transform.position);
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
    }

    [Fact]
    public void CheckpointMovesTheRespawnRKillsAndTheFourthDeathReloads()
    {
        Host.Reset(4);
        var g = Character();
        Life(g, out var image);
        Host.Frame();

        var checkpoint = Collider("checkpoint", 5, 2);
        // Touching the checkpoint at (5, 2) moves the respawn point there and destroys the
        // checkpoint. Pressing R kills the character.
        g.SendMessage("OnCollisionEnter2D", new Collision2D(checkpoint));
        Host.Press(KeyCode.R);
        Host.Frame();
        Assert.True(checkpoint == null);
        Assert.Equal(RigidbodyType2D.Static, g.GetComponent<Rigidbody2D>().bodyType);

        // Deaths one to three respawn at (5, 2), with heart_0 after the third. The fourth destroys
        // the character and reloads index 4.
        g.SendMessage("Die");
        Near(new Vector3(5, 2, 0), g.transform.position);
        g.SendMessage("Die");
        g.SendMessage("Die");
        Assert.Equal("heart_0", image.sprite.name);
        g.SendMessage("Die");
        Host.Frame();
        Assert.True(g == null);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }
}
