// Plays Unity's part for the game's scripts: gives the level list and screen, registers blank
// placeholder assets, builds each level's objects from the real classes, runs one frame for each
// line of standard input and prints what changed. See README.md for the input lines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Registering before adding components matters: Resources.Add takes the prefab out of the scene,
// so the Rigidbody and BulletDestroyer added next get no Awake or OnEnable; only copies made into
// the scene do.
Screen.width = 800;
Screen.height = 480;
Application.levels = new[] { "start", "town" };
var bulletPrefab = new GameObject("Bullet");
Resources.Add("Bullet", bulletPrefab);
bulletPrefab.AddComponent<Rigidbody>();
bulletPrefab.AddComponent<BulletDestroyer>();
Resources.Add("car", new AudioClip { name = "car" });
Resources.Add("crate", new AudioClip { name = "crate" });

// Build assigns this for the town level. The hit, enter and leave lines use it, or its
// CharacterController, as the other party.
GameObject goat = null;
// The lines printed for the last frame, so that Show prints only what changed.
var shown = new List<string>();
Application.LoadLevel("start");
string built = null;

while (!Application.quitting)
{
	// When a script has loaded another level, this builds it, runs one frame so that its Start
	// methods run, prints, and reads no input in that pass. A null built makes the first pass
	// build "start".
	if (built != Application.loadedLevelName)
	{
		Build(built = Application.loadedLevelName);
		Engine.Frame();
		Show();
		continue;
	}
	var line = Console.ReadLine();
	if (line == null) break;
	var w = line.Split(' ');
	// The last word names the target, as "click play" targets the object "play"; for wait and for
	// screen clicks the lookup goes unused.
	var target = GameObject.Find(w.Last());
	// Run steps whole 0.02 s frames, so "wait 1" runs about 50 frames.
	if (w[0] == "wait") Engine.Run(float.Parse(w[1]));
	else
	{
		// Three words are a screen click at x y, which GUI.Button sees in the next frame; two
		// words send OnMouseDown to the named object.
		if (w[0] == "click" && w.Length == 3) Input.Click(float.Parse(w[1]), float.Parse(w[2]));
		else if (w[0] == "click") target?.SendMessage("OnMouseDown");
		else if (w[0] == "hit") target?.SendMessage("OnCollisionEnter", new Collision { gameObject = goat });
		else if (w[0] == "enter") target?.SendMessage("OnTriggerEnter", goat.GetComponent<CharacterController>());
		else if (w[0] == "leave") target?.SendMessage("OnTriggerExit", goat.GetComponent<CharacterController>());
		else if (line != "") Input.Press(line);
		// Any line but wait runs one frame, so an empty line only advances time.
		Engine.Frame();
	}
	Show();
}

// Prints what is new since the last frame (+) and what is gone (-).
void Show()
{
	var now = new List<string> { "level " + Application.loadedLevelName };
	now.AddRange(GUI.labels.Select(l => $"label \"{l.text}\" at ({l.rect.x}, {l.rect.y})"));
	foreach (var g in Engine.scene)
	{
		now.Add("object " + g.name);
		now.AddRange(g.GetComponents<GUIText>().Select(t => $"{g.name} text \"{t.text}\""));
		now.AddRange(g.GetComponents<TextMesh>().Select(t => $"{g.name} text \"{t.text}\""));
		now.AddRange(g.GetComponents<AudioSource>().Where(a => a.isPlaying).Select(a => $"{g.name} plays {a.clip.name}"));
	}
	// Except treats both lists as sets, so a line shown twice in one frame prints once; removals
	// print before additions.
	shown.Except(now).ToList().ForEach(s => Console.WriteLine("- " + s));
	now.Except(shown).ToList().ForEach(s => Console.WriteLine("+ " + s));
	shown = now;
}

// Builds a level's objects, with the inspector values that the scripts' comments give.
void Build(string level)
{
	if (level == "start")
	{
		new GameObject("menu").AddComponent<BackButton>();
		new GameObject("play").AddComponent<ChangeScene>();
		new GameObject("twitter").AddComponent<TwitterSNSTest>();
		return;
	}
	new GameObject("_score").AddComponent<Score>();
	new GameObject("_text").AddComponent<TextMesh>();
	goat = new GameObject("goat");
	var muzzle = new GameObject("muzzle");
	muzzle.transform.position = new Vector3(0, 1, 1);
	// Order matters here: the first AudioSource gets bleat and the second gets shot, which are the
	// two that the tests play on Jump and on Fire1.
	foreach (var clip in new[] { "bleat", "shot" })
		goat.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
	goat.AddComponent<Animation>();
	goat.AddComponent<CharacterController>();
	goat.AddComponent<GoatScript>();
	goat.AddComponent<MachineGun>().muzzleTransform = muzzle.transform;
	var camera = new GameObject("camera");
	camera.AddComponent<Camera>();
	var follow = camera.AddComponent<CameraFollow>();
	// The engine never calls Reset, so the host calls it here to get the follow defaults before
	// the target is set.
	follow.Reset();
	follow.target = goat.transform;
	camera.AddComponent<LoadingScreen>();
	var hud = new GameObject("hud");
	hud.AddComponent<GUIText>().text = "Score: 0";
	hud.AddComponent<HudScore>();
	var highscore = new GameObject("highscore");
	highscore.AddComponent<GUIText>().text = "Highscore";
	highscore.AddComponent<HighScore>();
	var facebook = new GameObject("facebook");
	facebook.AddComponent<GUITexture>();
	facebook.AddComponent<facebookShareScore>();
	var ads = new GameObject("ads");
	ads.AddComponent<AdLoading>();
	ads.AddComponent<AdmobAdListener>();
	var fence = new GameObject("fence");
	fence.AddComponent<AudioSource>().clip = new AudioClip { name = "fence" };
	fence.AddComponent<FenceCollisionSound>();
	var car = new GameObject("car").AddComponent<SoundCar>();
	car.distanceSound = 5;
	car.setVolume = 0.3f;
	new GameObject("crate").AddComponent<CollisionSound>().soundName = "crate";
	new GameObject("tornado").AddComponent<TornadoCollision>().pushSpeed = new Vector3(0, 2, 5);
	new GameObject("warning").AddComponent<LvlChangeWarning>().message = "Leaving town!";
	new GameObject("exit").AddComponent<LvlChange>().lvl = "start";
	new GameObject("back").AddComponent<backButtonTown>();
}
