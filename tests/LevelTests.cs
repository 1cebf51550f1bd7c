/*
 * Drives level scripts frame by frame through Host and checks their timing, positions and scene
 * changes: moving platforms and arrows, a blinking platform, the slow-motion timer, the boss with
 * its shards and blizzard, and respawning spikes. Host.Run(seconds) runs round(seconds / 0.125)
 * frames of 0.125 s. Waits such as 2.875 followed by 0.125 therefore pin a change to the one frame
 * where it must happen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    static GameObject[] Waypoints(params float[] xs)
    {
        var waypoints = new GameObject[xs.Length];
        for (var i = 0; i < xs.Length; i++)
            (waypoints[i] = new GameObject("Waypoint")).transform.position = new Vector3(xs[i], 0, 0);
        return waypoints;
    }

    [Fact]
    public void PlatformGoesRoundItsWaypointsCarryingTheCharacter()
    {
        var platform = new GameObject("Platform");
        var follower = platform.AddComponent<WaypointFollower>();
        Set(follower, "waypoints", Waypoints(0, 2, 1));
        platform.AddComponent<StayOnPlatform>();
        var character = Collider("Player", 0, 1);
        // The two colliders are made with the same arguments and differ here only in name, and
        // only this renamed one ends up parented to the platform.
        character.gameObject.name = "Charakter";
        var box = Collider("Player", 0, 1);
        platform.SendMessage("OnTriggerEnter2D", character);
        platform.SendMessage("OnTriggerEnter2D", box);

        // The asserted positions fit 2 units a second. The loop 0 → 2 → 1 → 0 covers 4 units in 2
        // s, so the platform is at 2 after 1 s and 0.5 along toward 2 again after 2.25 s. The
        // character follows because setting a transform's position shifts its children by the same
        // delta.
        Host.Run(1);
        Near(new Vector3(2, 0, 0), platform.transform.position);
        Near(new Vector3(2, 1, 0), character.transform.position);
        Assert.True(box.transform.parent == null);
        Host.Run(1.25f);
        Near(new Vector3(0.5f, 0, 0), platform.transform.position);

        platform.SendMessage("OnTriggerExit2D", character);
        Assert.True(character.transform.parent == null);
    }

    [Fact]
    public void ArrowFliesToItsEndThenStartsAgain()
    {
        var arrow = new GameObject("Arrow");
        Set(arrow.AddComponent<ArrowsSpawn>(), "waypoints", Waypoints(0, 1));
        // The numbers fit 5 units a second. The first frame reaches 0.625, the second is clamped
        // at the end x = 1, and the third starts over and lands at 0.625 again.
        Host.Run(0.25f);
        Near(new Vector3(1, 0, 0), arrow.transform.position);
        Host.Frame();
        Near(new Vector3(0.625f, 0, 0), arrow.transform.position);
    }

    [Fact]
    public void PlatformHidesAfter3sShows3sLaterHides4sLater()
    {
        var platform = new GameObject("Platform");
        var renderer = platform.AddComponent<TilemapRenderer>();
        var collider = platform.AddComponent<BoxCollider2D>();
        platform.AddComponent<DisappearingPlatform>();
        // The cumulative times are 2.875, 3, 5.875, 6, 9.875 and 10 s. Each pair therefore checks
        // the last frame before a switch and the frame that makes it: hidden at 3 s, shown at 6 s,
        // hidden again at 10 s.
        foreach (var (seconds, shown) in new[] { (2.875f, true), (0.125f, false), (2.875f, false), (0.125f, true), (3.875f, true), (0.125f, false) })
        {
            Host.Run(seconds);
            Assert.Equal(shown, renderer.enabled);
            Assert.Equal(shown, collider.enabled);
        }
    }

    [Fact]
    public void SlowMotionComesAtZeroAndLasts5s()
    {
        var timer = new GameObject("Timer");
        var clock = timer.AddComponent<Image>();
        var label = new GameObject("Text").AddComponent<Text>();
        label.transform.SetParent(timer.transform);
        timer.AddComponent<SlowMotionTimer>();

        Host.Run(0.25f);
        Assert.Equal("15", label.text);
        // Input.down is cleared after every frame, so this press lasts only the run's first frame,
        // while the countdown still reads 15. The timeScale of 1 asserted afterwards shows that
        // the early press did nothing.
        Host.Press(KeyCode.LeftShift);
        Host.Run(14.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("1", label.text);
        Host.Run(0.5f);
        Assert.False(label.enabled);

        Host.Press(KeyCode.LeftShift);
        Host.Frame();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0.005f, Time.fixedDeltaTime);
        // Each Run(1.25) is ten frames, and at timeScale 0.5 Time.time gains only 0.625 per run.
        // The clock still changes sprite every ten frames, and normal speed returns after the
        // fourth run.
        foreach (var sprite in new[] { "clock_0", "clock_1", "clock_2", "clock_3" })
        {
            Assert.Equal(sprite, clock.sprite.name);
            Host.Run(1.25f);
        }
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.True(label.enabled);
        Assert.Equal("15", label.text);
    }

    Boss boss;
    GameObject player;
    TilemapRenderer blizzard;
    Slider healthBar;

    void BossArena()
    {
        foreach (var path in new[] { "IceShard/IceShard", "IceShard/tripleIceShard" })
        {
            // Substring(9) drops the "IceShard/" folder, naming the prefabs IceShard and
            // tripleIceShard; Instantiate then appends (Clone), as the shard assertions expect.
            var shard = new GameObject(path.Substring(9)) { tag = "iceShard" };
            shard.AddComponent<Rigidbody2D>();
            shard.AddComponent<IceShard>();
            Host.Prefab(path, shard);
        }
        player = Collider("Player", 3, 4).gameObject;
        player.AddComponent<Rigidbody2D>();
        blizzard = new GameObject("Blizzard").AddComponent<TilemapRenderer>();
        blizzard.enabled = false;
        var g = Collider("Boss").gameObject;
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        boss = g.AddComponent<Boss>();
        // The boss starts first: the bar must hold its slider before any Start.
        healthBar = new GameObject("HealthBar").AddComponent<Slider>();
        boss.healthBar = healthBar.gameObject.AddComponent<HealthBar>();
        Set(boss, "charakter", player);
        Set(boss, "blizzardRenderer", blizzard);
        Host.Frame();
    }

    [Fact]
    public void BossIsHurtBySpikesAndFireballsAndDiesIntoTheCredits()
    {
        // Starts in build index 7, which is Boss in Host.scenes, so the move to 8, Credits, can be
        // asserted.
        Host.Reset(7);
        BossArena();
        Assert.Equal(120, healthBar.maxValue);
        Assert.Equal(120, healthBar.value);
        var spike = Collider("spike");
        boss.gameObject.SendMessage("OnTriggerEnter2D", spike);
        Host.Frame();
        Assert.Equal(117, healthBar.value);
        Assert.True(spike == null);
        Assert.True(boss.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, boss.GetComponent<Animator>().GetInteger("state"));
        boss.gameObject.SendMessage("AnimationIdle");
        Host.Frame();
        Assert.Equal(0, boss.GetComponent<Animator>().GetInteger("state"));
        boss.gameObject.SendMessage("OnTriggerEnter2D", Collider("fireball"));
        Assert.Equal(116, healthBar.value);

        boss.health = 1;
        boss.gameObject.SendMessage("OnTriggerEnter2D", Collider("fireball"));
        Host.Frame();
        Assert.Equal(2, boss.GetComponent<Animator>().GetInteger("state"));
        Assert.False(boss.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("bossDefeat", boss.GetComponent<AudioSource>().clip.name);
        Assert.True(boss.GetComponent<AudioSource>().isPlaying);
        // The defeat frame, these 62 frames and the next one make 64 frames, or 8 s. The scene is
        // still 7 after 63 frames and becomes 8 at the end of the 64th, because a requested load
        // only switches when a frame ends.
        Host.Run(7.75f);
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
        Host.Frame();
        Assert.Equal(8, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BossSendsShardsFasterAndTheBlizzardAsItWeakens()
    {
        BossArena();
        Host.Run(3.875f);
        // BossArena's frame plus these 31 bring Time.time to 4.0 with no shard yet; the next
        // frame, at 4.125, creates the first one.
        Assert.True(Get<GameObject>(boss, "createdIceShard") == null);
        Host.Frame();
        Assert.Equal("IceShard(Clone)", Get<GameObject>(boss, "createdIceShard").name);
        Assert.Equal(3.875f, Get<float>(boss, "cooldownIceShard"));

        // At health 80, the next 32 frames bring a triple shard and a cooldown of 2.875 but no
        // blizzard yet. At health 40, a single frame turns the blizzard on and pushes the player
        // toward +x.
        boss.health = 80;
        Host.Run(4);
        Assert.Equal("tripleIceShard(Clone)", Get<GameObject>(boss, "createdTripleIceShard").name);
        Assert.Equal(2.875f, Get<float>(boss, "cooldownIceShard"));
        Assert.False(blizzard.enabled);

        boss.health = 40;
        Host.Frame();
        Assert.True(blizzard.enabled);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void ShardsFlyAtThePlayerAndGoOnHitOrWithTheBoss()
    {
        BossArena();
        Host.Run(4.125f);
        var first = Get<GameObject>(boss, "createdIceShard");
        // The velocity is compared exactly, because Vector2 has no tolerance, and up is that
        // direction normalised: (3, 4) / 5 = (0.6, 0.8).
        Assert.Equal(new Vector2(3, 4), first.GetComponent<Rigidbody2D>().velocity);
        Near(new Vector3(0.6f, 0.8f, 0), first.transform.up);
        first.SendMessage("OnCollisionEnter2D", new Collision2D(player.GetComponent<BoxCollider2D>()));
        // After these 32 frames the shard that hit the player is gone; the one fetched next is a
        // later shard, which lasts until the boss's health reaches 0.
        Host.Run(4);
        Assert.True(first == null);

        var second = Get<GameObject>(boss, "createdIceShard");
        Assert.False(second == null);
        boss.health = 0;
        Host.Frame();
        Assert.True(second == null);
    }

    [Fact]
    public void SpikeHangsAgain5sAfterItFellAndFallsWhenItsIceMelts()
    {
        var ice = new GameObject("ice");
        ice.AddComponent<BossIce>();
        var spikes = new GameObject("spikes");
        spikes.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        ice.transform.SetParent(spikes.transform);
        Host.Prefab("BossSpike/spikes", spikes);
        var holder = new GameObject("BossSpike");
        holder.AddComponent<BossSpike>();
        var spike = Object.Instantiate(spikes, new Vector3(2, 3, 0), Quaternion.identity);
        spike.transform.SetParent(holder.transform);
        Host.Frame();

        spike.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter2D", Collider("fireball"));
        Assert.Equal(RigidbodyType2D.Dynamic, spike.GetComponent<Rigidbody2D>().bodyType);
        Object.Destroy(spike);
        Host.Frame();
        // Killing the spike unparents it, so the holder has no children through these 40 frames.
        // The replacement appears on the following frame at the same (2, 3), turned so that its up
        // is (0, -1, 0).
        Host.Run(5);
        Assert.Equal(0, holder.transform.childCount);
        Host.Frame();
        var hanging = holder.transform.GetChild(0);
        Assert.Equal("spikes(Clone)", hanging.gameObject.name);
        Near(new Vector3(2, 3, 0), hanging.position);
        Near(new Vector3(0, -1, 0), hanging.up);
    }
}
