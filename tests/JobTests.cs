/*
 * Checks the scripts' behaviour through Host. xUnit makes a new JobTests instance for each test,
 * so each test starts from a freshly built and started scene 0. Tests either run whole frames
 * while pressing axes, holding buttons and touching tags as a player would, or call one script's
 * Update at a chosen time and step. They then compare positions and forward directions within
 * 0.001.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so the tests run one at a time: they share the engine's clock, input and active scene,
// which the new Host of each test resets.
public class JobTests
{
    readonly Host host = new Host();
    /// <summary>
    /// Read through host each time, since a scene load replaces host.player with a new object.
    /// </summary>
    PlayerController player => host.player;

    static Vector3 Forward(Component c) => c.transform.rotation * new Vector3(0, 0, 1);
    static void Near(Vector3 expected, Vector3 actual) => Assert.InRange(Vector3.Distance(expected, actual), 0, 0.001f);

    /// <summary>
    /// Sets the clock directly and sends Update only to this script's object, so nothing else moves
    /// and time and step can be chosen separately.
    /// </summary>
    static void UpdateAt(Component script, float time, float deltaTime)
    {
        Time.time = Time.fixedTime = time;
        Time.deltaTime = deltaTime;
        script.gameObject.SendMessage("Update");
    }

    [Fact]
    public void BodySwingsFifteenDegreesEachWayAboutX()
    {
        // π/12 rad is 15°: at time π/4 the forward dips 15° below +z, and at 3π/4 it rises 15°
        // above it.
        UpdateAt(host.bodymov, MathF.PI / 4, 0);
        Near(new Vector3(0, -MathF.Sin(MathF.PI / 12), MathF.Cos(MathF.PI / 12)), Forward(host.bodymov));
        UpdateAt(host.bodymov, 3 * MathF.PI / 4, 0);
        Near(new Vector3(0, MathF.Sin(MathF.PI / 12), MathF.Cos(MathF.PI / 12)), Forward(host.bodymov));
    }

    [Fact]
    public void FloaterSpinsAndBobsAroundItsStartHeight()
    {
        // Each call uses a step of 1. Starting at y 1, the floater is at 1.5 at time 0.5 and at
        // 0.5 at time 1.5. After the two steps it faces 30° about y, since sin 30° = 0.5.
        UpdateAt(host.floater, 0.5f, 1);
        Near(new Vector3(5, 1.5f, 0), host.floater.transform.position);
        UpdateAt(host.floater, 1.5f, 1);
        Near(new Vector3(5, 0.5f, 0), host.floater.transform.position);
        Near(new Vector3(0.5f, 0, MathF.Cos(MathF.PI / 6)), Forward(host.floater));
    }

    [Fact]
    public void KeepAwayBacksOffHoldsAndClosesIn()
    {
        // Speed 2 times step 0.5 is 1. At z 5 the keeper backs off 1 from the player at the
        // origin, at 8.5 it holds, and from z 20 it closes in 1.25 along z with y kept at 1.
        foreach (var (y, from, to) in new[] { (0, 5, 6), (0, 8.5f, 8.5f), (1, 20, 18.75f) })
        {
            host.keeper.transform.position = new Vector3(0, y, from);
            UpdateAt(host.keeper, 1, 0.5f);
            Near(new Vector3(0, y, to), host.keeper.transform.position);
        }
    }

    [Fact]
    public void PlayerWalksAndJumpsOnlyFromTheGround()
    {
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = -0.5f;
        host.Run(10);
        // 10 frames is 0.2 s, so each axis moves the player 6 units per second per unit of input:
        // 1 × 6 × 0.2 = 1.2 and -0.5 × 6 × 0.2 = -0.6.
        Near(new Vector3(1.2f, 0, -0.6f), player.transform.position);
        Input.buttons.Add("Jump");
        float top = 0;
        bool landed = false;
        for (int i = 0; i < 60; i++)
        {
            host.Run(1);
            top = MathF.Max(top, player.transform.position.y);
            // Or-ing keeps landed true once any of the 60 frames ends grounded.
            landed |= player.GetComponent<CharacterController>().isGrounded;
        }
        // Held Jump lifts it once to about jumpSpeed^2 / (2 gravity) = 1.6, then it lands.
        Assert.InRange(top, 1.4f, 1.6f);
        Assert.True(landed);
    }

    [Fact]
    public void CameraWallShakesForAMomentThenCountsAHit()
    {
        var start = player.mainCam.transform.position;
        host.Touch("CameraWall");
        host.Run(1);
        Assert.InRange(Vector3.Distance(player.mainCam.transform.position, start), 0.0001f, 0.7f);
        int frames = 1;
        for (; player.camTouched; frames++)
        {
            host.Run(1);
        }
        // frames counts the first Run too, so the shake lasts 80 to 83 frames before camTouched
        // clears and the hit is counted.
        Assert.InRange(frames * Host.frameTime, 1.6f, 1.66f);
        Near(start, player.mainCam.transform.position);
        Assert.Equal(1, player.camHitTimes);
        Assert.Equal(0.8f, player.shakeAmount, 4);
    }

    [Fact]
    public void RobotAndItsLinesFollowTheHits()
    {
        host.Run(1);
        Assert.False(player.RobotBody.active);
        // For hit counts 4 to 10, these are the dialogue indexes expected to show. Count 4 shows
        // index 0, and each further hit adds one index up to count 8. Count 9 shows only index 5,
        // and count 10 shows none.
        var expected = new[] { "0", "01", "012", "0123", "01234", "5", "" };
        for (int hits = 4; hits <= 10; hits++)
        {
            player.camHitTimes = hits;
            host.Run(1);
            Assert.True(player.RobotBody.active);
            Assert.Equal(expected[hits - 4], string.Concat(Enumerable.Range(0, 6).Where(i => player.dialogue[i].active)));
        }
    }

    [Fact]
    public void RobotFollowsAndFacesThePlayer()
    {
        player.transform.position = new Vector3(3, 0, 0);
        player.camHitTimes = 4;
        host.Run(1);
        Time.time = 100;
        host.Run(1);
        Near(new Vector3(0.02f, 0, 6), player.RobotBody.transform.position);
        // The head at (0, 2, 6) looks at the player at (3, 0, 0). The direction (3, -2, -6) has
        // length 7, which gives this forward.
        Near(new Vector3(3, -2, -6) * (1 / 7f), Forward(player.RobotHead.transform));
        Assert.True(Forward(player.RobotBody.transform).x > 0);

        // HouseAfter rebuilds the scene, so the player and robot checked next are new objects; the
        // player is placed at x -3 to mirror the first check.
        host.Touch("HouseAfter");
        player.transform.position = new Vector3(-3, 0, 0);
        host.Run(1);
        Near(new Vector3(-3, -2, -6) * (1 / 7f), Forward(player.RobotHead.transform));
        Assert.True(Forward(player.RobotBody.transform).x < 0);
    }

    [Fact]
    public void CarriedEggDropsTheFloor()
    {
        host.Touch("Egg");
        host.Run(10);
        Near(player.carryPos.position, player.Egg.transform.position);
        // Floor1 starts at y -1 and drops 12 units per second, so after 0.2 s it is at -3.4.
        Assert.Equal(-1 - 12 * 10 * Host.frameTime, player.Floor1.transform.position.y, 3);
    }

    [Fact]
    public void HouseNestTakesOnlyACarriedEggAndTheBugQuotes()
    {
        host.Touch("House");
        host.Run(1);
        Near(player.carryPos.position, player.Egg.transform.position);
        host.Touch("QuoteBug");
        host.Touch("EggNest");
        // After the first bug and nest touches, the egg sits in the nest with only the bug's egg
        // line shown. After the second pair and one frame, exactly one quote shows, the egg line
        // is hidden and the egg stays in the nest.
        Near(player.eggNestPos.position, player.Egg.transform.position);
        Assert.DoesNotContain(player.Quotes, q => q.active);
        Assert.True(player.bugTalkEgg.active);
        host.Touch("QuoteBug");
        host.Touch("EggNest");
        host.Run(1);
        Assert.Single(player.Quotes, q => q.active);
        Assert.False(player.bugTalkEgg.active);
        Near(player.eggNestPos.position, player.Egg.transform.position);
    }

    [Fact]
    public void DoorsLoadTheirScenes()
    {
        foreach (var (door, scene) in new[] { ("House", 1), ("Door", 2), ("DinoMouth", 3), ("HouseAfter", 4), ("FinalButton", 0) })
        {
            host.Touch(door);
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Fact]
    public void NextLevelAndBackWallShowTheirObjects()
    {
        host.Touch("NextLevel");
        host.Touch("BackWall");
        Assert.Equal(new[] { false, true, false }, player.Levels.Select(l => l.active));
        Assert.True(player.backwallText.active);
    }

    [Fact]
    public void GreatWallsMirrorThePlayerAcrossTheDiagonal()
    {
        player.transform.position = new Vector3(1, 2, 3);
        host.Touch("LeftGreatWall");
        // y is kept and x + z stays 4 in both moves: (1, 3) becomes (2.5, 1.5) and then (2, 2).
        Near(new Vector3(2.5f, 2, 1.5f), player.transform.position);
        host.Touch("RightGreatWall");
        Near(new Vector3(2, 2, 2), player.transform.position);
    }

    [Fact]
    public void UnknownTagChangesNothing()
    {
        host.Touch("Rock");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Near(Vector3.zero, player.transform.position);
        Assert.False(player.camTouched || player.gotEgg || player.backwallText.active);
        Assert.Equal(0, player.currentLevel);
    }
}
