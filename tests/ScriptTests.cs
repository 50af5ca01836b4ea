/*
 * Xunit tests that build a player rig on the stub engine and check each game script by placing
 * tagged colliders, setting Input and stepping frames. The constructor loads a fresh scene, which
 * destroys every object left by the previous test, then resets the static time and input values.
 * The assembly attribute turns off parallel runs because Engine, Time and Input are static and
 * shared by all tests. Helpers put props on the camera's line of sight, move trigger areas onto or
 * off the player, and measure movement over a fixed 0.2 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    readonly GameObject camera;
    readonly Player player;
    readonly Raycast ray;
    readonly AudioSource sound;

    public ScriptTests()
    {
        SceneManager.LoadScene("Test");
        // Time and Input are static, so values set by a previous test would carry over (the note
        // test sets timeScale to 0); pressed needs no reset because every Engine.Frame clears it.
        Time.timeScale = 1;
        Input.axes.Clear();
        Input.held.Clear();
        camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var body = new GameObject("Player") { tag = "Player" };
        camera.transform.parent = body.transform;
        // This puts the eye at world (0, 1, 0), so the forward ray runs along +z at height 1,
        // through the centres of props that Place puts at y = 1.
        camera.transform.localPosition = Vector3.up;
        body.AddComponent<CharacterController>();
        sound = body.AddComponent<AudioSource>();
        player = body.AddComponent<Player>();
        // At 5 units a second, the 0.2 s that Moved measures gives the 1-unit moves the movement
        // tests expect.
        player.speed = player.climbSpeed = player.grounding = 5;
        player.lookSpeed = 100;
        player.lookLimit = 79;
        player.steps = new[] { Clip("step") };
        ray = camera.AddComponent<Raycast>();
        ray.keys = new bool[2];
        ray.keyNames = new[] { "brass key", "iron key" };
        ray.noteUI = new GameObject("Note UI");
        // The panel starts hidden, so tests can read activeSelf to see whether a note is open.
        ray.noteUI.SetActive(false);
        ray.noteUIText = Add<Text>();
        player.croshair = ray.croshair = Add<Image>();
        player.notificationUI = ray.notificationUI = Add<Text>();
    }

    string Notice => ray.notificationUI.text;
    static string Scene => SceneManager.GetActiveScene().name;

    static T Add<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();
    static AudioClip Clip(string name) => new AudioClip { name = name, length = 10 };

    /// <summary>
    /// The default frame of 0.02 s equals fixedDeltaTime, so each frame runs exactly one
    /// FixedUpdate.
    /// </summary>
    static void Run(int frames = 1, float seconds = 0.02f)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(seconds);
    }

    /// <summary>
    /// The button counts as pressed for this one frame only, because Engine.Frame clears pressed at
    /// its end.
    /// </summary>
    static void Press(string button)
    {
        Input.pressed.Add(button);
        Run();
    }

    /// <summary>
    /// This makes a non-trigger collider of radius 0.5, straight ahead of the camera at distance z;
    /// its tag is what the scripts react to.
    /// </summary>
    static GameObject Place(string tag, float z)
    {
        var thing = new GameObject(tag) { tag = tag };
        thing.transform.localPosition = new Vector3(0, 1, z);
        thing.AddComponent<Collider>();
        return thing;
    }

    /// <summary>
    /// The area starts 50 units away, so it touches nothing until MoveTo brings it to the player.
    /// </summary>
    static GameObject Area(string tag = "Untagged")
    {
        var area = Place(tag, 50);
        area.GetComponent<Collider>().isTrigger = true;
        return area;
    }

    /// <summary>
    /// Setting y to 0, the player body's height, leaves the distance along z only; the frame lets
    /// the engine's Touch send OnTriggerEnter or OnTriggerExit for the new position.
    /// </summary>
    static void MoveTo(GameObject thing, float z)
    {
        thing.transform.localPosition = new Vector3(0, 0, z);
        Run();
    }

    /// <summary>
    /// Leaving and re-entering takes two frames, 0.04 s in all, well inside a one-second cooldown.
    /// </summary>
    static void Revisit(GameObject area)
    {
        MoveTo(area, 50);
        MoveTo(area, 0);
    }

    /// <summary>
    /// The first frame lets Start run and settle the state, then the displacement is taken over 10
    /// frames, 0.2 s.
    /// </summary>
    Vector3 Moved()
    {
        Run();
        var from = player.transform.position;
        Run(10);
        return player.transform.position - from;
    }

    /// <summary>
    /// With probability and coolDown at 1 and the ghost hidden, a test only has to bring the area
    /// to the player.
    /// </summary>
    static AreaAppear Appearing(GameObject area)
    {
        var appear = area.AddComponent<AreaAppear>();
        appear.triggerTag = "Player";
        appear.probability = appear.coolDown = 1;
        appear.appear = new GameObject("Ghost");
        appear.appear.SetActive(false);
        return appear;
    }

    AudioTrigger Sounding(GameObject area)
    {
        var trigger = area.AddComponent<AudioTrigger>();
        trigger.triggerTag = "Player";
        trigger.source = sound;
        trigger.clip = Clip("whisper");
        return trigger;
    }

    [Fact]
    public void WalkingFollowsFacingSprintDoublesAndStepsSound()
    {
        // Yaw 90 turns forward to (sin 90, 0, cos 90) = (1, 0, 0), so Vertical input moves along
        // +x: 5 × 0.2 = 1 unit, or 2 with Sprint held.
        player.transform.eulerAngles = new Vector3(0, 90, 0);
        Run();
        Assert.Empty(sound.played);
        Input.axes["Vertical"] = 1;
        Assert.Equal(1, Moved().x, 3);
        Assert.Equal("step", sound.played.First().name);
        Input.held.Add("Sprint");
        Assert.Equal(2, Moved().x, 3);
        Input.axes["Vertical"] = 0;
        // At yaw 90, right is (cos 90, 0, −sin 90) = (0, 0, −1), so Horizontal moves the sprinting
        // player 2 units along −z.
        Input.axes["Horizontal"] = 1;
        Assert.Equal(-2, Moved().z, 3);
    }

    [Fact]
    public void MouseTurnsAndPitchesWithinTheLimitAndCancelTogglesTheCursor()
    {
        Input.axes["Mouse X"] = 1;
        Run(6);
        Assert.Equal(10, player.transform.eulerAngles.y, 3);
        Run(1, 0.04f);
        Assert.Equal(12, player.transform.eulerAngles.y, 3);
        Input.axes["Mouse Y"] = 1;
        Run(50);
        // Pitch is expected to stop at 78, just under the limit of 79.
        Assert.Equal(78, camera.transform.localEulerAngles.x, 3);
        Input.axes["Mouse Y"] = -1;
        Run(100);
        // Looking down to the limit reads as 282 because localEulerAngles wraps −78 to 360 − 78.
        Assert.Equal(282, camera.transform.localEulerAngles.x, 3);
        // The cursor is expected to be locked and hidden by now, and each Cancel press toggles it.
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Press("Cancel");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Press("Cancel");
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void LadderPromptsThenClimbsUntilLeft()
    {
        var ladder = Area("Ladder");
        // Radius 3 keeps the trigger touching the body as it climbs: after rising 1 unit the
        // distance is 1, still under 3 + 0.5, whereas the default radii (sum 1) would already let
        // go.
        ladder.GetComponent<Collider>().radius = 3;
        MoveTo(ladder, 0);
        Assert.True(ray.croshair.enabled);
        Assert.Equal("Climb ladder", Notice);
        Press("Interact");
        Input.axes["Vertical"] = 1;
        Assert.Equal(new Vector3(0, 1, 0), Moved());
        // Moving the ladder away sends OnTriggerExit, after which the raised player is expected to
        // drop.
        MoveTo(ladder, 50);
        Assert.True(Moved().y < 0);
    }

    [Fact]
    public void NoteOpensWithItsLinesAndPausesUntilClosed()
    {
        // At z 3 the note's sphere begins 2.5 units ahead of the eye on the forward ray.
        var note = Place("Note", 3).AddComponent<Note>();
        note.title = "diary";
        // The source holds a backslash followed by n, and the assertion below expects a real line
        // break in its place.
        note.text = "Day one\\nIt watches";
        Run();
        Assert.Equal("Read diary", Notice);
        Press("Interact");
        Assert.True(ray.noteUI.activeSelf);
        Assert.Equal("Day one\nIt watches", ray.noteUIText.text);
        // Reading a note is expected to pause the game through timeScale.
        Assert.Equal(0, Time.timeScale);
        Press("Interact");
        Assert.False(ray.noteUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KeyIsPickedUp()
    {
        var key = Place("Key", 3);
        key.AddComponent<Key>().index = 1;
        Run();
        Assert.Equal("Pick up iron key", Notice);
        Press("Interact");
        Assert.True(ray.keys[1]);
        // This holds for the destroyed key because the stub's == treats a destroyed object as
        // null.
        Assert.True(key == null);
    }

    [Fact]
    public void LockOpensOnlyWithItsKey()
    {
        var lock1 = Place("Lock1", 3).AddComponent<Lock1>();
        lock1.anim = Add<Animator>();
        lock1.sound = sound;
        lock1.sfx = Clip("clank");
        // Interact without the brass key only shows a prompt and must leave the lock in place.
        Press("Interact");
        Assert.Equal("Look for brass key", Notice);
        Assert.False(lock1.gameObject == null);
        ray.keys[0] = true;
        Run();
        Assert.Equal("Unlock", Notice);
        Press("Interact");
        Assert.True(lock1.anim.GetBool("Open"));
        Assert.Equal("clank", sound.played.Single().name);
        Assert.True(lock1.gameObject == null);
    }

    [Fact]
    public void DoorStaysLockedThenUnlocksOpensAndCloses()
    {
        var anim = Add<Animator>();
        var doorSound = anim.gameObject.AddComponent<AudioSource>();
        var door = anim.gameObject.AddComponent<Door>();
        door.locked = true;
        door.stayLocked = Clip("rattle");
        door.unlock = Clip("click");
        door.opening = new[] { Clip("creak") };
        door.closeing = new[] { Clip("slam") };
        // The ray hits this tagged child, while Door, its Animator and its AudioSource sit on the
        // parent.
        Place("Door", 3).transform.parent = door.transform;
        Run();
        Assert.Equal("Look for brass key", Notice);
        Press("Interact");
        ray.keys[0] = true;
        Run();
        Assert.Equal("Unlock door", Notice);
        Press("Interact");
        // One more frame lets the notice reflect the door's new state before it is read.
        Run();
        Assert.Equal("Open door", Notice);
        Press("Interact");
        Assert.True(anim.GetBool("Open"));
        Run();
        Assert.Equal("Close door", Notice);
        Press("Interact");
        Assert.False(anim.GetBool("Open"));
        Assert.False(door.open);
        // The door's source must have played rattle, unlock, open and close sounds in that order.
        Assert.Equal(new[] { "rattle", "click", "creak", "slam" }, doorSound.played.Select(clip => clip.name));
    }

    [Fact]
    public void PortalShowsItsActionAndLoadsItsLevel()
    {
        var portal = Place("Portal", 3).AddComponent<Portal>();
        portal.action = "Descend";
        portal.level = "Crypt";
        Run();
        Assert.Equal("Descend", Notice);
        Press("Interact");
        Assert.Equal("Crypt", Scene);
    }

    [Fact]
    public void NothingUntaggedOrOutOfReachClearsTheCrosshair()
    {
        // At z 5 the note is expected to be out of reach; on the second pass an untagged collider
        // at z 2 sits nearer on the ray and blocks it. Both cases must clear the crosshair and the
        // notice.
        Place("Note", 5).AddComponent<Note>().text = "";
        for (int i = 0; i < 2; i++)
        {
            ray.croshair.enabled = true;
            ray.notificationUI.text = "stale";
            Run();
            Assert.False(ray.croshair.enabled);
            Assert.Equal("", Notice);
            Place("Untagged", 2);
        }
    }

    [Fact]
    public void AreaAppearShowsOnEnterAndHidesOnLeave()
    {
        var area = Area();
        var appear = Appearing(area);
        appear.despawn = true;
        MoveTo(area, 0);
        Assert.True(appear.appear.activeSelf);
        MoveTo(area, 50);
        Assert.False(appear.appear.activeSelf);
    }

    [Fact]
    public void AreaTriggersNeedTheirTagTheirChanceAndReplay()
    {
        var area = Area();
        var appear = Appearing(area);
        // With both triggerTags set to "Ghost", neither script may react to the player.
        appear.triggerTag = Sounding(area).triggerTag = "Ghost";
        MoveTo(area, 0);
        Assert.Empty(sound.played);
        Assert.False(appear.appear.activeSelf);
        appear.triggerTag = "Player";
        // An infinite probability is expected never to show the ghost.
        appear.probability = float.PositiveInfinity;
        Revisit(area);
        Assert.False(appear.appear.activeSelf);
        appear.probability = 1;
        Revisit(area);
        Assert.True(appear.appear.activeSelf);
        // Hidden again by hand, the ghost must stay hidden on a visit made 0.04 s after the last
        // one.
        appear.appear.SetActive(false);
        Revisit(area);
        Assert.False(appear.appear.activeSelf);
    }

    [Fact]
    public void AudioTriggerWaitsOutItsCooldown()
    {
        var area = Area();
        var trigger = Sounding(area);
        trigger.replay = true;
        trigger.coolDown = 1;
        // The first entry plays; the revisit 0.04 s later falls inside the one-second cooldown,
        // and after Run(50) adds 1 s a revisit plays again.
        MoveTo(area, 0);
        Revisit(area);
        Assert.Single(sound.played);
        Run(50);
        Revisit(area);
        Assert.Equal(2, sound.played.Count);
    }

    [Fact]
    public void AudioaboveIsHeardOnlyFromAbove()
    {
        var above = Add<AudioSource>();
        above.gameObject.AddComponent<Audioabove>().Player = player.transform;
        // The source sits 1 below the body at y 0, which should give volume 0.2; moved 1 above, it
        // should give 0.
        above.transform.localPosition = new Vector3(0, -1, 0);
        Run();
        Assert.Equal(0.2f, above.volume);
        above.transform.localPosition = Vector3.up;
        Run();
        Assert.Equal(0, above.volume);
    }

    [Fact]
    public void BilboardFacesTheCameraLevel()
    {
        var sprite = Add<Bilboard>();
        player.transform.eulerAngles = new Vector3(0, 30, 0);
        // The camera's world angles become (20, 30, 0) because eulerAngles adds the parent's yaw,
        // and the sprite is expected to copy only the yaw.
        camera.transform.localEulerAngles = new Vector3(20, 0, 0);
        Run();
        Assert.Equal(0, sprite.transform.eulerAngles.x, 3);
        Assert.Equal(30, sprite.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void EndMouseLookStopsEachAxisAtItsLimit()
    {
        var look = Add<EndMouseLook>();
        look.lookSpeed = 100;
        look.lookLimitX = 9;
        look.lookLimitY = 19;
        // As with the player's pitch stopping at 78 under 79, each axis is expected to stop below
        // its limit rather than on it.
        Input.axes["Mouse X"] = Input.axes["Mouse Y"] = 1;
        Run(20);
        Assert.Equal(8, look.transform.localEulerAngles.x, 3);
        Assert.Equal(18, look.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void JumpscareRunsOnceAfterTheKeyIsTaken()
    {
        var runner = Add<JumpscareRunner>();
        // The runner stands at z 10, and distanceTrig 3 sets how close the player must come.
        runner.transform.localPosition = new Vector3(0, 0, 10);
        runner.anim = Add<Animator>();
        runner.sound = sound;
        runner.sfx = Clip("scream");
        runner.Player = player.transform;
        runner.keyDrop = new GameObject("Dropped key");
        runner.keyDrop.SetActive(false);
        runner.distanceTrig = 3;
        runner.key = Place("Key", 3);
        runner.key.AddComponent<Key>();
        Run();
        Assert.False(runner.anim.GetBool("active"));
        Press("Interact");
        Assert.True(runner.anim.GetBool("active"));
        // At z 8 the player is 2 units from the runner, inside distanceTrig 3.
        player.transform.localPosition = new Vector3(0, 0, 8);
        Run(2);
        Assert.False(runner.anim.GetBool("active"));
        Assert.True(runner.keyDrop.activeSelf);
        Assert.Equal("scream", sound.played.Single().name);
    }

    [Fact]
    public void SwapHappensOnceTheKeyIsGone()
    {
        var swap = Add<SwapGameObjs>();
        swap.key = new GameObject("Key");
        swap.dissappear = new GameObject("Wall");
        swap.appear = new GameObject("Hole");
        swap.appear.SetActive(false);
        swap.sound = sound;
        Run();
        Assert.True(swap.dissappear.activeSelf);
        // Destroy marks the key so that key == null holds, which the swap script is expected to
        // notice within two frames.
        Object.Destroy(swap.key);
        Run(2);
        Assert.False(swap.dissappear.activeSelf);
        Assert.True(swap.appear.activeSelf);
        Assert.Single(sound.played);
    }

    [Fact]
    public void TrappedSoulsStartWithinTheClip()
    {
        var souls = Add<AudioSource>();
        souls.clip = Clip("moans");
        // −1 lies outside the clip, so the assertion shows that Start moved time into [0, 10], the
        // clip's length.
        souls.time = -1;
        souls.gameObject.AddComponent<TrappedSouls>();
        Run();
        Assert.InRange(souls.time, 0, 10);
    }

    [Fact]
    public void LevelTriggerTakesOnlyThePlayer()
    {
        var area = Area();
        area.AddComponent<LevelTrigger>().level = "Crypt";
        // A ghost-tagged collider brought to the area must not change the scene.
        MoveTo(Place("Ghost", 0), 50);
        Assert.Equal("Test", Scene);
        MoveTo(area, 0);
        Assert.Equal("Crypt", Scene);
    }

    [Fact]
    public void MenuButtonsPlayAndQuit()
    {
        var menu = Add<MenuButtons>();
        menu.PlayGame("Cellar");
        Assert.Equal("Cellar", Scene);
        // ExitGame is expected to call Application.Quit, which in the stub clears isPlaying.
        menu.ExitGame();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void EndLevelReturnsToMenuAfterFourteenSeconds()
    {
        Add<endlevel>();
        // The constructor's LoadScene reset timeSinceLevelLoad to 0, so after one 14 s frame it
        // reads 14 and the scene stays; the next frame makes it 14.02 and the menu loads.
        Run(1, 14);
        Assert.Equal("Test", Scene);
        Run();
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void PixelBoyRendersInBlocks()
    {
        var cam = camera.GetComponent<Camera>();
        cam.pixelWidth = 1440;
        cam.pixelHeight = 900;
        // Rendering 360 pixels across a 1440-wide camera gives blocks 4 pixels wide.
        camera.AddComponent<PixelBoy>().w = 360;
        Run();
        var frame = new RenderTexture(1440, 900, 24);
        // Each pixel holds its own x, so the output row shows which source column was sampled: x =
        // 7 gives 4, the first column of its block.
        frame.pixels = Enumerable.Range(0, 1440 * 900).Select(i => i % 1440).ToArray();
        Assert.Equal(Enumerable.Range(0, 1440).Select(x => x / 4 * 4), Engine.Render(frame).pixels.Take(1440));
    }
}
