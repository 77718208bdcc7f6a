// Plays one scene holding every script of src/ on the engine stand-in, doing the engine's part: it
// builds the objects, feeds input and events as a player would, plays frames and prints what happens.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The real console, kept so Step can put it back after gathering a step's prints in a buffer.
TextWriter console = Console.Out;
GameObject Make(string name, float x, float z, string tag = "Untagged") {
	GameObject g = new GameObject(name) { tag = tag };
	g.transform.position = new Vector3(x, 0, z);
	return g;
}
AudioClip Clip(string name) { return new AudioClip { name = name }; }
// Enemies stand 30 units down +z, turned 180 degrees about up so their forward is -z, toward the
// player at the origin; the Rigidbody, Collider and Renderer are added before the script.
T Enemy<T>(string name, float x) where T : Component, new() {
	GameObject g = Make(name, x, 30);
	g.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
	g.AddComponent<Rigidbody>();
	g.AddComponent<Collider>();
	g.AddComponent<Renderer>();
	return g.AddComponent<T>();
}
// Plays a step with the stand-in's prints gathered, each line once with its count.
void Step(string what, Action play) {
	// Console is redirected only while play runs, so the == header and the grouped lines below
	// reach the real console; GroupBy keeps first-appearance order, and a line such as Clip
	// played: walk step printed twice shows once with (x2).
	StringWriter printed = new StringWriter();
	Console.SetOut(printed);
	play();
	Console.SetOut(console);
	Console.WriteLine("== " + what);
	foreach (var line in printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).GroupBy(l => l))
		Console.WriteLine("   " + line.Key + (line.Count() > 1 ? " (x" + line.Count() + ")" : ""));
}

Scene.New();
GameObject player = Make("Player", 0, 0, "Player");
// Turned 180 degrees, the player's forward is (0, 0, -1), away from the enemies at z = 30, which
// is how the first step begins.
player.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
CharacterController body = player.AddComponent<CharacterController>();
body.isGrounded = true;
Walksound steps = player.AddComponent<Walksound>();
steps.walk = Clip("walk step");
steps.run = Clip("run step");
CharacterMotor motor = player.AddComponent<CharacterMotor>();
player.AddComponent<moveable>();

GameObject cam = Make("Main Camera", 100, 0, "MainCamera");
cam.AddComponent<Camera>();
Animation camAnim = cam.AddComponent<Animation>();
camAnim.Play();
cam.AddComponent<TouchPartRemover>();
cam.AddComponent<TouchLevelLoader>();
cam.AddComponent<WinLOAD>();
// The Part stands 5 units straight ahead of the unrotated camera, so a ray through the screen
// centre meets its 0.5 radius sphere at z = 4.5.
Make("Part", 100, 5, "Part").AddComponent<Collider>();

EnemyChase chaser = Enemy<EnemyChase>("Enemy", 0);
EnemyScript twin = Enemy<EnemyScript>("Enemy Twin", 6);
chaser.enemySightedSFX = twin.enemySightedSFX = Clip("enemy sighted");
EnemyAudioPlayer growl = Make("Enemy Audio", 0, 30).AddComponent<EnemyAudioPlayer>();
growl.gameObject.AddComponent<AudioSource>();
growl.enemy = chaser.gameObject;
growl.soundEffect = Clip("enemy growl");

GameObject[] tapes = { Make("Tape 1", -20, 0, "Paper"), Make("Tape 2", -20, 5, "Paper") };
foreach (GameObject tape in tapes) tape.AddComponent<Tapepick>();
GameObject manager = Make("Manager", 0, 0);
manager.AddComponent<CollectTapes>();
Win win = manager.AddComponent<Win>();
Timer timer = manager.AddComponent<Timer>();
timer.ClockText = manager.AddComponent<GUIText>();
manager.AddComponent<SampleSceneGUI>().mySkin = new GUISkin();
manager.AddComponent<loadingimage>();
manager.AddComponent<LevelFiveLoader>();

KillPlayer2 kill = Make("Kill Trigger", -30, 0).AddComponent<KillPlayer2>();
Make("Blood", -30, 0).transform.parent = kill.transform;
LoadLevelOnTrigger door = Make("Door Trigger", -30, 5).AddComponent<LoadLevelOnTrigger>();
PlayClipThenDestroy radio = Make("Radio", -30, 10).AddComponent<PlayClipThenDestroy>();
radio.gameObject.AddComponent<AudioSource>();
radio.playClip = Clip("radio message");
RevealThenDestroy reveal = Make("Reveal Trigger", -30, 15).AddComponent<RevealThenDestroy>();
reveal.gameobject = Make("Ghost", -30, 20);
Renderer ghost = reveal.gameobject.AddComponent<Renderer>();
Static screen = Make("Screen", -40, 0).AddComponent<Static>();
screen.gameObject.AddComponent<Renderer>();
Rotate sign = Make("Sign", -40, 5).AddComponent<Rotate>();
StopCAM camButton = Make("Camera Button", -40, 10).AddComponent<StopCAM>();
camButton.camAnim = camAnim;
VisibleBG bgButton = Make("Background Button", -40, 15).AddComponent<VisibleBG>();
bgButton.BG = Make("Background", -40, 20);
Rigidbody box = Make("Box", 0, -28).AddComponent<Rigidbody>();
box.gameObject.AddComponent<Collider>();

