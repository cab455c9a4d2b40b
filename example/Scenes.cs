using System;
using UnityEngine;
using PRIDALIN;

/// <summary>
/// Builds what the game's scenes hold, as Unity would load them: each scene under one root that is
/// built inactive and then activated, so every Awake runs once all fields are filled. Clips and
/// textures are blank placeholders with names and lengths.
/// </summary>
public static class Scenes
{
	/// <summary>The build's scenes by index: 1–8 the phases, 9 the view after a phase, 10 the level screen, 11 the home screen.</summary>
	public static readonly string[] Build = { "Loading", "Phase1", "Phase2", "Phase3", "Phase4", "Phase5", "Phase6", "Phase7", "Phase8", "StickerViewNew", "LevelScreen", "MainScreen" };
	public static readonly string[] Animals = { "Cat", "Dog", "Cow", "Duck" };
	public static readonly string[] BalloonNames = { "BalloonBlue", "BalloonGreen", "BalloonRed", "BalloonYellow" };

	public static AudioClip Clip(string name, float seconds = 1f) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false); }
	public static Texture2D Tex(string name, int size = 8) { return new Texture2D(size, size) { name = name }; }
	public static AnimationClip Anim(string name, float seconds = 1f) { return new AnimationClip { name = name, length = seconds }; }

	/// <summary>A scene's root, inactive until the scene is built.</summary>
	public static GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		return root;
	}

	/// <summary>An object under parent at a local position, with a renderer, and a box collider of the given size if any.</summary>
	public static GameObject Obj(string name, Transform parent, Vector3 pos, Vector3? box = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = pos;
		go.AddComponent<MeshRenderer>();
		if (box != null) go.AddComponent<BoxCollider>().size = box.Value;
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> fill = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (fill != null) fill(c);
		return c;
	}

	public static ParticleSystem Particles(string name, Transform parent) { return Add<ParticleSystem>(Obj(name, parent, Vector3.zero)); }

	public static Camera Camera(Transform parent)
	{
		GameObject go = Obj("Main Camera", parent, new Vector3(0, 0, -10));
		go.tag = "MainCamera";
		return Add<Camera>(go);
	}

	/// <summary>What the first scene holds for the whole game: the sound manager with its five sources.</summary>
	public static SoundManager Sound()
	{
		GameObject root = Root("SoundManager");
		SoundManager sound = Add<SoundManager>(root, s =>
		{
			s.Vocal_AudioSource = Add<AudioSource>(root);
			s.Fx_AudioSource = Add<AudioSource>(root);
			s.Button_AudioSource = Add<AudioSource>(root, a => a.clip = Clip("button", 0.2f));
			s.BG_AudioSource = Add<AudioSource>(root, a => a.clip = Clip("music", 60));
			s.Extra_AudioSource = Add<AudioSource>(root);
			s.animalTapClip = Clip("animal tap", 0.3f);
			s.particles = new[] { Clip("sparkle", 0.5f), Clip("fireworks", 1) };
			s.appreciationSounds = new[] { Clip("well done", 1), Clip("great", 1) };
			s.wrongAppriciationSounds = new[] { Clip("try again", 1) };
		});
		root.SetActive(true);
		return sound;
	}

	/// <summary>The train driver, on the train: idle clips, a sad clip, the horn and bye clips.</summary>
	public static MonkeyAnimationController Driver(Transform train)
	{
		GameObject go = Obj("Driver", train, new Vector3(-2, 0.5f, 0));
		Animator animator = Add<Animator>(go);
		return Add<MonkeyAnimationController>(go, m =>
		{
			m.playerAnimator = animator;
			m.RandomClip = new[] { Anim("idle") };
			m.sadClip = new[] { Anim("sad") };
			m.ExtraClip = new[] { Anim("horn"), Anim("bye") };
			m.timeInterval = 1;
			m.sadTime = 1000;
			m.isOnEnablePlay = true;
		});
	}

	public static WheelMove Wheels(Transform train)
	{
		GameObject go = Obj("Wheels", train, new Vector3(0, -0.8f, 0));
		return Add<WheelMove>(go, w =>
		{
			w.Wheels = new[] { Obj("Wheel0", go.transform, new Vector3(-1, 0, 0)).transform, Obj("Wheel1", go.transform, new Vector3(1, 0, 0)).transform };
			w.smokeParticle = Particles("Smoke", go.transform);
		});
	}

	/// <summary>The train coming in from the left, with its driver and wheels.</summary>
	public static Transform Train(Transform parent, float y = -3)
	{
		Transform train = Obj("Train", parent, new Vector3(-20, y, 0)).transform;
		Driver(train);
		Wheels(train);
		return train;
	}

	/// <summary>Scene 10: the phase buttons "Phase1"…"Phase8" and the "MoreApp" button.</summary>
	public static LevelSelection LevelScreen()
	{
		GameObject root = Root("LevelScreen");
		Camera cam = Camera(root.transform);
		GameObject more = Obj("MoreApp", root.transform, new Vector3(5.5f, 4, 0), Vector3.one);
		LevelSelection level = Add<LevelSelection>(Obj("LevelSelection", root.transform, Vector3.zero), l =>
		{
			l.cam = cam;
			l.SelectionParticle = Particles("SelectionParticle", root.transform);
			l.moreBtnRenderr = more.GetComponent<Renderer>();
			l.ui = new GameObject[0];
		});
		for (int i = 0; i < 8; i++)
			Obj("Phase" + (i + 1), root.transform, new Vector3(-4.5f + 3 * (i % 4), 1.5f - 3 * (i / 4), 0), new Vector3(2, 2, 0.1f));
		root.SetActive(true);
		return level;
	}

	/// <summary>Scene 2: four balloons whose texts (textures "0"…"3") name the animals, the train with four bogies, the vocal button.</summary>
	public static Phase2Manager Phase2()
	{
		GameObject root = Root("Phase2");
		Camera cam = Camera(root.transform);
		Transform train = Train(root.transform);
		Add<SoundRef>(Obj("SoundRef", root.transform, Vector3.zero), s =>
		{
			s.TrainEnterFx = Clip("train enters", 5);
			s.TrainExitFx = Clip("train leaves", 4);
			s.TrainHornfx = Clip("horn", 1);
			s.BalloonBlastfx = Clip("pop", 0.3f);
			s.AnimalSound = Array.ConvertAll(Animals, a => Clip(a + " sound", 1.5f));
			s.AnimalVocal = Array.ConvertAll(Animals, a => Clip(a, 1));
			s.ViewStartVocal = Clip("pop the balloon", 2);
			s.Byebye = Clip("bye bye", 1);
		});
		Transform parent = Obj("Balloons", root.transform, new Vector3(0, 10, 0)).transform;
		GameObject[] balloons = new GameObject[4], texts = new GameObject[4], bogies = new GameObject[4], flying = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			balloons[i] = Obj(BalloonNames[i], parent, new Vector3(-4.5f + 3 * i, 1.5f, 0), new Vector3(2, 2.5f, 0.2f));
			texts[i] = Obj("Text", balloons[i].transform, new Vector3(0, 0, -0.1f));
			bogies[i] = Obj("Bogie" + i, train, new Vector3(2.5f * (i + 1), 0, 0));
			bogies[i].SetActive(false);
			flying[i] = Obj("AnimalBalloon" + i, root.transform, Vector3.zero);
			flying[i].SetActive(false);
		}
		Add<BalloonMove>(parent.gameObject, b =>
		{
			b.Ballons = Array.ConvertAll(balloons, g => g.transform);
			b.BalloonParents = parent;
			b.Text = texts;
			b.ac = new PRIDALINAnimationCurve { keys = new[] { Key(0, 0), Key(0.5f, 1), Key(1, 0) } };
		});
		GameObject blast = Obj("BalloonBlast", root.transform, Vector3.zero);
		blast.SetActive(false);
		Add<BalloonBlast>(blast, b => b.blastTexture = new[] { Tex("balloon"), Tex("burst") });
		GameObject ui = Obj("UI", root.transform, Vector3.zero);
		Obj("VocalButton", ui.transform, new Vector3(5.5f, -4.2f, 0), Vector3.one);
		Phase2Manager manager = Add<Phase2Manager>(Obj("Phase2Manager", root.transform, Vector3.zero), m =>
		{
			m.Texts = texts;
			m.Balloons = balloons;
			m.AnimalBogies = bogies;
			m.AnimalBalloons = flying;
			m.TextTexture = new[] { Tex("0"), Tex("1"), Tex("2"), Tex("3") };
			m.AnimalTexture = Array.ConvertAll(Animals, a => Tex(a));
			m.trainParent = train;
			m.TreeParticles = Particles("Tree", root.transform);
			m.eventParticles = Particles("EventParticles", root.transform);
			m.ViewComplitionParticles = Particles("ViewCompletion", root.transform);
			m.BalloonBlastParticles = blast;
			m.ui = ui;
			m.mainCam = cam;
		});
		root.SetActive(true);
		return manager;
	}

	static PRIDALINAnimationCurve.Key Key(float time, float value) { return new PRIDALINAnimationCurve.Key { time = time, value = value }; }

	/// <summary>Presses and releases the button over a point of the world.</summary>
	public static void Tap(Vector3 world)
	{
		Host.Press(UnityEngine.Camera.main.WorldToScreenPoint(world));
		Host.Release();
	}
}
