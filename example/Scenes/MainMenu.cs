// The main menu scene: the street of thirteen room windows (MainHouses), the shelves of jars, game
// modes and shoes, the upper level shelf, the side shelves of badges and leaderboards, the guide,
// the daily task, the store, the shop stall, and the ad scene the loader goes through.
// The camera stands at the origin looking down -z; the street slides sideways on its "Take 001"
// clip so that the current window stands in front of it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>RootScript's window table: the frames where the view holds at each window.</summary>
	static readonly int[] windowStop = { 460, 620, 780, 930, 1120, 1280, 1460, 1605, 1820, 1985, 2150, 2315, 2485 };
	/// <summary>
	/// Pairs by index with windowStop: the street holds at window i from windowStop[i] to
	/// windowContinue[i] and moves on afterwards. For window 1 that is frames 460 to 530, or about
	/// 15.33 s to 17.67 s at 30 frames a second. Both tables need all 13 entries, because the key
	/// loop reads indexes 0 to 12.
	/// </summary>
	static readonly int[] windowContinue = { 530, 690, 860, 1000, 1190, 1350, 1520, 1675, 1890, 2055, 2220, 2385, 2555 };
	/// <summary>
	/// Window i stands at local x = i * 5, and the street curve holds at -(i) * 5. While the street
	/// holds there, window i sits at x 0 under the street's origin; for window 3 that is 15 +
	/// (-15). The windows sit 2 units along -z.
	/// </summary>
	const float WindowSpacing = 5f, StreetDepth = -2f;
	/// <summary>Prices: windows 1 to 13, then shoes 2 to 8 (levelCosts[13..19]).</summary>
	static readonly int[] levelCosts = { 0, 300, 600, 900, 1500, 1200, 1800, 2100, 2500, 3000, 4000, 5000, 7500, 1000, 2000, 3000, 5000, 7500, 10000, 15000 };

	/// <summary>
	/// The click action is stored in the button's onClick, and a lambda reads captured locals only
	/// when it runs. Callers can therefore pass actions on components they assign a few lines
	/// later.
	/// </summary>
	static GameObject Button (string name, GameObject parent, Action click)
	{
		GameObject g = Build.Obj (name, parent);
		g.Add<Button> (b => b.onClick = click);
		return g;
	}

	/// <summary>A digit display: ten digit renderers under one Chislo.</summary>
	static Chislo Digits (string name, GameObject parent, bool animated = false)
	{
		// Each of the ten children is a MeshRenderer built hidden and showing material "digit" +
		// i, so index i of _int is digit i. With animated set, the holder and every digit also get
		// a 10 s "Take 001" clip.
		GameObject g = Build.Obj (name, parent);
		if (animated) g.Anim (10f, "Take 001");
		return g.Add<Chislo> (c => c._int = Enumerable.Range (0, 10).Select (i => {
			GameObject d = Build.Obj (name + "_" + i, g);
			if (animated) d.Anim (10f, "Take 001");
			return d.Shows ("digit" + i, false);
		}).ToArray ());
	}

	static ParticleSystem Particles (string name, GameObject parent)
	{
		return Build.Obj (name, parent).Add<ParticleSystem> ();
	}

	static AudioSource Sound (string name, GameObject parent)
	{
		// The clip is named after the object, and playOnAwake is off so the sound waits for an
		// explicit play.
		return Build.Obj (name, parent).Add<AudioSource> (a => { a.clip = Build.Sound (name); a.playOnAwake = false; });
	}

	static Text Label (string name, GameObject parent)
	{
		return Build.Obj (name, parent).Add<Text> ();
	}

	static void MainMenu ()
	{
		// The touch manager is built first. The upper shelf, root script, shelves and side shelves
		// are all handed this object or its component further down.
		GameObject touches = Build.Obj ("TouchesManager");
		touches.Add<TouchesManager> ();

		// The camera rig: Camera001 holds the menu camera and the upper shelf.
		GameObject rig = Build.Obj ("Camera001");
		GameObject cameraObject = Build.Obj ("MainCamera", rig).Tagged ("MainCamera");
		// The camera is turned 180° about y inside its rig. Positions given in the rig's space
		// therefore show mirrored left to right on screen.
		cameraObject.transform.localRotation = Quaternion.Euler (0, 180, 0);
		cameraObject.Add<Camera> (c => c.fieldOfView = 60);
		cameraObject.Anim (3f, "P").playAutomatically = false;

		GameObject loaderObject = Build.Obj ("LOADER");
		loaderObject.Add<FaderLoader> (f => { f._show = true; f._splash = Build.Tex ("splash"); });

		GameObject houses = Build.Obj ("MainHouses");
		GameObject gui = Build.Obj ("GUILayout");
		GameObject shelves = Build.Obj ("Shelves", rig);
		GameObject statistic = Build.Obj ("Statistic");
		// These components are added before their fields are set. The windows' tasks and prices
		// can capture root and guiScript now, while root and guiScript themselves are wired near
		// the end, once everything they point to exists.
		RootScript root = houses.Add<RootScript> ();
		GUIScript guiScript = gui.Add<GUIScript> ();
		ShelvesScript shelvesScript = shelves.Add<ShelvesScript> ();

		// The street: each window, its collider with the room's task, and its price marker.
		Animation street = houses.Anim (2700f / 30f, "Take 001");
		AnimationClip streetClip = street ["Take 001"].clip;
		// There are 27 keys: one start key at time 0 and x 0, plus a hold-start and a hold-end key
		// for each of the 13 windows.
		Keyframe[] keys = new Keyframe[2 * 13 + 1];
		keys [0] = new Keyframe (0, 0);
		for (int i = 0; i < 13; i++) {
			// Both keys of a pair have the same x, so the street stands still between them. For i
			// = 0 both sit at x -5, one at 15.33 s and one at 17.67 s. The curve then moves toward
			// -10 by 620 / 30 ≈ 20.67 s.
			keys [2 * i + 1] = new Keyframe (windowStop [i] / 30f, -(i + 1) * WindowSpacing);
			keys [2 * i + 2] = new Keyframe (windowContinue [i] / 30f, -(i + 1) * WindowSpacing);
		}
		// The empty path makes the curve drive the street object itself, meaning the local x of
		// MainHouses.
		streetClip.SetCurve ("", typeof (Transform), "localPosition.x", new AnimationCurve (keys));
		// The jar loop fills this array. The GUI script and all 13 tasks receive the same array
		// later, once every jar has been built.
		FlyNumbers[] jarNumbers = new FlyNumbers[18];
		// Collects renderers in build order: the 13 windows, then the slipper, then the first five
		// upper-shelf slots. That makes 19, the same count as the 19 materials the TextureLoader
		// gets.
		System.Collections.Generic.List<MeshRenderer> loaded = new System.Collections.Generic.List<MeshRenderer> ();
		TaskGenerator[] tasks = new TaskGenerator[13];
		for (int i = 1; i <= 13; i++) {
			GameObject window = Build.Obj ("gorod (Window_" + i + ")", houses, i * WindowSpacing, 0, StreetDepth);
			loaded.Add (window.Shows ("window" + i));
			window.Anim (800f / 30f, "Take 0010");
			GameObject collider = Build.Obj ("WinColl" + i, window).Tagged ("wincoll");
			collider.Box (1f, 1f, 0.1f);
			// Each iteration gets its own copy of the window number. The loop variable is shared
			// across iterations, so any closure that runs later would otherwise read 14.
			int n = i;
			tasks [i - 1] = collider.Add<TaskGenerator> (t => {
				t._root = root;
				t._gui = guiScript;
				// Only window 13's task carries this flag.
				t._labTaskGenerator = n == 13;
				t._GPStatBack = Build.Tex ("GPStatBack");
				t._star = Build.Tex ("star");
				t._flies = Enumerable.Range (1, 18).Select (k => Build.Tex ("fly" + k)).ToArray ();
				t._modesT = Enumerable.Range (1, 5).Select (k => Build.Tex ("mode" + k)).ToArray ();
				t._FliesKinds = new int[10];
			});
			GameObject price = Build.Obj ("WinPrice" + i, window, 0, 0.6f, 0).Tagged ("winprice");
			Build.Obj ("Zamok", price).Shows ("zamok");
			Build.Obj ("Label", price).Shows ("priceLabel");
			price.Add<WinPrice> (w => {
				w._id = n;
				// Only windows 3, 5, 7 and 9 name another window; all the others get 0. For
				// example, window 5 gets 9 and window 9 gets 10.
				w._nextSceneToUnlock = n == 3 ? 4 : n == 7 ? 8 : n == 5 ? 9 : n == 9 ? 10 : 0;
				w._root = root;
				// Seven digit displays per price, named Price{n}_{k}, each with ten hidden digit
				// renderers.
				w._ch = Enumerable.Range (0, 7).Select (k => Digits ("Price" + n + "_" + k, price)).ToArray ();
				w._dim = Particles ("Dim", price);
			});
		}

		// The shelves: handle, edge markers, the top shelf of jars, game modes, the bottom shelf of shoes.
		Build.Obj ("Top", shelves, 0, 0.30f, 0);
		Build.Obj ("Bottom", shelves, 0, 0, 0);
		Build.Obj ("TopShelfBottomEdge", shelves, 0, 0.20f, 0);
		Build.Obj ("BottomShelfTopEdge", shelves, 0, 0.10f, 0);
		GameObject handle = Build.Obj ("Handle", shelves, 0, 0.32f, 0).Tagged ("handle");
		handle.Box (0.2f, 0.06f, 0.02f);
		// Jars0, Jars1 and Jars2 sit at x -1.32, -0.66 and 0, which is 0.66 apart.
		for (int g = 0; g < 3; g++) Build.Obj ("Jars" + g, shelves, (g - 2) * 0.66f, 0, 0);
		GameObject topShelf = Build.Obj ("TopShelf", shelves);
		GameObject jarsObject = Build.Obj ("Jars", topShelf, 0, 0.25f, 0);
		for (int i = 1; i <= 18; i++) {
			// The name is zero-padded, Jar01 to Jar18. There are six jars per 0.66-wide group,
			// spaced 0.1 apart. Jar07, for instance, gets 1 * 0.66 + (0 - 2.5) * 0.1 = 0.41.
			GameObject jar = Build.Obj ("Jar" + (i < 10 ? "0" : "") + i, jarsObject, ((i - 1) / 6) * 0.66f + ((i - 1) % 6 - 2.5f) * 0.1f, 0, 0).Tagged ("jar");
			jar.Anim (300f / 30f, "Take 001");
			// The jar's collider starts off, so a jar cannot be hit until something turns it back
			// on.
			jar.Box (0.08f, 0.08f, 0.08f).enabled = false;
			jar.Add<ParticleSystem> ();
			int id = i;
			jarNumbers [i - 1] = jar.Add<FlyNumbers> (f => {
				f._id = id;
				f._points = id;
				f._speed = 100 + 10 * id;
				f._vertost = 100 + 5 * id;
				// The division is integer division: jar 7 gets 7 / 3 = 2, so limits of 5, 7 and
				// 10. Its speed is 170 and its _vertost is 135.
				f._timeLimits = new[] { 3 + id / 3, 5 + id / 3, 8 + id / 3 };
				f._destructionLimits = new[] { 9f, 15f, 25f };
				// Eleven hidden number renderers, 0 to 10, each with a 10 s clip.
				f._nums = Enumerable.Range (0, 11).Select (k => {
					GameObject d = Build.Obj ("Number" + k, jar);
					d.Anim (300f / 30f, "Take 001");
					return d.Shows ("number" + k, false);
				}).ToArray ();
			});
		}
		GameObject released = Build.Obj ("Released_flies", shelves, 0, 0.25f, 0);
		released.Add<ReleasedFlies> (r => r._textures = Enumerable.Range (1, 18).Select (k => Build.Tex ("fly" + k)).ToArray ());
		for (int i = 0; i < 10; i++) {
			GameObject fly = Build.Obj ("ReleasedFly" + i, released);
			fly.Anim (2f, "Fly").playAutomatically = false;
			Build.Obj ("View", fly).Shows ("releasedFly");
		}
		// Kinematic and without gravity, the slipper moves only when its transform is set. It
		// starts 5 below the rig.
		GameObject slipper = Build.Obj ("Slipper", rig, 0, -5, 0);
		slipper.Add<Rigidbody> (b => { b.isKinematic = true; b.useGravity = false; });
		loaded.Add (slipper.Shows ("slipper"));
		Texture2D modeNormal = Build.Tex ("gameModeNormal"), modeGlow = Build.Tex ("gameModeGlow");
		for (int m = 1; m <= 4; m++) {
			// Four modes centred on x 0 at 0.12 spacing, giving -0.18, -0.06, 0.06 and 0.18, at y
			// 0.15.
			GameObject mode = Build.Obj (m + "Mode", shelves, (m - 2.5f) * 0.12f, 0.15f, 0).Tagged ("gamemode");
			mode.Box (0.08f, 0.06f, 0.02f);
			// Every mode starts on the one shared modeNormal texture, which is also handed to the
			// shelves script below.
			mode.Shows ("gameMode" + m).material.mainTexture = modeNormal;
			Particles ("Chosen", mode);
			GameObject locker = Build.Obj ("Locker", mode);
			Animation lockerClips = locker.Anim (1f, "LockerLocked", "LockerFall");
			lockerClips.playAutomatically = false;
			// LockerLocked shakes the locker ±0.01 in x and returns it to 0 within 1 s. LockerFall
			// drops it 0.5 in y over 1 s.
			lockerClips ["LockerLocked"].clip.SetCurve ("", typeof (Transform), "localPosition.x",
				new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.25f, 0.01f), new Keyframe (0.75f, -0.01f), new Keyframe (1f, 0)));
			lockerClips ["LockerFall"].clip.SetCurve ("", typeof (Transform), "localPosition.y", new AnimationCurve (new Keyframe (0, 0), new Keyframe (1f, -0.5f)));
			Build.Obj ("LockerBody", locker).Shows ("locker");
			Build.Obj ("LockerChain", locker).Shows ("lockerChain");
			int id = m;
			mode.Add<GameMode> (g => { g._id = id; g._locker = locker; g._shelves = shelvesScript; });
		}
		GameObject bottomShelf = Build.Obj ("BottomShelf", shelves);
		GameObject[] selections = new GameObject[8];
		MenuBoots[] shoes = new MenuBoots[8];
		for (int s = 1; s <= 8; s++) {
			// Four shoes per 0.66-wide group, 0.15 apart. Shoe 5, for instance, sits at 0.66 +
			// (-1.5) * 0.15 = 0.435.
			GameObject shoe = Build.Obj ("obuv" + s, bottomShelf, ((s - 1) / 4) * 0.66f + ((s - 1) % 4 - 1.5f) * 0.15f, 0.05f, 0).Tagged ("tapok");
			shoe.Box (0.1f, 0.06f, 0.04f);
			GameObject model = Build.Obj ("Model", shoe);
			model.Anim (1f, "T").playAutomatically = false;
			GameObject inner = Build.Obj ("Inner", Build.Obj ("Body", model));
			inner.Anim (1f, "TR", "I").playAutomatically = false;
			inner.Shows (s == 1 ? "tapok1" : "shoe" + s);
			GameObject shoePrice = Build.Obj ("ShoePrise", shoe, 0, -0.03f, 0);
			Build.Obj ("Label", shoePrice).Shows ("priceLabel");
			GameObject selection = Build.Obj ("Selection", shoePrice);
			selection.Shows ("selection", false);
			selection.Add<ParticleSystem> ();
			selections [s - 1] = selection;
			int id = s;
			// Shoe 1 gets no price. Shoes 2 to 8 get ids 14 to 20, continuing after the windows'
			// ids 1 to 13.
			if (s > 1)
				shoePrice.Add<ShoePrise> (p => {
					p._id = id + 12;
					p._root = root;
					p._ch = Enumerable.Range (0, 7).Select (k => Digits ("ShoePrice" + id + "_" + k, shoePrice)).ToArray ();
					p._dim = Particles ("Dim", shoePrice);
				});
			shoes [s - 1] = shoe.Add<MenuBoots> (b => {
				b._id = id;
				// The value falls with the shoe number, from 0.82 for shoe 1 to 0.26 for shoe 8.
				b._skorostr = 0.9f - 0.08f * id;
				b._labelSpeed = 10 * id;
				b._labelSkorostr = 10 + 5 * id;
				b._labelMass = 20 + 10 * id;
				b._model = model.GetComponent<Animation> ();
				b._endPosition = new Vector3 (0, -0.02f, 0.15f);
				b._gui = guiScript;
				b._root = root;
			});
		}
		// Each shoe gets the same array of all eight selection objects.
		foreach (MenuBoots b in shoes) b._selections = selections;

		// The upper shelf: level slots with their kill counts, and the level digits. At rest only
		// its handle shows at the top of the screen; pulled down (0.597 lower) the slots fill it.
		GameObject upperShelf = Build.Obj ("UpperShelf", rig);
		// Vpolka sits 1.697 to the side, and its children add 1.697 back. The slots, handle and
		// level digits therefore centre on the rig's x 0, while the side shelves are placed by
		// world position.
		GameObject vpolka = Build.Obj ("Vpolka", upperShelf, -1.697f, 0.375f, -0.639f);
		GameObject upperHandle = Build.Obj ("Handle", vpolka, 1.697f, -0.07f, 0).Tagged ("handle2");
		upperHandle.Box (0.3f, 0.12f, 0.02f);
		UpGradeCount[] slots = new UpGradeCount[18];
		for (int i = 1; i <= 18; i++) {
			// Six slots per row, 0.1 apart, with rows going down 0.1 from y 0.3. Slot 8 lands at
			// local x 1.697 - 0.15 and y 0.2.
			GameObject niche = Build.Obj ("Slot" + i, vpolka, 1.697f + ((i - 1) % 6 - 2.5f) * 0.1f, 0.3f - ((i - 1) / 6) * 0.1f, 0);
			MeshRenderer nicheRenderer = niche.Shows ("slot");
			// Only the first five slot renderers are collected for the TextureLoader.
			if (i <= 5) loaded.Add (nicheRenderer);
			GameObject slot = Build.Obj ("Count" + i, niche);
			GameObject progression = Build.Obj ("Progression", slot);
			progression.Shows ("13 - Default");
			GameObject nisha = Build.Obj ("Nisha", slot);
			nisha.Shows ("menutexture2_diff");
			int id = i;
			slots [i - 1] = slot.Add<UpGradeCount> (u => {
				u._id = id;
				u._progression = progression.transform;
				u._nisha = nisha.transform;
				// These six displays hang under the niche rather than under the slot object that
				// holds UpGradeCount.
				u._100 = Digits ("Killed100", niche);
				u._10 = Digits ("Killed10", niche);
				u._1 = Digits ("Killed1", niche);
				u._100up = Digits ("Need100", niche);
				u._10up = Digits ("Need10", niche);
				u._1up = Digits ("Need1", niche);
				u._pil = Particles ("Pil", niche);
				u._iscri = Particles ("Iscri", niche);
			});
		}
		Chislo level10 = Digits ("Level10", vpolka), level1 = Digits ("Level1", vpolka);
		// The tens digit is placed 0.04 to the side of the ones digit, at the same height.
		level10.transform.localPosition = new Vector3 (1.717f, 0.4f, 0);
		level1.transform.localPosition = new Vector3 (1.677f, 0.4f, 0);
		vpolka.Add<VPolka> (v => { v._slots = slots; v._Lev10 = level10; v._Lev1 = level1; });

		// The screen's UI buttons; the shelves turn them off while they cover the windows.
		GameObject canvas = Build.Obj ("Canvas");
		// The null is replaced on the next line. The click lambda reads mail only when pressed, so
		// it reaches the MailAgent.
		MailAgent mail = null;
		GameObject mailButton = Button ("MailButton", canvas, () => mail.OnClick ());
		mail = mailButton.Add<MailAgent> (m => m._gui = guiScript);
		CameraSoundManager sounds = null;
		GameObject musicButton = Button ("MusicButton", canvas, () => sounds.MusicSwitch ());
		Image musicLabel = musicButton.Add<Image> ();
		musicButton.Add<ParticleSystem> ();
		// The music button's Image is handed over with the two sprites. The sound components hang
		// on the camera, not on the buttons.
		sounds = cameraObject.Add<CameraSoundManager> (c => {
			c._click = Sound ("Click", cameraObject);
			c._stars = Sound ("Stars", cameraObject);
			c._modeIsChosen = Sound ("ModeIsChosen", cameraObject);
			c._shoeIsChosen = Sound ("ShoeIsChosen", cameraObject);
			c._modeIsLocked = Sound ("ModeIsLocked", cameraObject);
			c._modeIsUnlocked = Sound ("ModeIsUnlocked", cameraObject);
			c._jarFlies = Sound ("JarFlies", cameraObject);
			c._shoe = Sound ("Shoe", cameraObject);
			c._music = Sound ("Music", cameraObject);
			c._musicLabel = musicLabel;
			c._musON = Build.Sprite ("musicOn");
			c._musOFF = Build.Sprite ("musicOff");
		});
		CameraWalker walker = cameraObject.Add<CameraWalker> (w => { w._gui = guiScript; w._endPosition = new Vector3 (4f, 0, -1f); });
		// These three are assigned further down, at AlkanyaMenu, InnAppControl and
		// DaylyTaskGenerator. The screen buttons' lambdas read them only when clicked.
		InnAppControl innApp = null;
		AlkanyaMenu alkanya = null;
		DaylyTaskGenerator daily = null;
		// Only these seven buttons go into the switched-off set. ShopBackButton stays out of it.
		GameObject[] screenButtons = {
			mailButton, musicButton,
			Button ("InnAppButton", canvas, () => innApp.ClickOn (1)),
			Button ("ShopButton", canvas, () => walker.ToPalatka ()),
			Button ("AlkanyaButton", canvas, () => alkanya.ClickOn ()),
			Button ("LetterButton", canvas, () => alkanya.ClickOnMail ()),
			Button ("DailyNewsButton", canvas, () => daily.OnClick ()),
		};
		Button ("ShopBackButton", canvas, () => walker.OtPalatka ());
		// The shelves script and the upper shelf share this one array.
		Button[] turnedOff = screenButtons.Select (b => b.GetComponent<Button> ()).ToArray ();
		shelvesScript._windowsToTurnOff = turnedOff;
		upperShelf.Add<UpperShelves> (u => { u.touchesManager = touches; u._gui = guiScript; u._windowsToTurnOff = turnedOff; });

		// The side shelves hang on the upper shelf: they come into view when it is pulled down (GUI
		// mode 5, to which they and the badge pop-up return), and then slide in from the screen's
		// edges at 0.5 in front of the camera: each root is turned so that the shelf's own y
		// (BokShelves' scrollShift, 0.0078 of travel at scale 100) runs sideways toward the
		// screen's centre. The left shelf holds the main board and the badges, the right one the
		// endless board.
		BokShelves left = SideShelf ("Lpolka", vpolka, "LeftShelf", 0.47f, -90, "handle3", touches, guiScript);
		BokShelves right = SideShelf ("Rpolka", vpolka, "RightShelf", -0.47f, 90, "handle4", touches, guiScript);
		// Each side shelf points to the other.
		left._opositeShelf = right;
		right._opositeShelf = left;
		Build.Obj ("logo").Add<OpponentPointsIncreaser> (o => {
			o._playerNames = new[] { "Муха", "Тапок", "Газета", "Мухобойка", "Паук" };
			o._playerNamesAlternative = new[] { "Buzz Killer", "Slipper Sam", "Fly Hunter", "Swatter Sue", "New Player" };
		});
		// No locker is passed for the main board, so Board builds it a hidden one. The endless
		// board gets a visible lbLocker instead.
		LBScore[] mainRows = Board ("leaderboardMain", left.gameObject, null);
		GameObject lockedText = Build.Obj ("InfiniteLBLockedText", right.gameObject);
		// The locked text holds a single Text that starts disabled. The same Text is handed to the
		// daily task as its only LB text.
		lockedText.Add<InfiniteLBLockedTextScript> (t => { t._texts = new[] { Build.Obj ("LockedText", lockedText).Add<Text> (x => x.enabled = false) }; t._doska = Build.Obj ("Doska", lockedText).Shows ("doska", false); });
		LBScore[] endlessRows = Board ("leaderboardInfinite", right.gameObject, Build.Obj ("Locker", right.gameObject).Shows ("lbLocker"));
		Build.Obj ("LBInputSystem").Add<LBInputSystem> (l => { l._1BoardScores = mainRows; l._2BoardScores = endlessRows; });

		// Badges: the award badges under Statistic, whose clip's events show the old look, splash
		// to the new tier and hide again; the shelf copies with their buttons; the pop-up.
		GameObject badgeShelf = Build.Obj ("BadgeShelf", left.gameObject, 0, 0.004f, 0);
		PopUpWindow popUp = Build.Obj ("PopUpSystem").Add<PopUpWindow> (p => { p._gui = guiScript; p._backST = new GUIStyle (); p._facebookBadge = Build.Tex ("facebookBadge"); });
		Material[] badgeMaterials = { Build.Mat ("badgeActive1"), Build.Mat ("badgeActive2"), Build.Mat ("badgeActive3") };
		for (int b = 1; b <= 12; b++) {
			// Award badges sit 0.4 along -z under Statistic. Their renderers start off.
			GameObject award = Build.Obj ("b" + b, statistic, 0, 0, -0.4f);
			Animation awardAnimation = award.Anim (2f, "BadgeVruchenie");
			awardAnimation.playAutomatically = false;
			// The events fire one frame in (1/30 s), at 1 s, and at 2 s, which is the end of the 2
			// s clip.
			foreach (var e in new[] { (1f / 30, "SetStartTexture"), (1f, "Splash"), (2f, "TurnRendererOff") })
				awardAnimation ["BadgeVruchenie"].clip.AddEvent (new AnimationEvent { time = e.Item1, functionName = e.Item2 });
			award.Shows ("badgeInactive", false);
			Particles ("Splash", award);
			award.Add<BadgeParticle> (p => { p._ActiveMat1 = badgeMaterials [0]; p._ActiveMat2 = badgeMaterials [1]; p._ActiveMat3 = badgeMaterials [2]; });
			// Four badges per row, 0.0005 apart in y and 0.0008 apart in z, under the 100-scaled
			// root. Badge 6 lands at y 0.0005 and z -0.0004.
			GameObject onShelf = Build.Obj ("b" + b, badgeShelf, 0, ((b - 1) / 4) * 0.0005f, ((b - 1) % 4 - 1.5f) * 0.0008f);
			onShelf.Shows ("badgeInactive");
			// The copy matters because the click runs later. Without it, every badge button would
			// read the loop variable's final value, 13.
			int id = b;
			Button ("Badge" + b, onShelf, () => popUp.Show (id));
		}
		// BadgeSystem gets the same three materials as each award badge, and the upper shelf's
		// handle.
		statistic.Add<BadgeSystem> (s => {
			s._menu = true;
			s._handle = upperHandle;
			s._ActiveMat1 = badgeMaterials [0];
			s._ActiveMat2 = badgeMaterials [1];
			s._ActiveMat3 = badgeMaterials [2];
		});
		// With a null parent, this sound object sits at the scene's top level.
		Sound ("SoundCareer2", null);

		// The guide, the store, billing, the shop stall, the daily task and the reward cards.
		GameObject zovObject = Build.Obj ("Zov");
		zovObject.Add<AudioSource> ();
		zovObject.Anim (1f, "Zov").playAutomatically = false;
		zovObject.Add<Zov> ();
		// This is the Animation that Anim added above. Its "Zov" clip gets a Voice event at 0.1 s.
		Animation zov = zovObject.GetComponent<Animation> ();
		zov ["Zov"].clip.AddEvent (new AnimationEvent { time = 0.1f, functionName = "Voice" });
		GameObject alkanyaObject = Build.Obj ("Alkanya (2)");
		alkanyaObject.Add<AudioSource> ();
		alkanyaObject.Anim (2f, "Take 001", "Take 0010", "Take 0011");
		Alert guideAlert = AlertMarker ("AlkanyaAlert", alkanyaObject);
		alkanya = alkanyaObject.Add<AlkanyaMenu> (a => {
			a._root = root; a._gui = guiScript; a._alert = guideAlert; a._zov = zov; a._handle = handle;
			a._zadnik = Build.Tex ("zadnik"); a._alkanyaAlertTexture = Build.Tex ("alkanyaAlert"); a._GPStatBack = Build.Tex ("GPStatBack");
		});
		GameObject innAppObject = Build.Obj ("InnApp");
		Alert storeAlert = AlertMarker ("InnAppAlert", innAppObject);
		innApp = innAppObject.Add<InnAppControl> (c => { c._alert = storeAlert; c._root = root; c._gui = guiScript; c._GPStatBack = Build.Tex ("GPStatBack"); });
		Build.Obj ("MaykaVilka").Add<StartVilka> (v => v._productList = new[] { "g100p", "g1000p", "g10000p", "adturnoff" });
		GameObject givi = Build.Obj ("Givi_for_larek");
		givi.Anim (2f, "idle", "new");
		GameObject shop = Build.Obj ("shop");
		Alert shopAlert = AlertMarker ("ShopAlert", shop);
		GameObject internet = Build.Obj ("InternetRequired", shop);
		// The image starts fully transparent.
		Image internetImage = internet.Add<Image> (i => { i.sprite = Build.Sprite ("internetPlaceholder"); i.color = new Color (1, 1, 1, 0); });
		ShopInfoDownloader shopInfo = null;
		// Each item's lambda captures its own k from the Range. shopInfo is read at click time,
		// after it is assigned below.
		GameObject[] items = Enumerable.Range (1, 6).Select (k => {
			GameObject item = Button ("Item" + k, shop, () => shopInfo.ClickOnItem (k));
			item.Add<Image> (i => i.sprite = Build.Sprite ("itemPlaceholder"));
			return item;
		}).ToArray ();
		shopInfo = shop.Add<ShopInfoDownloader> (s => {
			s._alert = shopAlert; s._items = items; s._internet = internetImage; s._zov = zov;
			s._russian = Build.Tex ("internetRequiredRussian"); s._english = Build.Tex ("internetRequiredEnglish");
		});
		GameObject news = Build.Obj ("DailyNews");
		Alert newsAlert = AlertMarker ("DailyAlert", news);
		GameObject newsBar = Build.Obj ("Progression", news);
		daily = news.Add<DaylyTaskGenerator> (d => {
			d._menu = true;
			d._alert = newsAlert;
			d._progression = newsBar.transform;
			d._flyCost = Enumerable.Range (1, 18).ToArray ();
			d._fly = Enumerable.Range (1, 18).Select (k => Build.Sprite ("fly" + k)).ToArray ();
			d._flyLabel = Build.Obj ("FlyLabel", news).Add<Image> ();
			d._particle = Particles ("Particle", news);
			d._flyPogessionText = Label ("Progress", news);
			d._number = Label ("Number", news);
			d._shownPrize = Label ("Prize", news);
			d._zagolovok = Label ("Title", news);
			d._Za = Label ("For", news);
			d._poluchite = Label ("Get", news);
			d._adText1 = Label ("AdText1", news);
			d._adText2 = Label ("AdText2", news);
			d._adText3 = Label ("AdText3", news);
			d._lanlabex = Label ("Lanlabex", news);
			d._velnetec = Label ("Velnetec", news);
			d._quasavan = Label ("Quasavan", news);
			d._zenralix = Label ("Zenralix", news);
			d._dorrevo = Label ("Dorrevo", news);
			d._ur3 = Label ("Level3", news);
			d._ur9 = Label ("Level9", news);
			d._ur17 = Label ("Level17", news);
			d._uroven = Label ("Level", news);
			d._LBtexts = new[] { lockedText.GetComponent<InfiniteLBLockedTextScript> ()._texts [0] };
		});
		GameObject cards = Build.Obj ("KartinkaMenu");
		cards.Add<AudioSource> ();
		cards.Add<KartinkaMenu> (k => {
			k._show = false;
			k._gui = guiScript;
			k._root = root;
			k._tapki = shoes [0];
			k._tapkiMat = Build.Mat ("tapki");
			// The path follows the shoe hierarchy built above (Model, Body, Inner). If any of
			// those names change, Find returns null and this line throws.
			k._tapkiRends = new[] { shoes [0].transform.Find ("Model/Body/Inner").GetComponent<MeshRenderer> () };
			k._tapkiParticle = Particles ("TapkiParticle", cards);
			k._fadeBlack = Build.Tex ("fadeBlack");
			k._style = Build.Style ();
			k._nextST = Build.Style ("next");
			// Nine values each: speed factors from 0.3 down to 0.14, and labels 90 to 98, 60 to 76
			// and 80 to 96.
			k._skorostrPrizovihTapok = Enumerable.Range (0, 9).Select (j => 0.3f - 0.02f * j).ToArray ();
			k._labelSpeedPrizovihTapok = Enumerable.Range (0, 9).Select (j => 90 + j).ToArray ();
			k._labelSkorostrPrizovihTapok = Enumerable.Range (0, 9).Select (j => 60 + 2 * j).ToArray ();
			k._labelDestructPrizovihTapok = Enumerable.Range (0, 9).Select (j => 80 + 2 * j).ToArray ();
		});

		// What the main scripts are wired to.
		root.windowsHolder = houses;
		root.touchesManager = touches;
		root._gui = guiScript;
		root.levelCosts = levelCosts;
		root.windowsState = new int[13];
		root.nextGameFliesNum = new int[18];
		root._audio = Sound ("RootSound", houses);
		guiScript.root = root;
		guiScript._shelves = shelvesScript;
		guiScript._cornerFade = Build.Tex ("cornerFade");
		guiScript._askBack = Build.Tex ("askBack");
		guiScript._pointsTexture = Build.Tex ("points");
		guiScript._ChangeWayTexture = Build.Tex ("changeWay");
		guiScript._speedTexture = Build.Tex ("speed");
		guiScript._ChosenFlyBackTexture = Build.Tex ("chosenFlyBack");
		guiScript._TapokSpeedTexture = Build.Tex ("tapokSpeed");
		guiScript._TapokSkorostrelTexture = Build.Tex ("tapokReload");
		guiScript._TapokMassTexture = Build.Tex ("tapokMass");
		guiScript._polosa = Build.Tex ("polosa");
		guiScript._kubok = Build.Tex ("kubok");
		// Nineteen fly textures here, where the tasks, released flies and daily task get 18.
		guiScript._flyTextures = Enumerable.Range (1, 19).Select (k => Build.Tex ("fly" + k)).ToArray ();
		guiScript._nums = jarNumbers;
		guiScript._FliesForLevel = new int[18];
		guiScript._analiticsAskEng = "May we collect anonymous statistics to improve the game?";
		// Every task gets the finished jar-number array now, since the tasks were built before the
		// jars.
		foreach (TaskGenerator t in tasks) t._numbers = jarNumbers;
		shelvesScript.touchesManager = touches;
		shelvesScript._gui = guiScript;
		shelvesScript.slipper = slipper;
		shelvesScript.slipperSpeed = 60f;
		shelvesScript.camMoveTime = 1f;
		shelvesScript.gameModeNormal = modeNormal;
		shelvesScript.gameModeGlow = modeGlow;

		// The loading finish: materials handed to the street, shelves and boards one by one.
		Build.Obj ("TextureLoader").Add<TextureLoader> (t => {
			// Nineteen renderers and nineteen materials.
			t._objects = loaded.ToArray ();
			t._Mat = Enumerable.Range (1, 19).Select (i => Build.Mat ("menuMaterial" + i)).ToArray ();
		});
		Build.Obj ("UnityAnalytics").Add<UnityAnalyticsIntegration> ();
	}

	static Alert AlertMarker (string name, GameObject parent)
	{
		GameObject g = Build.Obj (name, parent);
		g.Shows ("alert", false);
		return g.Add<Alert> ();
	}

	/// <summary>A side shelf under its turned root at the screen's edge; the handle's local z
	/// (0.53, under a parent that undoes the root's scale) sets how far a swipe moves the shelf.</summary>
	static BokShelves SideShelf (string name, GameObject vpolka, string rootName, float x, float turn, string tag, GameObject touches, GUIScript gui)
	{
		GameObject root = Build.Obj (rootName, vpolka);
		// The world position is set here, not the local one. It puts the root at height 0.597 (the
		// pulled-down shelf's offset) and 0.5 in front of the camera, whatever Vpolka's own offset
		// is.
		root.transform.position = new Vector3 (x, 0.5970412f, -0.5f);
		root.transform.localRotation = Quaternion.Euler (0, 0, turn);
		root.transform.localScale = new Vector3 (100, 100, 100);
		GameObject shelf = Build.Obj (name, root);
		// The handle's parent scales by 0.01, which undoes the root's 100. The handle's local z of
		// 0.53 then adds 0.0053, cancelling the parent's -0.0053, so the handle ends at the
		// shelf's z 0.
		GameObject handleParent = Build.Obj ("HandleParent", shelf, 0, 0, -0.0053f);
		handleParent.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		Build.Obj ("Handle", handleParent, 0, 0, 0.53f).Tagged (tag).Box (0.3f, 0.1f, 0.02f);
		// The shelf reads its handle by the tag and takes the TouchesManager component from the
		// touches object.
		return shelf.Add<BokShelves> (b => { b._shelfTag = tag; b._gui = gui; b.TouchesManager = touches.GetComponent<TouchesManager> (); });
	}

	/// <summary>A leaderboard of six rows, each a name, a place and points.</summary>
	static LBScore[] Board (string name, GameObject parent, MeshRenderer locker)
	{
		GameObject board = Build.Obj (name, parent);
		// Six rows, each holding a Name, a Place and a Points label.
		LBScore[] rows = Enumerable.Range (0, 6).Select (r => {
			GameObject row = Build.Obj ("Row" + r, board);
			return row.Add<LBScore> (s => { s._playerName = Label ("Name", row); s._playerScore = Label ("Place", row); s._playerPoints = Label ("Points", row); });
		}).ToArray ();
		// Without a given locker, the board builds its own hidden lbLocker.
		board.Add<Leaderboard> (l => { l.leaderboardName = name; l.LeaderboardScores = rows; l._locker = locker ?? Build.Obj ("Locker", board).Shows ("lbLocker", false); });
		return rows;
	}

	/// <summary>The ad scene the loader goes through when an ad is due.</summary>
	static void AdLevel ()
	{
		// The ad scene's loader starts with _alfaGui at 0. _show is not set here, unlike the
		// menu's loader.
		FaderLoader loader = Build.Obj ("LOADER").Add<FaderLoader> (f => { f._splash = Build.Tex ("splash"); f._alfaGui = 0; });
		Build.Obj ("Statistic").Add<BadgeSystem> ();
		// The ad controller is handed this scene's loader and the offline ad texture.
		Build.Obj ("AdSceneController").Add<AdSceneController> (a => { a._loader = loader; a._AdScreen = Build.Tex ("adOffline"); });
	}
}
