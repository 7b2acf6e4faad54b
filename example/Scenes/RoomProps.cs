// The rooms' props: the back wall's picture "stena 0-100" (the back wall's scratches move under it),
// destructible props set up by AnimDet's setup calls as the editor left them (an animated shelf with
// a linked jar and dust, an explosive vase, a plain picture), the policeman whose clip whistles, a
// dust cloud, and the events of the game-over clip that drop them; room 2 adds the flood (pipes,
// jets, the puddle prefab, "mut") and the bather, room 3 the guide, the door and the bucket.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A visible piece of a prop: a unit box scaled to its size.</summary>
	static AnimDet Piece (string name, GameObject parent, float x, float y, float z, float sx, float sy, float sz, int shots)
	{
		GameObject g = Build.Obj (name, parent, x, y, z);
		g.transform.localScale = new Vector3 (sx, sy, sz);
		g.Shows (name);
		return g.Add<AnimDet> (d => d._shotCount = shots);
	}

	/// <summary>A blank particle prefab under Resources' "Particle/" path, with particle children nested that deep.</summary>
	static void Particles (string name, int depth)
	{
		GameObject root = Engine.MakePrefab (Build.Obj (name));
		root.Add<ParticleSystem> ();
		for (GameObject g = root; depth > 0; depth--) (g = Build.Obj ("part", g)).Add<ParticleSystem> ();
		Resources.Register ("Particle/" + name, root);
	}

	static partial void RoomProps (int number, CameraScr cam)
	{
		Particles ("tomatoP", 0);
		Particles ("mukaP", 1);
		GameObject dust = Engine.MakePrefab (Build.Obj ("PilnoeOblako"));
		ParticleSystem puff = Build.Obj ("part", dust).Add<ParticleSystem> ();
		dust.Add<AnimDet> (d => { d._explosive = true; d._tPoint = 0; d._fPoint = 0; d._spalsh = puff; });
		Resources.Register ("Particle/PilnoeOblako", dust);
		foreach (string sound in new[] { "udar1", "steklo1", "steklo2" }) Resources.Register ("Audio/Sounds/" + sound, Build.Sound (sound));

		// The back wall's scratches go under its picture, which the game-over clip tips (Stena,
		// Stena2) with its dust (GMParticle); the policeman's clip whistles; the dust cloud falls (Vsyo).
		cam._fall [0].GetComponent<BorderScript> ()._backWall = true;
		GameObject stena = Build.Obj ("stena 0-100", null, 0, 0, -300);
		stena.Shows ("stena");
		stena.Anim (2f, "Take 001", "Take 0010").playAutomatically = false;
		stena.Add<ParticleSystem> ();
		GameObject police = Build.Obj ("milicioner", null, -500, -300, 100);
		police.Shows ("milicioner");
		Animation whistle = police.Anim (2f, "Take 001");
		whistle.playAutomatically = false;
		whistle.clip.AddEvent (new AnimationEvent { time = 0.5f, functionName = "AskCameraToSvist" });
		police.Add<MilSvistAnimEvent> ();
		GameObject cloud = Build.Obj ("pyl", null, 0, -450, 0);
		cloud.Add<ParticleSystem> ();
		cloud.Add<GOParticle> ();

		// A shelf that shakes on its first hits and falls on the last, with a jar that falls with it
		// and breaks on the floor (AAABorder4), and a dust puff; an explosive vase; a plain picture.
		// The setup calls run in the editor's order: the animated copy first (so it has no
		// colliders), the release list before the dust and particles (so only pieces are in it).
		AnimDet shelf = Piece ("polka", null, -250, -250, -150, 300, 40, 100, 4);
		shelf.gameObject.Anim (1f, "Take 001", "Take 0010").playAutomatically = false;
		AnimDet jar = Piece ("banka", shelf.gameObject, 0.35f, 1.3f, -0.3f, 0.2f, 1.5f, 0.6f, 2);
		jar._critHeight = -400;
		jar._destroyPrc = 100;
		shelf.MakeAnimated ();
		shelf.GetPhisics (1);
		jar.GetPhisics (1);
		shelf.AddChildrenToRelease ();
		shelf.AddDust (1, Color.white);
		shelf.GetSoundEffect ("udar", false, 2);
		jar.GetParticle (2, Color.yellow, Color.yellow);
		jar.GetSoundEffect ("steklo", true, 3);
		AnimDet vase = Piece ("vaza", null, 250, -300, -150, 60, 100, 60, 3);
		vase.GetPhisics (2);
		vase.BecomeExplosive ();
		vase.GetParticle (3, Color.white, Color.yellow);
		vase.GetSoundEffect ("steklo", true, 3);
		AnimDet picture = Piece ("kartina", null, -300, 150, -200, 150, 100, 10, 2);
		picture.GetPhisics (1);

		// The game-over clip tips the back wall (Stena, Stena2) with its dust (GMParticle on and off),
		// brings the policeman (Stena) and drops the dust cloud and the picture (Vsyo).
		System.Collections.Generic.List<Transform> fall = new System.Collections.Generic.List<Transform> (cam._fall);
		fall.AddRange (new[] { stena.transform, police.transform, cloud.transform, picture.transform });
		AnimationClip gameOver = cam.animation ["GMscene_" + number].clip;
		System.Action<float, string, int> on = (time, function, i) => gameOver.AddEvent (new AnimationEvent { time = time, functionName = function, intParameter = i });
		on (0.5f, "Stena", 5);
		on (1f, "Stena", 6);
		on (1f, "GMParticle", 5);
		on (1.5f, "Vsyo", 7);
		on (1.5f, "Vsyo", 8);
		on (3f, "Stena2", 5);
		on (5f, "GMParticle", 5);

		if (number == 2) {
			// Pipes that flood the room as they fall, one jet after another; the puddle grows, takes
			// "mut" and rises; the bather, dropped by the game-over clip, floats up with it.
			GameObject puddle = Engine.MakePrefab (Build.Obj ("LugaPotopa"));
			puddle.Shows ("voda");
			puddle.Add<LugaPotopa> ();
			Resources.Register ("LugaPotopa", puddle);
			Build.Obj ("mut", null, 0, -480, 0).Shows ("mut");
			GameObject potop = Build.Obj ("potop", null, -200, 150, -150).Tagged ("potop");
			AnimDet[] pipes = new AnimDet[2];
			ParticleSystem[] jets = new ParticleSystem[2];
			for (int i = 0; i < 2; i++) {
				pipes [i] = Piece ("truba" + (i + 1), null, -200, 300 - 100 * i, -150, 200, 30, 30, 1);
				pipes [i].GetPhisics (3);
				GameObject jet = Build.Obj ("struya" + (i + 1), potop, 0, 100 - 100 * i, 0);
				jets [i] = jet.Add<ParticleSystem> ();
				jet.Add<AudioSource> (a => a.clip = Build.Sound ("water"));
			}
			PotopController flood = potop.Add<PotopController> (p => { p._pipes = pipes; p._particles = jets; });
			foreach (AnimDet pipe in pipes) pipe._potop = flood;
			GameObject bath = Build.Obj ("vanna", null, 0, -380, -100);
			bath.Shows ("vanna");
			GameObject bather = Build.Obj ("DamaVVannoy", bath);
			bather.Shows ("dama");
			bather.Anim (30f, "Padenie", "Plavanie").playAutomatically = false;
			bather.Add<DamaVVannoy> (d => {
				d._brizgi = Build.Obj ("brizgi", bather).Add<ParticleSystem> ();
				d._puziri = Build.Obj ("puziri", bather).Add<ParticleSystem> ();
			});
			fall.Add (bather.transform);
			on (2f, "Vsyo", 9);
		}
		if (number == 3) {
			// The guide falls in at game over, walks to the door (which falls) and can be knocked
			// down; a bucket pours on him when hit.
			AnimDet door = Piece ("dver", null, 450, -300, -250, 150, 300, 20, 1);
			door.GetPhisics (1);
			GameObject guide = Build.Obj ("Alkanya", null, 100, -330, -50);
			guide.Shows ("alkanya");
			guide.Box (100, 200, 60).enabled = false;
			guide.Anim (1.5f, "Take 001", "Take 0011").playAutomatically = false;
			guide.Anim (30f, "Take 0010", "Take 0012");
			guide.Add<AudioSource> (a => a.clip = Build.Sound ("udar"));
			guide.Add<AlkanyaWGostinoy> (a => {
				a._toDoorX = AnimationCurve.EaseInOut (0, 100, 2, 400);
				a._dver = door.gameObject;
				a._iscri = Build.Obj ("iscri", guide).Add<ParticleSystem> ();
			});
			GameObject bucket = Build.Obj ("vedro", null, -350, 280, -150);
			bucket.Shows ("vedro");
			bucket.Box (80, 80, 80);
			bucket.Anim (1f, "Take 001").playAutomatically = false;
			bucket.Add<AudioSource> (a => a.clip = Build.Sound ("voda"));
			bucket.Add<AnimDetExtention> (e => e._animation = bucket.animation);
			fall.Add (guide.transform);
			on (2f, "Vsyo", 9);
		}
		cam._fall = fall.ToArray ();
	}
}
