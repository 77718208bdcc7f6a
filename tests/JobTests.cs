using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene on the engine stand-in and plays it as the engine would.
public class JobTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so each test counts only its own prints.
	/// </summary>
	StringWriter printed = new StringWriter();

	public JobTests() {
		Scene.New();
		Console.SetOut(printed);
	}

	/// <summary>
	/// Counts by prefix, so Printed("Clip played") counts every clip whatever its name.
	/// </summary>
	int Printed(string line) { return printed.ToString().Split('\n').Count(l => l.StartsWith(line)); }

	static T Add<T>(string name, float z = 0, string tag = "Untagged") where T : Component, new() {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(0, 0, z);
		return g.AddComponent<T>();
	}

	[Theory]
	[InlineData(typeof(loadingimage), "1")]
	[InlineData(typeof(LevelFiveLoader), "5")]
	public void LoaderLoadsItsLevelAtStart(Type script, string level) {
		new GameObject("Loader").AddComponent(script);
		Scene.Frame();
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void CollectTapesLoadsThreeOnceNoPaperIsLeft() {
		Add<CollectTapes>("Manager");
		GameObject tape = new GameObject("Tape") { tag = "Paper" };
		Scene.Frame();
		Assert.Null(Application.loadedLevelName);
		Object.Destroy(tape);
		Scene.Frame(2);
		Assert.Equal("3", Application.loadedLevelName);
	}

	[Fact]
	public void EnemyAudioPlaysWhileTheEnemyIsVisible() {
		// Nothing renders, so isVisible is set by hand between frames to stand for the enemy
		// coming into view.
		Renderer enemy = Add<Renderer>("Enemy");
		EnemyAudioPlayer player = Add<EnemyAudioPlayer>("Speaker");
		player.gameObject.AddComponent<AudioSource>();
		player.enemy = enemy.gameObject;
		player.soundEffect = new AudioClip { name = "growl" };
		Scene.Frame();
		Assert.False(player.audio.isPlaying);
		enemy.isVisible = true;
		Scene.Frame();
		Assert.True(player.audio.isPlaying);
		Assert.Same(player.soundEffect, player.audio.clip);
	}

	// The player stands at the origin, facing the enemy or away from it; the enemy faces the player.
	static dynamic Enemy(Type script, float z, bool facing) {
		// The player's CharacterController is a 0.5 radius sphere at the origin for raycasts;
		// dynamic lets one helper serve both script types through members of the same names.
		Add<CharacterController>("Player").transform.rotation = Quaternion.AngleAxis(facing ? 0 : 180, Vector3.up);
		GameObject enemy = new GameObject("Enemy");
		enemy.transform.position = new Vector3(0, 0, z);
		enemy.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		enemy.AddComponent<Collider>();
		// The preset velocity (3, -1, 3) shows what a script keeps: the first test expects (0, -1,
		// 0) after chasing and zero while seen.
		enemy.AddComponent<Rigidbody>().velocity = new Vector3(3, -1, 3);
		dynamic chase = enemy.AddComponent(script);
		chase.enemySightedSFX = new AudioClip { name = "sighted" };
		return chase;
	}

	[Theory]
	[InlineData(typeof(EnemyChase))]
	[InlineData(typeof(EnemyScript))]
	public void EnemyChasesWhileLookedAwayFromAndDrainsHealthWhileSeen(Type script) {
		dynamic enemy = Enemy(script, 30, false);
		// 10 frames are 0.2 s and the enemy comes from z = 30 to about 29, so it closes at about 5
		// units a second.
		Scene.Frame(10);
		Assert.InRange((float)enemy.transform.position.z, 28.9f, 29.1f);
		Assert.Equal(new Vector3(0, -1, 0), enemy.GetComponent<Rigidbody>().velocity);
		Assert.Equal(100f, (float)enemy.health);
		GameObject.Find("Player").transform.rotation = Quaternion.identity;
		enemy.transform.position = new Vector3(0, 0, 10);
		// Seen for 50 frames, one second, the enemy is expected to stay at z = 10 while health
		// falls from 100 to about 80, about 20 a second, with the sighting clip printed exactly
		// once.
		Scene.Frame(50);
		Assert.Equal(10f, (float)enemy.transform.position.z);
		Assert.Equal(Vector3.zero, enemy.GetComponent<Rigidbody>().velocity);
		Assert.InRange((float)enemy.health, 79.9f, 80.1f);
		Assert.Equal(1, Printed("Clip played: sighted"));
		Assert.Contains("Health : " + (int)enemy.health, GUI.texts);
		enemy.ReduceDistance();
		Assert.InRange((float)enemy.followDistance, 20.89f, 20.91f);
	}

	[Theory]
	[InlineData(typeof(EnemyChase))]
	[InlineData(typeof(EnemyScript))]
	public void EnemyStopsUnseenWithinMaxVisibleDistanceAndKeepsHealthWithinBounds(Type script) {
		dynamic enemy = Enemy(script, 10, true);
		// A radius 2 sphere at z = 5 lies across the line from the player at the origin to the
		// enemy at z = 10, hiding it.
		Add<Collider>("Wall", 5).radius = 2;
		Scene.Frame(10);
		Assert.Equal(10f, (float)enemy.transform.position.z);
		Assert.Equal(100f, (float)enemy.health);
		Assert.Equal(0, Printed("Clip played"));
		Object.Destroy(GameObject.Find("Wall"));
		Scene.Frame(50);
		float seen = enemy.health;
		Add<Collider>("Wall", 5).radius = 2;
		Scene.Frame(50);
		Assert.Equal(seen, (float)enemy.health);
		Object.Destroy(GameObject.Find("Wall"));
		// 300 frames, 6 s in sight, are expected to leave health at 0 with the out-of-health log,
		// and 300 frames looking away to bring it back to 100.
		Scene.Frame(300);
		Assert.Equal(0f, (float)enemy.health);
		Assert.True(Printed("Log: YOU ARE OUT OF HEALTH !") > 0);
		GameObject.Find("Player").transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		Scene.Frame(300);
		Assert.Equal(100f, (float)enemy.health);
	}

	[Theory]
	[InlineData(typeof(EnemyChase))]
	[InlineData(typeof(EnemyScript))]
	public void EnemySteersOffObstaclesButNotOffTerrain(Type script) {
		foreach (string name in new[] { "Rock", "Terrain" }) {
			Scene.New();
			dynamic enemy = Enemy(script, 30, false);
			// Rock and Terrain differ only in name and sit 0.3 off the enemy's path at z = 27;
			// Scene.New before each run keeps one Player and one Enemy in the scene.
			Add<Collider>(name, 27).transform.position = new Vector3(0.3f, 0, 27);
			Scene.Frame(10);
			Assert.Equal(name == "Rock", Math.Abs((float)enemy.transform.position.x) > 0.01f);
		}
	}

	[Fact]
	public void KillPlayer2LoadsTwoAndDestroysItsChildrenOnlyForThePlayer() {
		KillPlayer2 trigger = Add<KillPlayer2>("Trigger");
		new GameObject("Blood").transform.parent = trigger.transform;
		// Box and Player are both untagged and differ only in name, so the name is what the test
		// varies.
		trigger.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Box"));
		Scene.Frame();
		Assert.Null(Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Blood"));
		trigger.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Player"));
		Scene.Frame();
		Assert.Equal("2", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Blood"));
		Assert.NotNull(GameObject.Find("Trigger"));
	}

	[Fact]
	public void LoadLevelOnTriggerLoadsTwoForAnyCollider() {
		Add<LoadLevelOnTrigger>("Door").gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Box"));
		Assert.Equal("2", Application.loadedLevelName);
	}

	[Fact]
	public void PlayClipThenDestroyPlaysAndIsGoneSixteenSecondsLater() {
		PlayClipThenDestroy radio = Add<PlayClipThenDestroy>("Radio");
		radio.gameObject.AddComponent<AudioSource>();
		radio.playClip = new AudioClip { name = "message" };
		radio.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Player"));
		Assert.True(radio.audio.isPlaying);
		Assert.Same(radio.playClip, radio.audio.clip);
		// 790 frames are 15.8 s and the radio remains; 20 more, 16.2 s in all, and it is gone, so
		// the delay is about 16 s.
		Scene.Frame(790);
		Assert.NotNull(GameObject.Find("Radio"));
		Scene.Frame(20);
		Assert.Null(GameObject.Find("Radio"));
	}

	[Fact]
	public void RevealThenDestroyHidesShowsAndDestroysTheTarget() {
		Renderer ghost = Add<Renderer>("Ghost");
		RevealThenDestroy trigger = Add<RevealThenDestroy>("Trigger");
		trigger.gameobject = ghost.gameObject;
		// The first frame hides the target; after the trigger shows it, 45 frames (0.9 s) leave it
		// in place and 55 (1.1 s) remove it.
		Scene.Frame();
		Assert.False(ghost.enabled);
		trigger.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Player"));
		Assert.True(ghost.enabled);
		Scene.Frame(45);
		Assert.NotNull(GameObject.Find("Ghost"));
		Scene.Frame(10);
		Assert.Null(GameObject.Find("Ghost"));
	}

	[Fact]
	public void RotateSpinsAboutUpAtSpeedDegreesASecond() {
		Rotate sign = Add<Rotate>("Sign");
		Scene.Frame(50);
		// After one second, forward.x of 0.17 to 0.18 is about sin 10 degrees, and y staying 0
		// means the turn is about up.
		Assert.InRange(sign.transform.forward.x, 0.17f, 0.18f);
		Assert.Equal(0f, sign.transform.forward.y, 0.0001f);
	}

	[Fact]
	public void SampleSceneGUIDrawsItsCaptionsWithItsSkin() {
		SampleSceneGUI gui = Add<SampleSceneGUI>("GUI");
		gui.mySkin = new GUISkin();
		Scene.Frame();
		Assert.Same(gui.mySkin, GUI.skin);
		Assert.Equal(new[] { "Camera rotate on/off", "Background visibility" }, GUI.texts);
	}

	[Fact]
	public void StaticDrawsBrightEveryFifthRowAndRedrawsFiveTimesASecond() {
		Static screen = Add<Static>("Screen");
		screen.gameObject.AddComponent<Renderer>();
		byte[] Alpha() { return screen.renderer.material.mainTexture.GetPixels32().Select(p => p.a).ToArray(); }
		Scene.Frame();
		byte[] alpha = Alpha();
		Assert.Equal(255 * 255, alpha.Length);
		// Pixel i lies in row i / 255, so i = 1276 is in row 5; rows 0, 5, 10 and on must have
		// alpha 85 to 100, the rest 0 to 24.
		for (int i = 0; i < alpha.Length; i++)
			Assert.InRange((int)alpha[i], i / 255 % 5 == 0 ? 85 : 0, i / 255 % 5 == 0 ? 100 : 24);
		// Five more frames end at 0.12 s, before any redraw; six more reach 0.24 s, past the
		// redraw due every 0.2 s.
		Scene.Frame(5);
		Assert.Equal(alpha, Alpha());
		Scene.Frame(6);
		Assert.NotEqual(alpha, Alpha());
	}

	[Fact]
	public void StopCAMStopsThenPlaysTheCameraAnimation() {
		Animation anim = Add<Animation>("Main Camera");
		anim.Play();
		StopCAM button = Add<StopCAM>("Button");
		button.camAnim = anim;
		button.gameObject.SendMessage("OnMouseDown");
		Assert.False(anim.isPlaying);
		button.gameObject.SendMessage("OnMouseDown");
		Assert.True(anim.isPlaying);
	}

	[Fact]
	public void VisibleBGHidesThenShowsTheBackground() {
		VisibleBG button = Add<VisibleBG>("Button");
		button.BG = new GameObject("Background");
		button.gameObject.SendMessage("OnMouseDown");
		Assert.Null(GameObject.Find("Background"));
		button.gameObject.SendMessage("OnMouseDown");
		Assert.NotNull(GameObject.Find("Background"));
	}

	[Fact]
	public void TapepickIsDestroyedOnlyByThePlayer() {
		Tapepick tape = Add<Tapepick>("Tape", 0, "Paper");
		// The Enemy collider is untagged and Hero is tagged Player, so the tag is what the test
		// varies, not the name.
		tape.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Enemy"));
		Scene.Frame();
		Assert.NotNull(GameObject.Find("Tape"));
		tape.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Hero", 0, "Player"));
		Scene.Frame();
		Assert.Null(GameObject.Find("Tape"));
	}

	[Fact]
	public void TimerWritesTheDateAndTime() {
		Timer clock = Add<Timer>("Clock");
		clock.ClockText = clock.gameObject.AddComponent<GUIText>();
		Scene.Frame();
		Assert.StartsWith(DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year + " ", clock.ClockText.text);
	}

	[Theory]
	[InlineData(typeof(TouchLevelLoader), "6")]
	[InlineData(typeof(WinLOAD), "2")]
	public void TouchLoaderLoadsItsLevelOnASingleNewTouch(Type script, string level) {
		new GameObject("Main Camera").AddComponent(script);
		// Both new Touch() values have phase Began, the enum's first member, so only the count of
		// two keeps this frame from loading.
		Input.touches = new[] { new Touch(), new Touch() };
		Scene.Frame();
		Assert.Null(Application.loadedLevelName);
		Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
		Scene.Frame();
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void TouchPartRemoverDestroysOnlyPartsItTouches() {
		Add<Camera>("Main Camera", 0, "MainCamera").gameObject.AddComponent<TouchPartRemover>();
		Collider crate = Add<Collider>("Crate", 5);
		// The camera at the origin faces +z, so the centre ray hits the crate's sphere at z = 4.5;
		// the default phase is Began, and the touch stays for the second frame.
		Input.touches = new[] { new Touch { position = new Vector2(Screen.width / 2, Screen.height / 2) } };
		Scene.Frame();
		Assert.Equal(1, Printed("Log:  You just hit Crate"));
		Assert.NotNull(GameObject.Find("Crate"));
		crate.gameObject.tag = "Part";
		Scene.Frame();
		Assert.Null(GameObject.Find("Crate"));
	}

	// The player stands on the ground with its footstep clips and motor.
	static Walksound Player() {
		CharacterController player = Add<CharacterController>("Player");
		player.isGrounded = true;
		Walksound steps = player.gameObject.AddComponent<Walksound>();
		player.gameObject.AddComponent<CharacterMotor>();
		steps.walk = new AudioClip { name = "walk" };
		steps.run = new AudioClip { name = "run" };
		return steps;
	}

	[Fact]
	public void WalksoundWalksAtWalkSpeedWithAStepEveryWalkAudioSpeed() {
		Walksound steps = Player();
		Input.axes["Vertical"] = 1;
		Scene.Frame(50);
		// 7 × 0.02 × 50 gives the 7 units walked along +z in one second, in which two walk clips
		// play.
		Assert.Equal(7f, steps.GetComponent<CharacterMotor>().movement.maxForwardSpeed);
		Assert.InRange(steps.transform.position.z, 6.9f, 7.1f);
		Assert.Equal(2, Printed("Clip played: walk"));
	}

	[Fact]
	public void WalksoundRunsWithShiftOnTheGroundAndFallsSilentWhenStill() {
		Walksound steps = Player();
		// Horizontal moves the motor along right, +x here; in one second at speed 20, four run
		// clips are expected.
		Input.axes["Horizontal"] = 1;
		Input.keys.Add("left shift");
		Scene.Frame(50);
		Assert.True(steps.isRunning);
		Assert.Equal(20f, steps.GetComponent<CharacterMotor>().movement.maxForwardSpeed);
		Assert.Equal(4, Printed("Clip played: run"));
		// Left shift stays held: with no axis input, the flags fall and audio stops, and off the
		// ground the speed is expected back at 7 despite shift.
		Input.axes.Clear();
		Scene.Frame();
		Assert.False(steps.isRunning || steps.isWalking || steps.audio.isPlaying);
		steps.GetComponent<CharacterController>().isGrounded = false;
		Scene.Frame();
		Assert.Equal(7f, steps.GetComponent<CharacterMotor>().movement.maxForwardSpeed);
	}

	[Fact]
	public void WinLoadsTwoWhileContIsTwo() {
		Win win = Add<Win>("Manager");
		Scene.Frame();
		Assert.Null(Application.loadedLevelName);
		win.cont = 2;
		Scene.Frame();
		Assert.Equal("2", Application.loadedLevelName);
	}

	[Fact]
	public void MoveablePushesOnlyNonKinematicBodiesSideways() {
		moveable player = Add<moveable>("Player");
		Rigidbody box = Add<Rigidbody>("Box");
		Collider boxCollider = box.gameObject.AddComponent<Collider>();
		// A hit moving (1, -0.2, 0) gives (2, 0, 0); a steeper (1, -0.5, 0), a kinematic body and
		// a wall with no Rigidbody must all leave the box at zero.
		player.gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = boxCollider, moveDirection = new Vector3(1, -0.2f, 0) });
		Assert.Equal(new Vector3(2, 0, 0), box.velocity);
		box.velocity = Vector3.zero;
		player.gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = boxCollider, moveDirection = new Vector3(1, -0.5f, 0) });
		box.isKinematic = true;
		player.gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = boxCollider, moveDirection = new Vector3(1, 0, 0) });
		player.gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = Add<Collider>("Wall"), moveDirection = new Vector3(1, 0, 0) });
		Assert.Equal(Vector3.zero, box.velocity);
	}
}