// Row r of the 255-pixel-wide static texture starts at pixel r * 255, so this gives the alpha of
// the first pixel of rows 0 to 5; by the Static test, rows 0 and 5 fall in 85 to 100 and rows 1 to
// 4 in 0 to 24. mainTexture is null until a frame has run.
string Rows() {
	Color32[] pixels = screen.renderer.material.mainTexture.GetPixels32();
	return string.Join(" ", Enumerable.Range(0, 6).Select(r => pixels[r * 255].a));
}
void Enemies() {
	Console.WriteLine($"Enemy at {chaser.transform.position}, health {chaser.health:F1}; Enemy Twin at {twin.transform.position}, health {twin.health:F1}");
}

Step("Facing away for 2 s: the enemies close in", () => {
	Scene.Frame(100);
	Enemies();
	Console.WriteLine($"Enemy velocity {chaser.GetComponent<Rigidbody>().velocity}; static rows 0-5 alpha: {Rows()}; sign faces {sign.transform.forward}");
});
Step("Turning to face them for 1 s", () => {
	// Identity rotation turns the player's forward to +z, toward the enemies; isVisible is set by
	// hand because nothing renders, and only the chaser is marked seen.
	player.transform.rotation = Quaternion.identity;
	chaser.renderer.isVisible = true;
	Scene.Frame(50);
	Enemies();
	Console.WriteLine("GUI: " + string.Join(" | ", GUI.texts));
});
Step("Turning away and walking for 1 s", () => {
	player.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
	chaser.renderer.isVisible = false;
	Input.axes["Vertical"] = 1;
	Scene.Frame(50);
	Console.WriteLine($"Player at {player.transform.position}, speed {motor.movement.maxForwardSpeed}, walking {steps.isWalking}");
	Enemies();
});
Step("Running for 1 s", () => {
	// The Vertical axis is still held, so with left shift the player runs on down -z, about 20
	// more units at the tests' run speed of 20, toward the box at z = -28.
	Input.keys.Add("left shift");
	Scene.Frame(50);
	Console.WriteLine($"Player at {player.transform.position}, speed {motor.movement.maxForwardSpeed}, running {steps.isRunning}");
});
Step("Standing still", () => {
	Input.axes.Clear();
	Input.keys.Clear();
	Scene.Frame();
	Console.WriteLine($"Speed {motor.movement.maxForwardSpeed}, walking {steps.isWalking}, running {steps.isRunning}, footsteps playing {steps.audio.isPlaying}");
});
Step("Walking into the box", () => {
	player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = box.GetComponent<Collider>(), moveDirection = player.transform.forward });
	Console.WriteLine($"Box velocity {box.velocity}");
});
Step("Entering the triggers", () => {
	foreach (MonoBehaviour trigger in new MonoBehaviour[] { kill, door, radio, reveal }) trigger.gameObject.SendMessage("OnTriggerEnter", body);
	Scene.Frame();
	Console.WriteLine($"Blood gone {GameObject.Find("Blood") == null}, ghost shown {ghost.enabled}, radio playing {radio.audio.isPlaying}");
});
Step("Picking up the tapes; the enemy's follow distance is reduced", () => {
	foreach (GameObject tape in tapes) tape.SendMessage("OnTriggerEnter", body);
	chaser.gameObject.SendMessage("ReduceDistance");
	// Two frames: tapes destroyed in the first are removed at its end, and the second runs the
	// scripts without them, as the CollectTapes test also needs.
	Scene.Frame(2);
	Console.WriteLine($"Tapes left {GameObject.FindGameObjectsWithTag("Paper").Length}, follow distance {chaser.followDistance:F1}");
});
Step("Clicking the two buttons twice", () => {
	for (int i = 0; i < 2; i++) {
		camButton.gameObject.SendMessage("OnMouseDown");
		bgButton.gameObject.SendMessage("OnMouseDown");
		Console.WriteLine($"Click {i + 1}: camera animation playing {camAnim.isPlaying}, background shown {GameObject.Find("Background") != null}");
	}
});
Step("Touching the part", () => {
	// One new touch at the screen centre (400, 300) sends the camera's ray straight down +z onto
	// the Part; the touches are emptied after the frame, since host input stays until changed.
	Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(Screen.width / 2, Screen.height / 2) } };
	Scene.Frame();
	Input.touches = new Touch[0];
	Console.WriteLine($"Part gone {GameObject.Find("Part") == null}");
});
Step("Waiting 16 s", () => {
	Scene.Frame(800);
	Console.WriteLine($"Radio gone {GameObject.Find("Radio") == null}, ghost gone {GameObject.Find("Ghost") == null}, static rows 0-5 alpha: {Rows()}, sign faces {sign.transform.forward}");
	Enemies();
	Console.WriteLine("Clock: " + timer.ClockText.text);
});
Step("cont set to 2", () => {
	win.cont = 2;
	Scene.Frame();
});
