/*
 * Drives level 0 and level 1 through whole frames and checks the spawner and both zombie classes
 * by what the scene and the console show afterwards. Helpers load a level and wait until a zombie
 * has started. Hit and AddBox drop unit boxes into the running scene, so the frame's overlap pass
 * sends OnTriggerEnter. The attack and barrier checks take dynamic, since the game zombie and the
 * backdrop zombie share member names but no type. Each test loads its level afresh, because Scene
 * keeps its objects in static lists.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class GameTests : SceneFixture
{
    /// <summary>
    /// Zombies are found by component among the scene's objects, so the template, which never joins
    /// the scene, is not counted.
    /// </summary>
    static ZombieBasicBehavior[] Zombies() => Scene.objects.Select(o => o.GetComponent<ZombieBasicBehavior>()).Where(z => z != null).ToArray();

    /// <summary>Level 1 running until the spawner's first zombie has started.</summary>
    static ZombieBasicBehavior FirstZombie()
    {
        Scene.Load(1);
        // The first spawn falls at 4 s; the extra 0.1 s lets the frame after the copy's arrival
        // run its Start.
        Wait(4.1f);
        return Zombies()[0];
    }

    /// <summary>Level 0 running, with the backdrop zombie started.</summary>
    static zombimainmenu Backdrop()
    {
        Scene.Load(0);
        Scene.Frame(0.02f);
        return Scene.objects.Select(o => o.GetComponent<zombimainmenu>()).First(z => z != null);
    }

    [Fact]
    public void TapLogsTheTouchObjectOnlyWhenTheRayMeetsIt()
    {
        Scene.Load(1);
        Scene.Frame(0.02f);
        // The output is cleared after the first frame, so only what the clicks log is compared.
        output.GetStringBuilder().Clear();
        // With the camera at (0, 1, -1) and tan 30° = 0.577, pixel y 589 tilts the ray up by 0.273
        // per unit, so it meets the sign (y 3.5..4.5) at y 3.86..4.14. Pixel y 790 passes above
        // the sign, and pixel y 284 passes below it into the barrier, which is not the touch
        // object.
        Click(640, 589);
        Click(640, 790);
        Click(640, 284);
        Assert.Equal("Sign", output.ToString().Trim());
    }

    [Fact]
    public void SpawnerSpawnsAfterFourSecondsThenEveryFourPointTwoAndNineOnSpace()
    {
        Scene.Load(1);
        // Wait(3.9) is 195 frames of 0.02 s, just short of the first spawn at 4 s; 0.2 s more
        // crosses it.
        Wait(3.9f);
        Assert.Empty(Zombies());
        Wait(0.2f);
        Assert.Single(Zombies());
        Wait(4.2f);
        Assert.Equal(2, Zombies().Length);
        var before = Zombies();
        Scene.Frame(0.02f, key: "space");
        var nine = Zombies().Except(before).Select(z => z.transform.position).ToArray();
        Assert.Equal(9, nine.Length);
        // The nine are expected within 5 units of the spawner's x, and between its z and 13 units
        // beyond it.
        Assert.All(nine, p => Assert.True(MathF.Abs(p.x) <= 5 && p.z >= 15 && p.z <= 28));
    }

    [Fact]
    public void SpawnerWaitsWhileThePlayerIsFartherThanTwentyUnits()
    {
        Scene.Load(1);
        // From z -10 the spawner at z 15 is 25 units away, beyond the 20 that the test name gives
        // as the limit.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0, 0, -10);
        Wait(5);
        Assert.Empty(Zombies());
    }

    [Fact]
    public void ZombieWearsAModelAndWalksTowardThePlayer()
    {
        var zombie = FirstZombie();
        var player = GameObject.FindGameObjectWithTag("Player").transform;
        float distance = Vector3.Distance(zombie.transform.position, player.position);
        Wait(1);
        Assert.Equal(zombie.transform, zombie.Zombie.transform.parent);
        Assert.Equal("walk", zombie.Zombie.animation.playing);
        // The zombie is expected to close 1 unit per second; the 0.05 of slack allows for frame
        // steps.
        Assert.Equal(distance - 1, Vector3.Distance(zombie.transform.position, player.position), 0.05f);
        Assert.Equal(zombie.transform.position, zombie.Zombie.transform.position);
    }

    [Fact]
    public void AFallRunsFallToFaceThenBeginToCrawlThenCrawlOrStandUp()
    {
        var zombie = FirstZombie();
        (zombie.zombieState, zombie.stateChangerCD) = (3, 0.5f);
        Scene.Frame(0.02f);
        Assert.Equal("fallToFace", zombie.Zombie.animation.playing);
        Wait(0.6f);
        Assert.Equal("beginToCrawl", zombie.Zombie.animation.playing);
        Wait(0.6f);
        Assert.Contains(zombie.Zombie.animation.playing, new[] { "crawl", "standUp" });
    }

    [Fact]
    public void HitsFromMaceExplosionAndBulletBleedAndTheThirdKills()
    {
        var backdrop = Backdrop();
        Hit(backdrop, "Grenade", "explo");
        Hit(backdrop, "Grenade", "explo");
        Assert.Equal(2, backdrop.HP);
        var zombie = FirstZombie();
        Hit(zombie, "4Mace", "Untagged");
        Assert.Contains(zombie.Zombie.animation.playing, new[] { "hit1", "hit2" });
        zombie.MetakPogodio();
        Assert.Equal(2, zombie.HP);
        Wait(0.7f);
        Hit(zombie, "Grenade", "explo");
        Assert.Contains(zombie.Zombie.animation.playing, new[] { "hit1", "hit2" });
        Assert.Equal(1, zombie.HP);
        Assert.Contains("Debug.Break", output.ToString());
        zombie.MetakPogodio();
        Scene.Frame(0.02f);
        Assert.Equal(4, Scene.objects.Count(o => o.name == "Blood(Clone)"));
        Assert.Equal("fallBack", zombie.Zombie.animation.playing);
        // A zeroed size drops the box from Scene.Boxes, which skips boxes of no volume, so the
        // dead zombie gets no more triggers or ray hits.
        Assert.Equal(new Vector3(0, 0, 0), zombie.myBoxCollider.size);
        // Removal is expected after 1.28 s but by 1.34 s, when its Destroy falls due; Remove takes
        // the model too, being a child.
        Wait(1.26f);
        Assert.Contains(zombie.gameObject, Scene.objects);
        Wait(0.06f);
        Assert.DoesNotContain(zombie.gameObject, Scene.objects);
        Assert.DoesNotContain(zombie.Zombie, Scene.objects);
    }

    /// <summary>A hitting object put where the zombie stands, and two frames for it to take effect.</summary>
    static void Hit(Component zombie, string name, string tag)
    {
        // Each hit needs a fresh box, because a pair that already overlaps stays in Scene's
        // touching set and sends no second OnTriggerEnter.
        AddBox(name, tag, zombie.transform.position);
        Scene.Frame(0.02f);
        Scene.Frame(0.02f);
    }

    [Fact]
    public void BothZombiesAttackWithBloodAndOneGroanUntilNapadKrenuoIsCleared()
    {
        Attacks(FirstZombie());
        Attacks(Backdrop());
    }

    void Attacks(dynamic zombie)
    {
        output.GetStringBuilder().Clear();
        zombie.Napad();
        zombie.Napad();
        Scene.Frame(0.02f);
        // State 10 is expected to pick attack1, and any other state attack2.
        Assert.Equal(zombie.zombieState == 10 ? "attack1" : "attack2", zombie.Zombie.animation.playing);
        Assert.Single(Scene.objects, o => o.name == "Blood(Clone)");
        var groan = Regex.Match(output.ToString().Trim(), @"^sound zombiFX\d+ at volume (\S+)$");
        // The groan's volume is read from the AudioSource stub's line and is expected between 0.5
        // and 0.7.
        Assert.InRange(float.Parse(groan.Groups[1].Value), 0.5f, 0.7f);
        zombie.napadKrenuo = false;
        // With napadKrenuo cleared, a third Napad gives a second groan, so the output holds two
        // sound lines in all.
        zombie.Napad();
        Assert.Equal(2, Regex.Matches(output.ToString(), "sound").Count);
    }

    [Fact]
    public void BothZombiesStopAndAttackAtABarrier()
    {
        var zombie = FirstZombie();
        // The zombie's 1 by 2 by 1 box meets the barrier centred at z 5 once its own centre is
        // under 1 unit away, that is below z 6; at 1 unit per second this takes about 0.2 s,
        // inside the 0.5 s wait.
        zombie.transform.position = new Vector3(0, 0, 6.2f);
        StopsAndAttacks(zombie);
        var backdrop = Backdrop();
        AddBox("Barrier", "barrier", new Vector3(0, 0, 1.3f));
        StopsAndAttacks(backdrop);
    }

    static void AddBox(string name, string tag, Vector3 at)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = at;
        // A default BoxCollider is 1 by 1 by 1.
        box.AddComponent<BoxCollider>();
        Scene.Add(box);
    }

    void StopsAndAttacks(dynamic zombie)
    {
        output.GetStringBuilder().Clear();
        Wait(0.5f);
        Assert.Contains("Barrier found", output.ToString());
        var at = zombie.transform.position;
        Wait(1);
        // A position unchanged over a whole second means the walk has stopped.
        Assert.Equal(at, zombie.transform.position);
        Assert.StartsWith("attack", zombie.Zombie.animation.playing);
    }

    [Fact]
    public void ABarrierDoesNotRestartAnAttackUnderWay()
    {
        KeepsAttacking(FirstZombie());
        KeepsAttacking(Backdrop());
    }

    void KeepsAttacking(dynamic zombie)
    {
        output.GetStringBuilder().Clear();
        (zombie.zombieState, zombie.stateChangerCD) = (10, 0.4f);
        AddBox("Barrier", "barrier", zombie.transform.position);
        Scene.Frame(0.02f);
        Assert.DoesNotContain("Barrier found", output.ToString());
        // One frame of 0.02 s takes 0.4 to 0.38, so the countdown ran on, untouched by the
        // barrier.
        Assert.Equal(0.38f, (float)zombie.stateChangerCD, 0.001f);
    }

    [Fact]
    public void BackdropZombieWearsAModelAndWandersForward()
    {
        var zombie = Backdrop();
        float z = zombie.transform.position.z;
        Wait(1);
        Assert.Equal(zombie.transform, zombie.Zombie.transform.parent);
        Assert.Equal("walk", zombie.Zombie.animation.playing);
        Assert.Equal(z + 1, zombie.transform.position.z, 0.05f);
    }
}
