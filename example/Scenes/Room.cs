// The room scenes scene_1 to scene_13: the camera (looking down -z at the flies' plane z = 0)
// with its game-over clip (room 13: and its door clip), the launcher with the start and results
// panel, the next task and the slippers, the fly starter with the fly prefabs (room 13: and its
// boss), the walls, the room's story picture, the badges, the daily task, the loader and the
// click sounds.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The points a fly of that kind (1 to 18) is worth.</summary>
	public static int FlyCost (int kind) { return 5 * kind; }

	/// <summary>A kind's share of a task's star limits: seconds (mode 2) and damage percent (mode 3).</summary>
	public static FlyNumbers FlyData (GameObject g, int kind)
	{
		return g.Add<FlyNumbers> (n => {
			n._id = kind;
			n._points = FlyCost (kind);
			n._timeLimits = new[] { 6, 9, 12 };
			n._destructionLimits = new[] { 2f, 4f, 6f };
		});
	}

	/// <summary>The props of room N add themselves here (room 13's door clip and boss are built below).</summary>
	static partial void RoomProps (int number, CameraScr cam);

	static void Room (int number)
	{
		Build.Obj ("LOADER").Add<FaderLoader> (l => l._splash = Build.Tex ("splash"));
		Build.Obj ("SoundCareer").Add<AudioSource> (a => a.clip = Build.Sound ("click"));
		Build.Obj ("SoundCareer2").Add<AudioSource> (a => a.clip = Build.Sound ("stars"));
		GameObject statistic = Build.Obj ("Statistic");
		statistic.Add<BadgeSystem> (b => b._buzyBadge = new bool[12]);
		for (int i = 1; i <= 12; i++) Build.Obj ("b" + i, statistic).Anim (1.5f, "BadgeVruchenie").playAutomatically = false;
		Build.Obj ("DaylyTaskGenerator").Add<DaylyTaskGenerator> ();
		Build.Obj ("Kartinka").Add<Kartinka> (k => {
			k._messageNumber = number;
			k._show = false;
			k._fadeBlack = Build.Tex ("fadeBlack");
			k._enoughtPointsBack = Build.Tex ("enoughtPointsBack");
		}).gameObject.Add<AudioSource> (a => a.clip = Build.Sound ("typing"));
		GameObject touches = Build.Obj ("TouchesManager");
		touches.Add<TouchesManager> ();

		// Five walls around the room; scratches and points when a slipper hits them.
		Transform[] scratches = new Transform[2];
		for (int i = 0; i < 2; i++) scratches [i] = Engine.MakePrefab (Build.Obj ("scratch" + (i + 1)).Tagged ("scr")).transform;
		scratches [0].gameObject.Shows ("scratch1", false);
		scratches [1].gameObject.Shows ("scratch2", false);
		float[,] walls = { { 0, 0, -350, 2400, 1600, 100 }, { 750, 0, 230, 100, 1600, 1200 }, { -750, 0, 230, 100, 1600, 1200 },
			{ 0, -550, 230, 1600, 100, 1200 }, { 0, 550, 230, 1600, 100, 1200 } };
		Transform[] fall = new Transform[5];
		for (int i = 0; i < 5; i++) {
			GameObject wall = Build.Obj ("AAABorder" + (i + 1), null, walls [i, 0], walls [i, 1], walls [i, 2]).Tagged ("border");
			wall.Box (walls [i, 3], walls [i, 4], walls [i, 5]);
			wall.Add<AudioSource> ();
			wall.Add<SimpleChild> ();
			wall.Add<BorderScript> (b => { b._scratches = scratches; b._shootSounds = new[] { Build.Sound ("hit1"), Build.Sound ("hit2") }; });
			fall [i] = wall.transform;
		}

		// The camera: music, the mode and timer pictures, and the room's game-over clip, which
		// sounds and then drops the walls (the props add their events; sound 3 is the whistle).
		GameObject camObj = Build.Obj ("Main Camera", null, 0, 0, 760).Tagged ("MainCamera");
		camObj.transform.rotation = Quaternion.Euler (0, 180, 0);
		Camera camera = camObj.Add<Camera> ();
		Animation gameOver = camObj.Anim (8f, "GMscene_" + number);
		gameOver.playAutomatically = false;
		if (number == 13) camObj.Anim (1.5f, "LabDoorTakeOff");
		gameOver.clip.AddEvent (new AnimationEvent { time = 0.1f, functionName = "GMSoundPlay", intParameter = 0 });
		for (int i = 0; i < 5; i++) gameOver.clip.AddEvent (new AnimationEvent { time = 2f, functionName = "Vsyo", intParameter = i });
		CameraScr cam = camObj.Add<CameraScr> (c => {
			c._music = camObj.Add<AudioSource> (a => a.clip = Build.Sound ("music"));
			c._gameOverSounds = new AudioSource[4];
			for (int i = 0; i < 4; i++) c._gameOverSounds [i] = Build.Obj ("GameOverSound" + i, camObj).Add<AudioSource> (a => a.clip = Build.Sound ("fall" + i));
			c._textures = new Texture[6];
			for (int i = 0; i < 6; i++) c._textures [i] = Build.Tex ("mode" + i);
			c._fall = fall;
		});

		// The launcher: start and results panel, the next task, and the slippers of all 17 shoes.
		GameObject launcher = Build.Obj ("Launcer", null, 0, -150, 700);
		GameObject data = Engine.MakePrefab (Build.Obj ("FlyNumbers"));
		FlyNumbers[] numbers = new FlyNumbers[18];
		Texture2D[] flyPictures = new Texture2D[18];
		int[] costs = new int[18];
		for (int k = 1; k <= 18; k++) {
			numbers [k - 1] = FlyData (Build.Obj ("fly" + k, data), k);
			flyPictures [k - 1] = Build.Tex ("fly" + k);
			costs [k - 1] = FlyCost (k);
		}
		launcher.Add<StartGUI> (s => {
			s._cam = cam;
			s._GPStatBack = Build.Tex ("GPStatBack");
			s._pointsTexture = Build.Tex ("points");
			s._star = Build.Tex ("star");
			s._polosa = Build.Tex ("polosa");
			s._flies = flyPictures;
			s._fliesCost = costs;
			s._KilledFliesKinds = new Vector3[19];
			s._plusPerc = new[] { 10, 20, 30, 10, 20, 30, 10, 20, 30, 10, 20, 30, 10, 20, 30 };
			s._bossHealthBack = Build.Tex ("bossHealthBack");
			s._bossHealthStyle = Build.Style ("bossHealth");
		});
		GameObject[] slippers = new GameObject[17];
		for (int shoe = 1; shoe <= 17; shoe++) {
			GameObject s = Engine.MakePrefab (Build.Obj ("tapok" + shoe)).Tagged ("tapok");
			s.Box (40, 40, 40, true);
			s.Shows ("tapok" + shoe);
			ParticleSystem dust = Build.Obj ("Dust", s).Add<ParticleSystem> ();
			int speed = shoe;
			s.Add<Tapok> (t => { t._speed = speed; t._massa = speed; t._pil = dust; });
			slippers [shoe - 1] = s;
		}
		launcher.Add<Launch> (l => {
			l.enabled = false;
			l.touchesManager = touches;
			l._Vibortapok = slippers;
			l._camera = camera;
			l._launchAudioSources = new[] { launcher.Add<AudioSource> (), launcher.Add<AudioSource> (), launcher.Add<AudioSource> () };
			l._launchSounds = new[] { Build.Sound ("throw1"), Build.Sound ("throw2"), Build.Sound ("throw3"), Build.Sound ("throw4") };
		});
		launcher.Add<InsideTaskGenerator> (t => {
			t._gui = cam;
			t._numbers = numbers;
			t._FliesKinds = new int[10];
		});

		// The fly starter and the eighteen kinds of fly (room 13 adds its boss as the nineteenth).
		// In room 13 each fly comes in from the door as its second child, LabView.
		int kinds = number == 13 ? 19 : 18;
		Transform[] flies = new Transform[kinds];
		for (int k = 1; k <= kinds; k++) {
			GameObject f = Engine.MakePrefab (Build.Obj ("fly" + k)).Tagged ("muha");
			f.Box (60, 60, 60);
			f.Shows ("fly" + k);
			f.Add<AudioSource> (a => a.clip = Build.Sound ("splat"));
			ParticleSystem stars = Build.Obj ("Stars", f).Add<ParticleSystem> ();
			Build.Obj ("LabView", f).Shows ("fly" + k, false);
			int kind = k;
			Career career = f.Add<Career> (c => { c._id = kind; c._flyCost = FlyCost (kind); c._speed = 1 + kind / 7; c._changeWay = 100; c._stars = stars; });
			if (kind == 19) Boss (career);
			flies [k - 1] = f.transform;
		}
		Build.Obj ("flyStarter").Add<FlyStarter> (s => s._flies = flies);

		RoomProps (number, cam);
	}

	/// <summary>The lab's boss: slow, big, with a health bar; its born look becomes its second child
	/// once LabView has left, and particles show its damage, births and vulnerability.</summary>
	static void Boss (Career c)
	{
		GameObject f = c.gameObject;
		c._boss = true;
		c._bossHealth = 100;
		c._speed = 1;
		f.GetComponent<BoxCollider> ().size = new Vector3 (120, 120, 120);
		Build.Obj ("BornView", f).Shows ("fly19born", false);
		c._dameged = Build.Obj ("Damaged", f).Add<ParticleSystem> ();
		c._bornParticle = Build.Obj ("BornParticle", f).Add<ParticleSystem> ();
		c._damagableParticle = Build.Obj ("Vulnerable", f).Add<ParticleSystem> ();
	}
}
