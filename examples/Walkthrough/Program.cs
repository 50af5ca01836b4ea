/*
 * Builds a small cellar level on the stub engine and plays it through by script, printing what the
 * player would see and hear. The setup makes a player body with an eye-level camera, UI texts, and
 * props laid out along +z: a note at 5, a key at 8, a locked door at 11, and a trigger at 14 that
 * loads Crypt. The playthrough walks forward until the notification shows each prompt and then
 * presses Interact. Frame steps the engine and prints changes to the screen or note text, along
 * with sounds from the footstep and door sources. The run ends once the active scene is no longer
 * Cellar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// LoadScene clears any earlier objects and sets the scene name to Cellar, which the final loop
// compares against.
SceneManager.LoadScene("Cellar");

var camera = new GameObject("Camera") { tag = "MainCamera" };
camera.AddComponent<Camera>();
var body = new GameObject("Player") { tag = "Player" };
camera.transform.parent = body.transform;
// The eye is 1.6 above a body at y 0, the same height Place gives the props, so the camera's
// forward ray passes through their centres.
camera.transform.localPosition = new Vector3(0, 1.6f, 0);
body.AddComponent<CharacterController>();
var footsteps = body.AddComponent<AudioSource>();
var crosshair = new GameObject("Crosshair").AddComponent<Image>();
var notification = new GameObject("Notification").AddComponent<Text>();
var notePanel = new GameObject("Note panel");
var noteText = new GameObject("Note text").AddComponent<Text>();
noteText.transform.parent = notePanel.transform;
// The panel starts hidden, and Frame shows note text only while the panel is active.
notePanel.SetActive(false);

var player = body.AddComponent<Player>();
player.speed = 3;
player.grounding = 2;
player.stepSpeed = 0.6f;
player.steps = new[] { Clip("step on stone") };
player.croshair = crosshair;
player.notificationUI = notification;

var raycast = camera.AddComponent<Raycast>();
raycast.keys = new bool[1];
raycast.keyNames = new[] { "cellar key" };
raycast.noteUI = notePanel;
raycast.noteUIText = noteText;
raycast.notificationUI = notification;
raycast.croshair = crosshair;
camera.AddComponent<PixelBoy>();

var note = Place("Note", 5).AddComponent<Note>();
note.title = "torn letter";
// The string holds a backslash followed by n, not a line break; the tests expect the note script
// to turn it into one.
note.text = "Do not open the cellar door.\\nIt is not locked to keep you out.";
Place("Key", 8).AddComponent<Key>();
var doorObject = new GameObject("Door");
doorObject.AddComponent<Animator>();
var doorSound = doorObject.AddComponent<AudioSource>();
var door = doorObject.AddComponent<Door>();
door.locked = true;
door.unlock = Clip("lock clicks open");
door.opening = new[] { Clip("door creaks open") };
// The ray hits this tagged child collider, while the Door script, Animator and AudioSource sit on
// its parent.
Place("Door", 11).transform.parent = doorObject.transform;
var exit = new GameObject("Stairs down");
exit.transform.localPosition = new Vector3(0, 0, 14);
exit.AddComponent<Collider>().isTrigger = true;
exit.AddComponent<LevelTrigger>().level = "Crypt";

// This starts equal to what Frame builds for an empty notification, so that first state is not
// printed.
string shown = "[screen] ";
WalkUntil("Read torn letter");
// The first Interact opens the note and the second closes it.
Press("Interact");
Press("Interact");
WalkUntil("Pick up cellar key");
Press("Interact");
WalkUntil("Unlock door");
Press("Interact");
// One idle frame lets the prompt change from unlocking to opening before the next Interact, as in
// the door test.
Frame();
Press("Interact");
// The player walks on into the stairs trigger, and the loop ends once LevelTrigger loads Crypt.
Input.axes["Vertical"] = 1;
while (SceneManager.GetActiveScene().name == "Cellar")
    Frame();
System.Console.WriteLine("[scene] " + SceneManager.GetActiveScene().name);

AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

GameObject Place(string tag, float z)
{
    var thing = new GameObject(tag) { tag = tag };
    thing.transform.localPosition = new Vector3(0, 1.6f, z);
    thing.AddComponent<Collider>();
    return thing;
}

void WalkUntil(string text)
{
    Input.axes["Vertical"] = 1;
    while (notification.text != text)
        Frame();
    Input.axes["Vertical"] = 0;
}

void Press(string button)
{
    Input.pressed.Add(button);
    Frame();
}

void Frame()
{
    Engine.Frame(0.02f);
    // While a note is open, its text is printed instead of the screen notice.
    var now = notePanel.activeSelf ? "[note] " + noteText.text : "[screen] " + notification.text;
    if (now != shown)
        System.Console.WriteLine(shown = now);
    // Clearing played after printing reports each sound once, in the frame it played.
    foreach (var source in new[] { footsteps, doorSound })
    {
        source.played.ForEach(clip => System.Console.WriteLine("[sound] " + clip.name));
        source.played.Clear();
    }
}
