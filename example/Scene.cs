// The host's part, which Unity and the scene file do in the game: builds the scene's objects with their
// inspector values, turns typed commands into the touches and clicks the EventSystem would deliver, runs frames.
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Static, so Program and the tests share one scene; Build fills the fields that Status reads and
/// Do writes through.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Maps a command name to the object that carries that control's pointer handlers: joystick,
    /// attack and eat.
    /// </summary>
    static readonly Dictionary<string, GameObject> Controls = new Dictionary<string, GameObject>();
    /// <summary>
    /// Names of the controls held down now: a down is delivered only when its name is added, an up
    /// only when it is removed, and a drag only while the name is present, so a second down without
    /// an up is refused.
    /// </summary>
    static readonly HashSet<string> Pressed = new HashSet<string>();
    /// <summary>
    /// Keyed by the names the slide command takes, light and volume.
    /// </summary>
    public static readonly Dictionary<string, Slider> Sliders = new Dictionary<string, Slider>();
    public static Toggle LightToggle;
    public static Light SkyLight, DirectionalLight;
    public static AudioSource Music;
    public static Image Stomach;
    public static Text HurtText;

    /// <summary>
    /// The parent is set first, so the given coordinates are local to it; with no parent they are
    /// world coordinates.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, Transform parent = null)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent);
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// Makes a game object at (x, y, 0) and adds one component; AddComponent wakes it at once when
    /// active, before the caller sets any fields.
    /// </summary>
    static T Add<T>(string name, float x, float y, Transform parent) where T : Component, new() => Make(name, x, y, 0, parent).AddComponent<T>();

    static AudioSource Source(string name, Transform parent) => Add<AudioSource>(name, 0, 0, parent);

    /// <summary>
    /// Loop.Clear must come first: each new GameObject adds itself to Loop.Objects, so a second
    /// Build, as each test does, would otherwise run beside the old scene. Fields are set after
    /// AddComponent, so each Awake sees default values and the inspector values are first seen by
    /// Start in the final frame.
    /// </summary>
    public static void Build()
    {
        Loop.Clear();
        Pressed.Clear();
        var canvas = Make("Canvas", 0, 0, 0).transform;
        var wolf = Make("Wolf", 0, 0, 0);
        wolf.tag = "Player";

        var move = Add<PlayerMove>("Joystick", 200, 200, canvas);
        var stickBase = Make("StickBase", 200, 200, 0, move.transform);
        stickBase.SetActive(false);
        Add<Image>("Knob", 200, 200, stickBase.transform);
        move.Range = 100;
        move.WalkSpeedPlayer = 2;
        move.RunSpeedPlayer = 5;
        move.Player = wolf.transform;
        move.PhysicalPower = Add<Slider>("PhysicalPower", 200, 1000, canvas);
        Controls["joystick"] = move.gameObject;
        Controls["attack"] = Add<PlayerAttack>("AttackButton", 1700, 200, canvas).gameObject;
        Controls["eat"] = Add<Player_EatAnimaton>("EatButton", 1550, 200, canvas).gameObject;

        // Every behaviour on the wolf shares its one Collider, so each of them gets that
        // collider's trigger messages.
        var blood = wolf.AddComponent<PlayerBlood>();
        blood.WolfMaxBlooValue = 100;
        blood.PlayerBloodSlider = Add<Slider>("BloodSlider", 200, 1050, canvas);
        blood.PlayerStomach = Stomach = Add<Image>("Stomach", 200, 1100, canvas);
        Stomach.gameObject.AddComponent<PlayerStomach>().PlayerStomachview = Stomach;
        blood.GameOverPanel = Make("GameOverPanel", 960, 540, 0, canvas).transform;
        blood.GameOverPanel.gameObject.SetActive(false);
        var wolfAnimator = wolf.AddComponent<WolfAnimator>();
        wolfAnimator.WolftheAnimator = wolf.AddComponent<Animator>();
        wolfAnimator.WolfHurt = 1;
        wolfAnimator.toast = Add<Toast>("Toast", 960, 900, canvas);
        var detection = wolf.AddComponent<PlayerRayDetection>();
        detection.EatTip = Make("EatTip", 0, 0, 0).transform;
        detection.EatTip.gameObject.SetActive(false);
        // Overlap means a centre distance under the summed radii: with a chicken's 1 that is 2
        // units, with the meat's 0.5 it is 1.5.
        wolf.AddComponent<Collider>().radius = 1;

        var audio = Make("Audio", 0, 0, 0).AddComponent<AudioManager>();
        audio.WolfDieAudioSource = Source("WolfDie", audio.transform);
        audio.WolfNotWalkSourse = Source("WolfFeet", audio.transform);
        audio.WolfAnotherAudioSource = Source("WolfVoice", audio.transform);
        audio.WolfAndEatAudioSource = Source("WolfEat", audio.transform);
        // These clip names appear in the printed sound lines that the tests count.
        foreach (var clip in new[] { "attack", "howl", "die" }) audio.Audios.Add(new AudioClip { name = clip });
        audio.footAudio = new FootAudio { DelayTime = 0.5f };
        audio.footAudio.foot.Add(new AudioClip { name = "step1" });
        audio.footAudio.foot.Add(new AudioClip { name = "step2" });

        var weather = Make("SkyLight", 0, 10, 0).AddComponent<whetherControler>();
        SkyLight = weather.gameObject.AddComponent<Light>();
        SkyLight.intensity = 2.2f;
        weather.transform.rotation = Quaternion.Euler(50, 330, 0);
        weather.DierectLight = DirectionalLight = Make("DirectionalLight", 0, 20, 0).AddComponent<Light>();
        weather.BgAudioSourse = Music = Source("Music", null);
        Music.volume = 0.5f;
        weather.LightToggle = LightToggle = Add<Toggle>("LightToggle", 1700, 1000, canvas);
        weather.LightSlider = Sliders["light"] = Add<Slider>("LightSlider", 1700, 950, canvas);
        Sliders["light"].value = 0.4f;
        weather.BGAudioValueSlider = Sliders["volume"] = Add<Slider>("MusicSlider", 1700, 900, canvas);
        weather.wolfHurtText = HurtText = Add<Text>("HurtText", 1700, 850, canvas);

        var pool = Make("EnermyPool", 0, 0, 0).AddComponent<EnermyPool>();
        // Four spawn points at the corners (±20, 0, ±20), each a root game object.
        foreach (var (x, z) in new[] { (20, 20), (20, -20), (-20, 20), (-20, -20) }) pool.pos.Add(Make("SpawnPoint", x, 0, z).transform);
        var prefabs = Make("Prefabs", 0, 0, 0);
        // The templates sit under an inactive root, so they get no Awake, Start or Update and
        // their colliders never trigger; clones are roots that copy the template's own active
        // flag, which is true, so they run.
        prefabs.SetActive(false);
        var bear = Make("Bear", 0, 0, 0, prefabs.transform);
        bear.AddComponent<Bear>().BearBlood = 100;
        bear.AddComponent<Collider>().radius = 1.5f;
        var chicken = Make("Chicken", 0, 0, 0, prefabs.transform);
        chicken.AddComponent<Chicken>().ChickenBlood = 10;
        chicken.AddComponent<Collider>().radius = 1;
        var chicken1 = Make("Chicken1", 0, 0, 0, prefabs.transform);
        chicken1.AddComponent<Chicken1>().ChickenBlood = 10;
        chicken1.AddComponent<Collider>().radius = 1;
        (pool.BearPrefabs, pool.ChickenPrefabs, pool.Chicken1Prefabs) = (bear, chicken, chicken1);
        // Each clone's Awake sets its type's static instance, so Status and the tests reach the
        // three live prey rather than the templates.
        GameObject.Instantiate(bear, new Vector3(-8, 0, 0), Quaternion.identity);
        GameObject.Instantiate(chicken, new Vector3(4, 0, 0), Quaternion.identity);
        GameObject.Instantiate(chicken1, new Vector3(4, 0, -5), Quaternion.identity);

        // Meat at (0, 0, 5), five units along the wolf's starting forward.
        var meat = Make("Meat", 0, 0, 5);
        meat.tag = "meet";
        meat.AddComponent<Collider>().radius = 0.5f;
        Loop.Frame(); // as in Unity, the first frame runs before any touch
    }

    /// <summary>
    /// Invariant parsing, so slide light 0.8 means eight tenths whatever the machine's culture.
    /// </summary>
    static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    // One typed command; false when it is not known, or is a drag or release of a control not pressed.
    public static bool Do(string line)
    {
        var w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0, value;
        // Commands: click howl, toggle light, slide NAME VALUE, wait SECONDS, and down, up or drag
        // CONTROL with an optional X Y.
        if (w.Length == 2 && w[0] == "click" && w[1] == "howl") WolfAnimator.instance.Howl();
        else if (w.Length == 2 && w[0] == "toggle" && w[1] == "light") LightToggle.isOn = !LightToggle.isOn;
        else if (w.Length == 3 && w[0] == "slide" && Sliders.ContainsKey(w[1]) && Number(w[2], out value)) Sliders[w[1]].value = value;
        else if (w.Length == 2 && w[0] == "wait" && Number(w[1], out value)) Loop.Run(value);
        else if ((w.Length == 2 || w.Length == 4 && Number(w[2], out x) && Number(w[3], out y)) && Controls.TryGetValue(w[1], out var control))
        {
            // Without coordinates the press lands on the control's own position, its z dropped by
            // the Vector2 conversion; a drag always needs coordinates.
            var eventData = new PointerEventData { position = w.Length == 4 ? new Vector2(x, y) : control.transform.position };
            // Pressed.Add comes last, so a control without a down handler is never marked as held.
            if (w[0] == "down" && control.GetComponent<IPointerDownHandler>() is { } down && Pressed.Add(w[1])) down.OnPointerDown(eventData);
            else if (w[0] == "up" && control.GetComponent<IPointerUpHandler>() is { } up && Pressed.Remove(w[1])) up.OnPointerUp(eventData);
            else if (w[0] == "drag" && w.Length == 4 && control.GetComponent<IDragHandler>() is { } drag && Pressed.Contains(w[1])) drag.OnDrag(eventData);
            else return false;
        }
        else return false;
        return true;
    }

    static string Prey(string name, float blood, bool dead, Transform prey) =>
        $" | {name} {blood:F0} {(dead ? "dead" : "alive")} at {prey.position}";

    // One line of what a player sees.
    public static string Status()
    {
        // Heading is the compass angle of the wolf's forward vector in the x-z plane: facing +x
        // gives Atan2(1, 0) = 90, facing -x gives -90, which adding 360 and taking the remainder
        // turns into 270.
        var wolf = PlayerMove.instance.Player;
        var heading = wolf.rotation * Vector3.forward;
        // Layers 1, 2 and 3 are reported as eat, howl and death.
        var animator = WolfAnimator.instance.WolftheAnimator;
        return $"t={Time.time:F2} wolf {wolf.position} heading {(System.MathF.Atan2(heading.x, heading.z) * 180 / System.MathF.PI + 360) % 360:F0}"
            + $" | blood {PlayerBlood.instance.WolfNowBlood:F2} stomach {Stomach.fillAmount:F3} stamina {PlayerMove.instance.PhysicalPower.value:F3}"
            + $" | state {animator.GetInteger("state")} layers eat {animator.GetLayerWeight(1)} howl {animator.GetLayerWeight(2)} death {animator.GetLayerWeight(3)}"
            + $" IsEat {animator.GetBool("IsEat")} Howl {animator.GetBool("Howl")} Die {animator.GetBool("Die")} Attack {animator.GetBool("Attack")}"
            + $" | meat in reach {PlayerRayDetection.instance.IsCanEat} eating {Player_EatAnimaton.instance.IsEating}"
            + $" | hurt {HurtText.text} | game over {PlayerBlood.instance.GameOverPanel.gameObject.activeSelf}"
            + $" | sky light {SkyLight.intensity:F3} directional {DirectionalLight.intensity:F2} music {Music.volume:F2}"
            + Prey("bear", Bear.instance.BearBlood, Bear.instance.IsBearDie, Bear.instance.transform)
            + Prey("chicken", Chicken.instance.ChickenBlood, Chicken.instance.IsChickenDie, Chicken.instance.transform)
            + Prey("chicken1", Chicken1.instance.ChickenBlood, Chicken1.instance.IsChickenDie, Chicken1.instance.transform);
    }
}
