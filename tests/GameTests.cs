// A test for each thing the player can do, then the rules they rest on, through the example's scene and the stand-in's loop.
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so every test starts from a fresh Scene.Build;
/// parallel runs are switched off because the scene and the loop are static.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything printed while the test runs, including the AudioSource sound lines.
    /// </summary>
    readonly StringWriter sounds = new StringWriter();
    static Transform Wolf => PlayerMove.instance.Player;
    static Animator Animator => WolfAnimator.instance.WolftheAnimator;
    /// <summary>
    /// The joystick's first child is StickBase, whose first child is the Knob image.
    /// </summary>
    static Transform StickBase => PlayerMove.instance.transform.GetChild(0);
    static Color Knob => StickBase.GetChild(0).GetComponent<Image>().color;
    static float Blood => PlayerBlood.instance.WolfNowBlood;

    public GameTests()
    {
        Scene.Build();
        // Redirected after Build, so anything printed while building is not counted.
        Console.SetOut(sounds);
    }

    static void Play(params string[] commands)
    {
        // Each command must be accepted; the command itself is the failure message.
        foreach (var command in commands) Assert.True(Scene.Do(command), command);
    }

    /// <summary>
    /// Counts occurrences by splitting: text holding the phrase twice splits into three parts,
    /// giving 2.
    /// </summary>
    int Sounds(string played) => sounds.ToString().Split(played).Length - 1;

    // Turns right in place by 90 degrees, then walks until the chicken at (4, 0, 0) is in reach.
    static void WalkToChicken() => Play("down joystick", "drag joystick 290 200", "wait 1", "drag joystick 200 290", "wait 1.2", "up joystick");

    [Fact]
    public void JoystickWalksTheWolfAlongItsHeadingAndTurnsIt()
    {
        // Ninety up from the stick's centre, inside its Range of 100, walks; at speed 2 for 55
        // frames of 0.02 s the wolf reaches z = 2.2.
        Play("down joystick", "drag joystick 200 290", "wait 1.1");
        Assert.True(StickBase.gameObject.activeSelf);
        Assert.Equal(1, Animator.GetInteger("state"));
        Assert.Equal(2.2f, Wolf.position.z, 3);
        Assert.Equal(2, Sounds("WolfFeet plays step"));
        // Dragging right turns the wolf to face +x while z stays at 2.2, so turning does not carry
        // it forward.
        Play("drag joystick 290 200", "wait 1");
        Assert.Equal(1f, (Wolf.rotation * Vector3.forward).x, 3);
        Assert.Equal(2.2f, Wolf.position.z, 3);
    }

    [Fact]
    public void RunningDrainsStaminaThenFallsBackToWalking()
    {
        // A drag 200 above the centre, past the Range, runs: speed 5 for one second gives z = 5.
        Play("down joystick", "drag joystick 200 400", "wait 1");
        Assert.Equal(2, Animator.GetInteger("state"));
        Assert.Equal(new Color(0, 0, 0, 0.49f), Knob);
        Assert.Equal(5f, Wolf.position.z, 3);
        Assert.Equal(0.88f, PlayerMove.instance.PhysicalPower.value, 2);
        Assert.Equal(0.18f, AudioManager.instance.footAudio.DelayTime);
        // Once the stamina is spent the wolf walks again and the knob turns red.
        Play("wait 7.2");
        Assert.Equal(1, Animator.GetInteger("state"));
        Assert.Equal(new Color(1, 0, 0, 0.49f), Knob);
        Play("drag joystick 200 410", "wait 0.1");
        Assert.False(PlayerMove.instance.IsRun);
    }

    [Fact]
    public void ReleaseHidesTheStickStopsTheWolfAndStaminaRefills()
    {
        Play("down joystick", "drag joystick 200 400", "wait 2", "up joystick", "wait 0.1");
        Assert.False(StickBase.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, StickBase.GetChild(0).localPosition);
        var stopped = Wolf.position;
        // Lines printed before the stop are dropped, so only footsteps after it would count.
        sounds.GetStringBuilder().Clear();
        Play("wait 10");
        Assert.Equal(0, Animator.GetInteger("state"));
        Assert.Equal(stopped, Wolf.position);
        Assert.Equal(0, Sounds("WolfFeet"));
        Assert.Equal(1f, PlayerMove.instance.PhysicalPower.value);
    }

    [Fact]
    public void AttackButtonAttacksWhileHeld()
    {
        Play("down attack");
        Assert.True(Animator.GetBool("Attack"));
        Assert.Equal(1, Sounds("WolfVoice plays attack"));
        Assert.True(PlayerAttack.instance.IsAttack);
        Play("up attack");
        Assert.False(PlayerAttack.instance.IsAttack);
    }

    [Fact]
    public void KilledPreyIsReplacedByOneNewAtASpawnPoint()
    {
        WalkToChicken();
        var chicken = Chicken.instance;
        // Five frames in 0.1 s at WolfHurt 1 take the chicken from 10 to 5; ten more frames bring
        // it to zero or below, and it dies.
        Play("down attack", "wait 0.1");
        Assert.Equal(5f, chicken.ChickenBlood);
        Play("wait 0.2");
        // The local keeps the killed chicken while Chicken.instance already names its replacement
        // at a spawn point.
        Assert.True(chicken.IsChickenDie);
        Assert.False(Chicken.instance.IsChickenDie);
        Assert.Contains(Chicken.instance.transform.position, EnermyPool.instance.pos.Select(p => p.position));
        // The spawn points hold exactly one child between them.
        Assert.Equal(1, EnermyPool.instance.pos.Sum(p => p.childCount));
    }

    [Fact]
    public void PreyLoseBloodOnlyWhileTheTaggedWolfAttacksInReach()
    {
        // Attacking out of reach first, then attacking in reach untagged, must both leave the
        // chicken at its full 10.
        Play("down attack", "wait 0.5", "up attack");
        WalkToChicken();
        Play("wait 0.5");
        Wolf.tag = "Untagged";
        Play("down attack", "wait 0.5");
        Assert.Equal(10f, Chicken.instance.ChickenBlood);
    }

    [Fact]
    public void WolfEatsMeatInReachWhileTheButtonIsHeld()
    {
        // Eating with no meat in reach does nothing.
        Play("down eat", "wait 0.2", "up eat");
        Assert.False(Player_EatAnimaton.instance.IsEating);
        // Walking north for 90 frames at speed 2 ends near z = 3.6, within 1.5 of the meat at z =
        // 5, the wolf's radius 1 plus the meat's 0.5.
        Play("down joystick", "drag joystick 200 290", "wait 1.8", "up joystick", "wait 0.1");
        Chicken.instance.transform.position = Wolf.position;
        Play("wait 0.1");
        Chicken.instance.transform.position = Vector3.zero;
        Play("wait 0.1");
        var tip = PlayerRayDetection.instance.EatTip;
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 0, 5), tip.position);
        Assert.Equal(-1f, (tip.rotation * Vector3.forward).z, 3);
        Assert.False(Player_EatAnimaton.instance.IsEating);
        var (at, stomach) = (Wolf.position, Scene.Stomach.fillAmount);
        // With eat held the joystick is pushed, yet the wolf must stay where it was.
        Play("down eat", "down joystick", "drag joystick 200 290", "wait 1");
        Assert.Equal(1f, Animator.GetLayerWeight(1));
        Assert.True(Animator.GetBool("IsEat"));
        Assert.True(Scene.Stomach.fillAmount > stomach);
        Assert.Equal(at, Wolf.position);
        Play("up eat", "wait 0.1");
        Assert.False(Player_EatAnimaton.instance.IsEating);
        // Walking south away from the meat hides the tip again.
        Play("drag joystick 200 110", "wait 1.5");
        Assert.False(tip.gameObject.activeSelf);
    }

    [Fact]
    public void EmptyStomachDrainsBloodUntilTheWolfDies()
    {
        // At 2.5 blood a second, as the next test measures, 100 blood lasts 40 s, so 41 s is
        // enough to die.
        Scene.Stomach.fillAmount = 0;
        Play("wait 41");
        Assert.True(PlayerBlood.instance.GameOverPanel.gameObject.activeSelf);
        Assert.Equal(1f, Animator.GetLayerWeight(3));
        Assert.Equal("Untagged", Wolf.tag);
        Assert.Equal(1, Sounds("WolfDie plays die"));
        Play("down joystick", "drag joystick 200 290", "wait 1");
        Assert.Equal(Vector3.zero, Wolf.position);
    }

    [Fact]
    public void BloodDrainsOnlyOnAnEmptyStomachAndRefillsFromAnyOther()
    {
        Play("wait 1");
        Assert.True(Scene.Stomach.fillAmount < 1);
        Assert.Equal(100f, Blood);
        PlayerBlood.instance.WolfNowBlood = 50;
        Play("wait 1");
        // One second with food in the stomach adds 2.5 to the set 50.
        Assert.Equal(52.5f, Blood, 2);
        Scene.Stomach.fillAmount = 0;
        Play("wait 1");
        // On an empty stomach the next second takes those 2.5 back.
        Assert.Equal(50f, Blood, 2);
    }

    [Fact]
    public void HowlHoldsTheWolfStillUntilItEnds()
    {
        // Howl is clicked before the stick is pushed; the wolf must stay at z = 0 while the howl
        // lasts.
        Play("click howl", "down joystick", "drag joystick 200 290", "wait 4");
        Assert.Equal(1f, Animator.GetLayerWeight(2));
        Assert.True(Animator.GetBool("Howl"));
        Assert.Equal(1, Sounds("WolfVoice plays howl"));
        Assert.Equal(0f, Wolf.position.z);
        Play("wait 0.3");
        Assert.False(Animator.GetBool("Howl"));
        Assert.True(Wolf.position.z > 0);
    }

    [Fact]
    public void AttackPowerGrowsAtTenSecondsAndEveryFiftyAfter()
    {
        // At 10.1 s hurt shows 2; just before 60 s it is still 2, and just after it is 3.
        Play("wait 10.1");
        Assert.Equal("2.00", Scene.HurtText.text);
        Play("wait 49.8");
        Assert.Equal(2f, WolfAnimator.instance.WolfHurt);
        Play("wait 0.2");
        Assert.Equal("3.00", Scene.HurtText.text);
    }

    [Fact]
    public void LightFollowsTheClockWhenOnAndTheSliderWhenOff()
    {
        Play("wait 1");
        // The expected intensity depends on the machine's clock hour, with 9 through 17 counting
        // as day.
        var day = DateTime.Now.Hour >= 9 && DateTime.Now.Hour <= 17;
        Assert.Equal(day ? 2.25f : 2.15f, Scene.SkyLight.intensity, 2);
        Assert.Equal(50.51f, Scene.SkyLight.transform.eulerAngles.x, 3);
        Assert.Equal(330f, Scene.SkyLight.transform.eulerAngles.y, 3);
        Assert.Equal(0.5f, Scene.Sliders["volume"].value);
        // Toggling the light off hands it to the slider; the sky intensity read after that must
        // not change later.
        Play("toggle light", "slide light 0.8", "slide volume 0.2", "wait 0.1");
        var sky = Scene.SkyLight.intensity;
        Play("wait 1");
        Assert.Equal(2f, Scene.DirectionalLight.intensity, 3);
        Assert.Equal(0.2f, Scene.Music.volume);
        Assert.Equal(sky, Scene.SkyLight.intensity);
    }
}
