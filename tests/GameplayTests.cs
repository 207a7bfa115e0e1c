/*
 * Checks the gameplay scripts against the stub engine. Each test builds a few objects, drives them
 * with SendMessage, Input.Press and Engine.Frame or Engine.Run, and asserts on positions,
 * components, playing sounds and GUI labels. Engine time moves a fixed 0.02 s a frame, so each
 * deadline is tested by running to just before it and then just past it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : SceneTest
{
	static void Hit(Component c) { c.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("goat") }); }
	/// <summary>
	/// Vectors count as equal within a distance of 0.001, which absorbs float drift.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

	static AudioClip Clip(string name)
	{
		var clip = new AudioClip { name = name };
		Resources.Add(name, clip);
		return clip;
	}

	[Fact]
	public void WarningShowsItsMessageWhileInsideTheTrigger()
	{
		var mesh = Make<TextMesh>("_text");
		var warning = Make<LvlChangeWarning>("warning");
		warning.message = "Leaving town";
		warning.gameObject.SendMessage("OnTriggerEnter", Make<CharacterController>("goat"));
		Engine.Frame();
		Assert.Equal("Leaving town", mesh.text);
		Assert.Equal((new Rect(0, 0, 200, 20), "Leaving town"), (GUI.labels.Single().rect, GUI.labels.Single().text));
		warning.gameObject.SendMessage("OnTriggerExit", GameObject.Find("goat").GetComponent<CharacterController>());
		Engine.Frame();
		Assert.Equal("", mesh.text);
		Assert.Equal("", GUI.labels.Single().text);
	}

	[Fact]
	public void JumpPlaysTheGoatsFirstSoundAndFire1ItsSecond()
	{
		var goat = new GameObject("goat");
		var sounds = new[] { goat.AddComponent<AudioSource>(), goat.AddComponent<AudioSource>() };
		// Both sources share one clip, so only which source plays tells Jump from Fire1.
		sounds[0].clip = sounds[1].clip = new AudioClip();
		goat.AddComponent<GoatScript>();
		Input.Press("Jump");
		Engine.Frame();
		Assert.Equal(new[] { true, false }, sounds.Select(s => s.isPlaying));
		Input.Press("Fire1");
		Engine.Frame();
		Assert.True(sounds[1].isPlaying);
	}

	[Fact]
	public void EachPressPlaysGetHitAndFiresABulletFromTheMuzzle()
	{
		var prefab = new GameObject("Bullet");
		Resources.Add("Bullet", prefab);
		prefab.AddComponent<Rigidbody>();
		var muzzle = new GameObject("muzzle").transform;
		muzzle.position = new Vector3(1, 2, 3);
		muzzle.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0), Vector3.up);
		var goat = new GameObject("goat");
		var animation = goat.AddComponent<Animation>();
		goat.AddComponent<MachineGun>().muzzleTransform = muzzle;
		// The prefab already carries this force before any frame runs, so MachineGun sets it while
		// it is being added.
		Near(new Vector3(0, 0, 100000), prefab.rigidbody.force);
		foreach (var button in new[] { "Jump", "Fire1" })
		{
			Input.Press(button);
			Engine.Frame();
			Assert.True(animation.IsPlaying("getHit"));
			Engine.Frame();
		}
		var bullets = Engine.scene.Where(g => g.name == "Bullet(Clone)").ToList();
		Assert.Equal(2, bullets.Count);
		Near(muzzle.position, bullets[1].transform.position);
		// The muzzle looks along +x, so a speed of 20 along its forward gives the velocity (20, 0,
		// 0).
		Near(new Vector3(20, 0, 0), bullets[1].rigidbody.velocity);
	}

	[Fact]
	public void BulletIsRemoved300msAfterItsFirstFrame()
	{
		var bullet = Make<BulletDestroyer>("bullet").gameObject;
		// Counting from the bullet's first frame, 300 ms lies between the end of the 0.28 s run
		// and the end of the 0.34 s run.
		Engine.Run(0.28f);
		Assert.True(bullet);
		Engine.Run(0.06f);
		Assert.False(bullet);
	}

	[Fact]
	public void DestroyIn3SecsRemovesItsObject3sAfterStart()
	{
		var spawned = Make<DestroyIn3Secs>("spawned").gameObject;
		Engine.Run(2.95f);
		Assert.True(spawned);
		Engine.Run(0.1f);
		Assert.False(spawned);
	}

	static Explosion Explosive()
	{
		var explosion = new GameObject("explosion");
		var afterEffect = new GameObject("afterEffect");
		Resources.Add("explosion", explosion);
		Resources.Add("afterEffect", afterEffect);
		var target = Make<Explosion>("target");
		target.transform.position = new Vector3(1, 2, 3);
		target.explosion = explosion;
		target.afterEffect = afterEffect;
		return target;
	}

	static GameObject[] Spawned(string name) { return Engine.scene.Where(g => g.name == name + "(Clone)").ToArray(); }

	/// <summary>
	/// height is how far above the target the explosion appears, and spawnsForTwoCalls is 1 where a
	/// second call spawns nothing. removedAfter is when the target goes: 0 means within 0.1 s and
	/// -1 means never. For gas_tank, both calls spawn, the first at (1, 3.5, 3), and the target is
	/// gone between 2.95 s and 3.05 s.
	/// </summary>
	[Theory]
	[InlineData("hydrant", 0f, 2, 0f)]
	[InlineData("Untagged", 1.5f, 2, 0f)]
	[InlineData("gas_tank", 1.5f, 2, 3f)]
	[InlineData("gas_station", 1.5f, 1, -1f)]
	[InlineData("powerbox", 1.5f, 1, -1f)]
	[InlineData("barrel1", 1.5f, 1, 1f)]
	[InlineData("gas_bottle", 1.5f, 1, 1f)]
	public void ExplosionSpawnsAndRemovesByTag(string tag, float height, int spawnsForTwoCalls, float removedAfter)
	{
		var target = Explosive();
		target.instantiate(tag);
		target.instantiate(tag);
		Assert.Equal(spawnsForTwoCalls, Spawned("explosion").Length);
		Near(new Vector3(1, 2 + height, 3), Spawned("explosion")[0].transform.position);
		// For removedAfter 0 this is a run of -0.05 s, which runs no frame; a negative
		// removedAfter runs 5 s and expects the target to remain.
		Engine.Run(removedAfter < 0 ? 5 : removedAfter - 0.05f);
		Assert.True(target.gameObject || removedAfter == 0);
		Engine.Run(0.1f);
		Assert.Equal(removedAfter < 0, (bool)target.gameObject);
	}

	[Fact]
	public void ExplosionAfterEffectsExpireAsTheirTagSaysAndUnknownTagsDoNothing()
	{
		var target = Explosive();
		target.instantiate("barn");
		Assert.Empty(Spawned("explosion"));
		target.instantiate("gas_station");
		// From the target at (1, 2, 3), the gas_station after effect lands at +1 y and +6 z, while
		// the gas_tank one lands only at +1 y.
		Near(new Vector3(1, 3, 9), Spawned("afterEffect").Single().transform.position);
		target.instantiate("gas_tank");
		Near(new Vector3(1, 3, 3), Spawned("afterEffect")[1].transform.position);
		Explosive().instantiate("powerbox");
		// The three checks fall at about 9.9 s, 10.1 s and 20.1 s, so one explosion expires near
		// 10 s and one after effect outlives 20 s.
		Engine.Run(9.9f);
		Assert.Equal((3, 2), (Spawned("explosion").Length, Spawned("afterEffect").Length));
		Engine.Run(0.2f);
		Assert.Equal(2, Spawned("explosion").Length);
		Engine.Run(10f);
		Assert.Single(Spawned("afterEffect"));
	}

	[Fact]
	public void CollisionSoundPlaysOnlyAfterFirstContactAndWithNoSourceHeld()
	{
		var clip = Clip("crash");
		var crate = Make<CollisionSound>("crate");
		crate.soundName = "crash";
		crate.setVolume = 0.5f;
		Engine.Frame();
		Hit(crate);
		Assert.Null(crate.GetComponent<AudioSource>());
		score.firstContact = true;
		Hit(crate);
		var source = crate.GetComponent<AudioSource>();
		// The test never sets maxDistance 5, so it comes from CollisionSound itself; pitch varies
		// randomly within ±0.1.
		Assert.Equal((clip, 5f, 0.5f, true), (source.clip, source.maxDistance, source.volume, source.isPlaying));
		Assert.InRange(source.pitch, 0.9f, 1.1f);
		Hit(crate);
		crate.playSound();
		Assert.Single(crate.GetComponents<AudioSource>());
		Engine.Run(1.1f);
		// Clips last 1 s in the stub engine, so by 1.1 s the finished source is gone and playSound
		// can add a new one.
		Assert.Empty(crate.GetComponents<AudioSource>());
		crate.playSound();
		Assert.True(crate.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void CarPlaysOneSoundAtATimeAndRemovesItWhenDone()
	{
		var clip = Clip("car");
		var car = Make<SoundCar>("car");
		car.distanceSound = 8;
		car.setVolume = 0.3f;
		Hit(car);
		var source = car.GetComponent<AudioSource>();
		Assert.Equal((clip, 8f, 0.3f, true), (source.clip, source.maxDistance, source.volume, source.isPlaying));
		Hit(car);
		Assert.Single(car.GetComponents<AudioSource>());
		Engine.Run(1.1f);
		Assert.Null(car.GetComponent<AudioSource>());
	}

	[Fact]
	public void FencePlaysItsOwnSoundOnAHit()
	{
		var sound = Make<AudioSource>("fence");
		sound.clip = new AudioClip();
		sound.gameObject.AddComponent<FenceCollisionSound>();
		Hit(sound);
		Assert.True(sound.isPlaying);
	}

	[Fact]
	public void TornadoPushesACharacterControllerAndNothingElse()
	{
		var tornado = Make<TornadoCollision>("tornado");
		tornado.pushSpeed = new Vector3(1, 2, 3);
		var goat = Make<CharacterController>("goat");
		var post = Make<Collider>("post");
		tornado.gameObject.SendMessage("OnTriggerEnter", goat);
		tornado.gameObject.SendMessage("OnTriggerEnter", post);
		// The result equals pushSpeed once in full plus its x and z scaled by the 0.02 s
		// deltaTime, which gives (1 + 0.02, 2, 3 + 0.06).
		Near(new Vector3(1.02f, 2, 3.06f), goat.transform.position);
		Near(Vector3.zero, post.transform.position);
	}

	[Fact]
	public void CameraMovesAndTurnsTowardItsTargetAndDisablesItselfWithoutOne()
	{
		var target = new GameObject("goat").transform;
		target.position = new Vector3(10, 0, 0);
		var follow = Make<CameraFollow>("camera");
		follow.Reset();
		Assert.Equal((3f, 1f, 6f, 60f), (follow.distance, follow.height, follow.positionDamping, follow.rotationDamping));
		follow.target = target;
		var lost = Make<CameraFollow>("lost");
		Engine.Frame();
		// The target (10, 0, 0) plus height 1 and distance -3 gives the goal (10, 1, -3). One
		// frame moves positionDamping × deltaTime = 6 × 0.02 = 0.12 toward it and turns 60 × 0.02
		// = 1.2 degrees.
		Near(new Vector3(10, 1, -3).normalized * 0.12f, follow.transform.position);
		Assert.Equal(1.2f, Quaternion.Angle(Quaternion.identity, follow.transform.rotation), 2);
		Assert.True(follow.transform.forward.x > 0);
		// A CameraFollow without a target disables itself in its first frame and logs the name of
		// its object.
		Assert.False(lost.enabled);
		Assert.Contains("No target is set in the SmoothFollow Script attached to lost", Debug.logs);
	}

	[Fact]
	public void LoadingScreenColoursTheCameraAndDrawsItsMessageOnlyWhenEnabled()
	{
		var camera = Make<Camera>("camera");
		var screen = camera.gameObject.AddComponent<LoadingScreen>();
		screen.backgroundColor = new Color(0.2f, 0.3f, 0.4f);
		Engine.Frame();
		Assert.Equal(screen.backgroundColor, camera.backgroundColor);
		Assert.Empty(GUI.labels);
		screen.loadingScreenEnabled = true;
		Engine.Frame();
		Assert.Equal((new Rect(350, 210, 100, 30), "Loading...", Color.blue), GUI.labels.Single());
	}
}
