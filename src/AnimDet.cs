/*
 * A breakable scene piece that reacts to hits, drags linked pieces down with it, and scores
 * points. Shoot runs as a coroutine and is started by message or by Fall. It steps through two
 * kick clips and then a final hit, which detaches and drops the piece or, for explosive pieces,
 * hides it and removes its colliders. On that final hit it sends StrongKick and Shoot to every
 * unfallen piece in _release. Setup methods build collider copies, particles, dust, sounds and an
 * animated clone; FindCloneInAnim points _release at that clone. _fallen is read across instances
 * so that no piece falls twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimDet : MonoBehaviour {

	/// <summary>
	/// Hit strength still to remove: only StrongKick lowers it, and the final-hit branches of Shoot
	/// wait until it is at most 1.
	/// </summary>
	public int _shotCount;
	public Animation _animation;
	/// <summary>
	/// Chance in percent, tested against a roll of 1 to 100 in OnCollisionEnter.
	/// </summary>
	public int _destroyPrc;
	/// <summary>
	/// Pieces told to fall with this one. FindCloneInAnim replaces it and AddChildrenToRelease and
	/// AddDust append to it.
	/// </summary>
	public Transform[] _release;
	/// <summary>
	/// Explosive pieces are hidden and lose their colliders on the final hit, where other pieces
	/// are unparented and dropped.
	/// </summary>
	public bool _explosive;
	public ParticleSystem _spalsh;

	private bool _kick1;
	private bool _kick2;
	/// <summary>
	/// Other pieces read this through their _release arrays before chaining a fall, so it must be
	/// set before they are notified.
	/// </summary>
	private bool _fallen;
	
	/// <summary>
	/// Found by name on the first SendPoint and reused afterwards.
	/// </summary>
	private GameObject _camera;
	public PotopController _potop;
	public AudioClip _onShootSound;
	public AudioClip _onFallSound;
	// 2 pointa for catting down node
	public int _tPoint = 10;
	public int _fPoint = 50;
	// max height fokr dret, that will be kill nodes
	public int _critHeight = -500; 
	// masa kotoroi obladaut nodi
	private int _massa = 1; 


	void Start(){
		// Falls back to the Animation on this object when none was assigned.
		if (!_animation && animation){
			_animation = animation;
		}
	}

	//   vistrel 
	// S pervogo popadaniya animaciya vibrosa
	// V posleduushie atklonyaet
	// V 2 poslednego srubaet

	IEnumerator Shoot(Vector3 _source){
		// _source is the shooter position, or Vector3.zero when the hit is chained from another
		// piece or from Fall.
		if (audio != null && _onShootSound != null){
			audio.clip = _onShootSound;
			audio.Play();
		}
		if (_animation){ // esli est animaciya
			// The first hit plays "Take 001" and the second "Take 0010". Later hits replay "Take
			// 0010" until _shotCount drops to 1 or less, and each of them awards _tPoint.
			if (!_kick1){
				_animation.CrossFade("Take 001");
				_kick1 = true;
				SendPoint(_tPoint);
			}else if (!_kick2 && _kick1){
				_animation.CrossFade("Take 0010");
				_kick2 = true;
				SendPoint(_tPoint);
			}else if (_kick2 && _kick1 && _shotCount > 1){
				_animation.CrossFade("Take 0010");
				SendPoint(_tPoint);
			}else if (_kick2 && _kick1 && _shotCount <= 1){
				if (_animation.isPlaying){
					_animation.Stop();
				}
				if (!_fallen){
					// FindCloneInAnim turns this renderer off while the clone animates, so it is
					// shown again when the piece itself comes down.
					if (renderer){
						renderer.enabled = true;
					}
					// if object is explosive
					if (_explosive){
						if (_spalsh){
							// Unparenting the splash lets it keep playing in place after this
							// piece is hidden or moves away.
							_spalsh.transform.parent = null;
							_spalsh.Play();
						}

						if (audio != null && _onFallSound != null){
							audio.clip = _onFallSound;
							audio.Play();
						}

						if (renderer){
							renderer.enabled = false;
						}
						if (collider){
							collider.enabled = false;
						}
						// Only children named "coll", the collider copies made by GetPhisics, are
						// switched off.
						for (int i = 0; i < transform.childCount; i++) {
							if (transform.GetChild(i).gameObject.name == "coll"){
							transform.GetChild(i).collider.enabled = false;
							}
						}
					}else{
						transform.parent = null;
					}
					// Setting this first means a released piece that lists this one back in its
					// own _release sees it as fallen and does not send Shoot back.
					_fallen = true;
					for (int _i = 0; _i < _release.Length; _i++){
					// esli osvoboshdaemiy molekularniy uzel ne yavlyaetsa upavshim
					if (!((AnimDet)_release[_i].GetComponent("AnimDet"))._fallen){
						// posilaem komandu padat
						_release[_i].gameObject.SendMessage("StrongKick", 30);
						_release[_i].gameObject.SendMessage("Shoot", Vector3.zero);
					}
					}
					SendPoint(_fPoint);
				}
				// Unlike the _fallen block, this part and the wait below run on every final-branch
				// hit, even after the piece has fallen.
				if (rigidbody){
					rigidbody.isKinematic = false;
				}
				_fallen = true;
				if (_potop){
					_potop.PipeCount(gameObject.name);
				}
				// Zero marks a chain-released hit with no shooter position, so no push is applied.
				// A direct hit pushes the piece away from the shot point, for example 2 units away
				// with _massa 8 gives an impulse of 1600. An explosive piece has no rigidbody to push.
				if (_source != Vector3.zero && rigidbody){
					rigidbody.AddForce((transform.position - _source) * _massa * 100, 
					                   ForceMode.Impulse);
					rigidbody.AddTorque(10000000f, 10000000f, 10000000f, ForceMode.Acceleration);
				}
				// After 15 seconds the piece is made kinematic again and put to sleep, which stops
				// it moving.
				yield return new WaitForSeconds(15);
				if (rigidbody){
					rigidbody.isKinematic = true;
					rigidbody.Sleep();
				}
			}
		}else{
			// esi net animacii dla svyazey
			if (_shotCount <= 1){
				// Without an animation, a hit is final once _shotCount is at most 1, and any
				// higher count only scores _tPoint.
				if (!_fallen){
				if (renderer){
					renderer.enabled = true;
				}
				if (_explosive){
					if (_spalsh){
						_spalsh.transform.parent = null;
						_spalsh.Play();
					}
					if (audio != null && _onFallSound != null){
						audio.clip = _onFallSound;
						audio.Play();
					}

					if (renderer){
						renderer.enabled = false;
					}
					if (collider){
						collider.enabled = false;
					}
					for (int i = 0; i < transform.childCount; i++) {
						if (transform.GetChild(i).gameObject.name == "coll"){
							transform.GetChild(i).collider.enabled = false;
						}
					}
				}else{
					transform.parent = null;
				}
				_fallen = true;
				if (_potop){
					_potop.PipeCount(gameObject.name);
				}
				for (int _i = 0; _i < _release.Length; _i++){
					if (!((AnimDet)_release[_i].GetComponent("AnimDet"))._fallen){
						_release[_i].gameObject.SendMessage("StrongKick", 30);
						_release[_i].gameObject.SendMessage("Shoot", Vector3.zero);
					}
				}
				SendPoint(_fPoint);
				}
				// Explosive pieces are left alone here because BecomeExplosive removed their
				// rigidbody.
				if (!_explosive){
					// yesli nodi ne svyazani
					rigidbody.isKinematic = false;
					if (_source != Vector3.zero){
						rigidbody.AddForce((transform.position - _source) * _massa * 100, 
						                   ForceMode.Impulse);
						rigidbody.AddTorque(10000000f, 10000000f, 10000000f, ForceMode.Acceleration);
					}
					yield return new WaitForSeconds(15);
					rigidbody.isKinematic = true;
					rigidbody.Sleep();
				}
			}
			// juct do bitt
			else{
				SendPoint(_tPoint);
			}
		}
	
	}

	/// <summary>
	/// Scales the push in Shoot. Fall sets it to 8 before breaking a hidden piece.
	/// </summary>
	void SetMassa(int _newMassa){
		_massa = _newMassa;
	}

	void OnCollisionEnter(Collision _other){
		// Only pieces that have dropped below _critHeight can shatter when they collide.
		if (transform.position.y < _critHeight){
			// Integer Random.Range excludes its upper bound, so the roll is 1 to 100. With
			// _destroyPrc 30, rolls 1 to 30 destroy the piece, a 30 percent chance.
			int _roll = Random.Range(1, 101);
			if (_roll <= _destroyPrc){
				if (_spalsh){
					_spalsh.transform.parent = null;
					_spalsh.Play();
				}

				if (audio != null && _onFallSound != null){
					audio.clip = _onFallSound;
					audio.Play();
				}
				if (renderer){
					renderer.enabled = false;
				}
				if (collider){
					collider.enabled = false;
				}
				foreach (Transform _child in transform) {
					if (_child.collider){
						_child.collider.enabled = false;
					}
				}
				// Shattering scores twice the normal fall points.
				SendPoint(_fPoint*2);
			}
		}
	}

	/// <summary>
	/// Points go to the "Main Camera" object as an IncreasePoints message.
	/// </summary>
	void SendPoint(int _points){
		if (!_camera){
			_camera = GameObject.Find("Main Camera");
		}
		_camera.SendMessage("IncreasePoints", _points);
	}

	/// <summary>
	/// If the renderer is visible, the piece drops under physics for 6 seconds and passes Fall on
	/// to _release. A hidden or renderer-less piece is instead broken through StrongKick, SetMassa
	/// and Shoot.
	/// </summary>
	IEnumerator Fall(){
		if (!_fallen){ // esli iilustraciya ne ypala
			if (renderer){
				if (renderer.enabled){
					// esli ege ne opala
					transform.parent = null;
					_fallen = true;
					for (int _i = 0; _i < _release.Length; _i++){
						// Fall is sent to every entry whatever its state, and each receiver's own
						// _fallen check stops repeats.
						_release[_i].gameObject.SendMessage("Fall", Vector3.zero);
					}
					rigidbody.isKinematic = false;
					yield return new WaitForSeconds(6);
					rigidbody.isKinematic = true;
					rigidbody.Sleep();
					_fallen = true;
				}else{
					StrongKick(30);
					SetMassa(8);
					StartCoroutine("Shoot", Vector3.zero);
				}
			}else{
				StrongKick(30);
				SetMassa(8);
				StartCoroutine("Shoot", Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Subtracts _power from _shotCount. Fall and chained releases call it with 30.
	/// </summary>
	void StrongKick(int _power){
		_shotCount -= _power;
		// _power over 10 counts as the first kick, and _power over 20 also counts as the second one and
		// sets _shotCount to 1, so the next Shoot runs the final-hit branch.
		if (_power > 10){ // esli popadanie v 10 raz sil4nee
			_kick1 = true;
		}
		if (_power > 20){ // esli popadanie bolee sil4nogo urovnya (molot)
			_kick2 = true;
			_shotCount = 1;
		}
	}

	// V qvisimosti ot situacii noda delaem neobh-imie nastroyki
	public void MakeAnimated(){
	// nyjno tolko glavnoy nodi delat inimacionoy!!
	if (animation){
		// zaplniaem spisok tex nodov u kotorih est1 renderer
		List<Transform> _renderChildren = new List<Transform>();
		// Rendered children are collected before cloning, so the list holds only the originals.
		for (int _i = 0; _i < transform.childCount; _i++) {
			if (transform.GetChild(_i).renderer){
				_renderChildren.Add(transform.GetChild(_i));
			}
		}
		
		// inicializiruem animu
		GameObject _anim = Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
			// The clone of this whole object first sits at the scene root.
			_anim.transform.parent = null;
		
			if (transform.parent){
				// esli est1 roditel
				GameObject _axisTemplate = new GameObject("axis");
				// The "axis" object takes the parent's pose with unit scale, then moves under this
				// object, and the clone hangs under it with this object's local scale.
				GameObject axis = Instantiate(_axisTemplate,transform.parent.position,
				                      transform.parent.rotation) as GameObject;
				DestroyImmediate(_axisTemplate);
				axis.transform.parent = transform.parent;
				axis.transform.localScale = Vector3.one;
				axis.transform.parent = transform;
				_anim.transform.parent = axis.transform;
				// sravnivaem mashtab tartgeta s mashtabom tekujego ob'ekta
				_anim.transform.localScale = transform.localScale;
			}
		
		// From here on this piece drives the clone's Animation, and its rendered children receive
		// the same one through MakeAnimatedChild.
		_animation = _anim.animation;
		
		List<Transform> _build = new List<Transform>();
		// DestroyImmediate removes a child at once, so _i-- rechecks the same index. With children
		// a, b and c where b has no renderer, b is destroyed at index 1, c moves into index 1, and
		// it is checked next.
		for (int _i = 0; _i < _anim.transform.childCount; _i++) {
			if (_anim.transform.GetChild(_i).renderer){
				_build.Add(_anim.transform.GetChild(_i));
				}else{
					DestroyImmediate(_anim.transform.GetChild(_i).gameObject);
					_i--;
				}
			}
		// Each original rendered child, and through recursion its own rendered children, is tied
		// to the clone's Animation and looks up its copy.
		foreach (Transform _child in _renderChildren){
			AnimDet _m = _child.GetComponent("AnimDet") as AnimDet;
			_m.MakeAnimatedChild(_animation);
			_m.FindCloneInAnim();
			Debug.Log(_m.gameObject.name);
		}
		
		// The top piece looks up its own clone last, after its children.
		FindCloneInAnim();
	}else{
		Debug.Log( gameObject.name + " is not animated!");
	}
}

	/// <summary>
	/// Recursively hands the top-level Animation down through rendered children, and each one then
	/// looks up its copy in the clone.
	/// </summary>
	public void MakeAnimatedChild(Animation _anim){

		// zaplniaem spisok nodov kotorie renderianyut
		_animation = _anim;
		List<Transform> _build = new List<Transform>();
		
		for (int _i = 0; _i < transform.childCount; _i++) {
			if (transform.GetChild(_i).renderer){
				_build.Add(transform.GetChild(_i));
			}
		}
		foreach (Transform _child in _build){
			AnimDet _m = _child.GetComponent("AnimDet") as AnimDet;
			_m.MakeAnimatedChild(_animation);
			_m.FindCloneInAnim();
		}
	}

	/// <summary>
	/// _kind 1 to 5 picks the particle prefab, and any other value leaves _spalsh unchanged. Kinds
	/// 1, 3 and 4 also tint the first child with _childColor.
	/// </summary>
	public void GetParticle(int _kind, Color _color, Color _childColor){
		GameObject _particle;
		switch(_kind){
		case 1:
			_particle = Instantiate(Resources.Load("Particle/greenbutP"), transform.position, transform.rotation) as GameObject;
			_particle.transform.parent = transform;
			_particle.particleSystem.startColor = _color;
			if (_particle.transform.GetChild(0) != null)
				_particle.transform.GetChild(0).particleSystem.startColor = _childColor;
			// This instance is what plays on the final hit or when the piece shatters.
			_spalsh = _particle.particleSystem;
			break;
		case 2:
			_particle = Instantiate(Resources.Load("Particle/tomatoP"), transform.position, transform.rotation) as GameObject;
			_particle.transform.parent = transform;
			_particle.particleSystem.startColor = _color;
			_spalsh = _particle.particleSystem;
			break;
		case 3:
			_particle = Instantiate(Resources.Load("Particle/mukaP"), transform.position, transform.rotation) as GameObject;
			_particle.transform.parent = transform;
			_particle.particleSystem.startColor = _color;
			if (_particle.transform.GetChild(0) != null)
				_particle.transform.GetChild(0).particleSystem.startColor = _childColor;
			_spalsh = _particle.particleSystem;
			break;
		case 4:
			_particle = Instantiate(Resources.Load("Particle/Cortopel"), transform.position, transform.rotation) as GameObject;
			_particle.transform.parent = transform;
			_particle.particleSystem.startColor = _color;
			if (_particle.transform.GetChild(0) != null)
				_particle.transform.GetChild(0).particleSystem.startColor = _childColor;
			_spalsh = _particle.particleSystem;
			break;
		case 5:
			_particle = Instantiate(Resources.Load("Particle/wighttar"), transform.position, transform.rotation) as GameObject;
			_particle.transform.parent = transform;
			_particle.particleSystem.startColor = _color;
			_spalsh = _particle.particleSystem;
			break;
		}
	}

	/// <summary>
	/// Recurses into every child that has an AnimDet. DestroyImmediate removes the components in
	/// the same frame, so the checks in Shoot already see them gone.
	/// </summary>
	public void BecomeExplosive(){
		_explosive = true;
		if (rigidbody){
			DestroyImmediate(rigidbody);
		}
		if (collider){
			DestroyImmediate(collider);
		}
		for (int _i = 0; _i < transform.childCount; _i++) {
			AnimDet _sam = transform.GetChild(_i).gameObject.GetComponent("AnimDet") as AnimDet;
			if (_sam){
				_sam.BecomeExplosive();
			}
		}
	}

	/// <summary>
	/// Makes a child named "coll" that copies this object and is stripped down to a collider plus
	/// ChildCollider. _collType 1 to 4 picks the shape unless the copy already has a collider.
	/// </summary>
	public void GetPhisics(int _collType){
		GameObject _coll = Instantiate(gameObject, transform.position, transform.rotation) as GameObject;
		_coll.transform.parent = transform;
		_coll.name = "coll";
		List<Transform> _child = new List<Transform>();
		// Children are listed first and destroyed afterwards, because destroying inside the index
		// loop would shift the indices.
		for (int _i = 0; _i < _coll.transform.childCount; _i++) {
			_child.Add(_coll.transform.GetChild(_i));
		}
		foreach (Transform _sonOf in _child){
			DestroyImmediate(_sonOf.gameObject);
		}
		if (!_coll.collider){

			switch (_collType){
			case 1:
				_coll.AddComponent("BoxCollider");
				break;
			case 2:
				_coll.AddComponent("SphereCollider");
				break;
			case 3:
				_coll.AddComponent("CapsuleCollider");
				break;
			case 4:
				_coll.AddComponent("MeshCollider");
				break;
			}
		}else{
			Debug.Log ("The existing collider is used");
		}
		ChildCollider _chldColl = _coll.AddComponent("ChildCollider") as ChildCollider;
		if (_coll.rigidbody){
			DestroyImmediate(_coll.rigidbody);
		}
		if (_coll.renderer){
			DestroyImmediate(_coll.renderer);
		}
		if (_coll.animation){
			DestroyImmediate(_coll.animation);
		}
		MeshFilter _meshFilter = _coll.GetComponent("MeshFilter") as MeshFilter;
		if (_meshFilter){
			DestroyImmediate(_meshFilter);
		}
		AnimDet _self = _coll.GetComponent("AnimDet") as AnimDet;
		if (_self){
			DestroyImmediate(_self);
		}
		// Unit local scale keeps the copy the same size as this object, which is now its parent.
		_coll.transform.localScale = Vector3.one;
	
		// Adds a kinematic rigidbody of mass 200 if there is none, and Shoot and Fall switch it to
		// dynamic.
		if (!rigidbody){
			Rigidbody _rig= gameObject.AddComponent("Rigidbody") as Rigidbody;
			_rig.isKinematic = true;
			_rig.angularDrag = 0.05f;
			_rig.useGravity = true;
			_rig.mass = 200f;
			_rig.drag = 0f;
		}
	}

	public void FindCloneInAnim(){
		AnimDet _owner = gameObject.GetComponent("AnimDet") as AnimDet;
		// This is the first-level case: if the clone carries this object's name, with or without
		// "(Clone)", the clone itself is the only piece released.
		if (_owner._animation){
			// esli est animaciya 1 urovnya
			if (_owner._animation.gameObject.name == gameObject.name || _owner._animation.gameObject.name == gameObject.name+"(Clone)"){	
				_release = new Transform[1];
				_release[0] = _owner._animation.transform;
				if (renderer){
					renderer.enabled = false;
				}
				if (animation){
					DestroyImmediate(animation);
				}
				AnimDet _clone = _release[0].GetComponent("AnimDet") as AnimDet;
				_clone.BecomeExplosive();
				_clone._fPoint = 0;
				_clone._tPoint = 0;
				return;
			}
		}
		// Otherwise the search goes up to three ancestors for a piece that holds an animation.
		if (!_owner._animation &&transform.parent){
			// esli est animaciya 2 urovnya
			_owner = transform.parent.gameObject.GetComponent("AnimDet") as AnimDet;
		}
		if (!_owner._animation && transform.parent.parent){
			// 3 urovnya
			_owner = transform.parent.parent.gameObject.GetComponent("AnimDet") as AnimDet;
		}
		if (!_owner._animation && transform.parent.parent.parent){
			// 4 urovnya
			_owner = transform.parent.parent.parent.gameObject.GetComponent("AnimDet") as AnimDet;
		}
		if (_owner._animation){
		// The clone is searched by name, with or without "(Clone)", among its children, then
		// grandchildren, then great-grandchildren.
		Transform find = _owner._animation.transform.FindChild(gameObject.name);
		if (find == null){
			find = _owner._animation.transform.FindChild(gameObject.name+"(Clone)");
			}
			if (find == null){
				for (int i = 0; i < _owner._animation.transform.childCount; i++) {
					find = _owner._animation.transform.GetChild(i).FindChild(gameObject.name);
					if (find == null){
						find = _owner._animation.transform.GetChild(i).FindChild(gameObject.name+"(Clone)");
					}
					if (find != null){
						_release = new Transform[1];
						_release[0] = find;
						break;
					}
					for (int u = 0; u < _owner._animation.transform.GetChild(i).childCount; u++) {
						find = _owner._animation.transform.GetChild(i).GetChild(u).FindChild(gameObject.name);
						if (find == null){
							find = _owner._animation.transform.GetChild(i).GetChild(u).FindChild(gameObject.name+"(Clone)");
						}
						if (find != null){
							_release = new Transform[1];
							_release[0] = find;
							break;
						}
					}
				}
			}else{
				_release = new Transform[1];
				_release[0] = find;
			}
		// The original is hidden and loses its Animation. The clone found becomes explosive with
		// zero points, so releasing it adds no score.
		if (renderer){
			renderer.enabled = false;
		}
		if (animation){
			DestroyImmediate(animation);
		}
		AnimDet _clone = _release[0].GetComponent("AnimDet") as AnimDet;
		_clone.BecomeExplosive();
		_clone._fPoint = 0;
		_clone._tPoint = 0;
		}else{
			Debug.Log("Didn't find animation source object to explore");
		}
	}

	/// <summary>
	/// Appends all children except the "coll" and "axis" helpers. It counts them first to size the
	/// array, so with one released piece and children a, coll and b, the new length is 3.
	/// </summary>
	public void AddChildrenToRelease(){
		int _count = 0;
		for (int i = 0; i < transform.childCount; i++) {
			if  (transform.GetChild(i).gameObject.name != "coll" 
			     && transform.GetChild(i).gameObject.name != "axis"
			     && transform.GetChild(i).gameObject.name != "axis(Clone)"){
				_count++;
			}
		}
		Transform[] _new = new Transform[_release.Length+_count];
		for (int i = 0; i < _release.Length; i++) {
			_new[i] = _release[i];
		}
		for (int i = 0; i < transform.childCount; i++) {
			if  (transform.GetChild(i).gameObject.name != "coll" 
			     && transform.GetChild(i).gameObject.name != "axis"
			     && transform.GetChild(i).gameObject.name != "axis(Clone)"){
				for (int u = 0; u < _new.Length; u++) {
					// Each child takes the first empty slot, which comes after the copied entries.
					if (_new[u] == null){
						_new[u] = transform.GetChild(i);
						break;
					}
				}
			}
		}
		_release = new Transform[_new.Length];
		for (int i = 0; i < _new.Length; i++) {
			_release[i] = _new[i];
		}
	}

	/// <summary>
	/// Case 1 or 2 picks the dust prefab. Its first child is tinted, and for case 2 that child's
	/// first child is tinted as well.
	/// </summary>
	public void AddDust(int _case, Color _p){
		GameObject _dust = gameObject;
		switch (_case){
		case 1: // puff 1
			_dust = Instantiate(Resources.Load("Particle/PilnoeOblako"), transform.position, transform.rotation) as GameObject;
			break;
		case 2: // puff 2
			_dust = Instantiate(Resources.Load("Particle/PilnoeOblakoiOskolkov"), transform.position, transform.rotation) as GameObject;
			break;
		default:
			Debug.Log("AddDust has unproper argument");
			break;
		}
		_dust.transform.parent = transform;
		if (_dust.transform.GetChild(0) != null){
			_dust.transform.GetChild(0).particleSystem.startColor = _p;
			if (_case == 2){
			_dust.transform.GetChild(0).GetChild(0).particleSystem.startColor = _p;
			}
		}
		// The dust is added one slot past the end of _release, so it is released along with the
		// linked pieces.
		Transform[] tmp = new Transform[_release.Length+1];
		for (int i = 0; i < _release.Length; i++) {
			tmp[i] = _release[i];
		}
		tmp[_release.Length] = _dust.transform;
		_release = new Transform[tmp.Length];
		for (int i = 0; i < tmp.Length; i++) {
			_release[i] = tmp[i];
		}
	}

	/// <summary>
	/// Sets up an AudioSource with no doppler effect, linear rolloff to 50000 and no play on awake.
	/// It then fills the empty fall or shoot clip slot from "Audio/Sounds/" plus _resourcePath plus
	/// a number from 1 to _finish minus 1.
	/// </summary>
	public void GetSoundEffect(string _resourcePath, bool _soundFallMode, int _finish){
		if (!gameObject.audio){
			gameObject.AddComponent("AudioSource");
		}
		audio.dopplerLevel = 0; // no calculation of the effects
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.maxDistance = 50000;
		audio.playOnAwake = false;
		int _tries = 0;
		if (_soundFallMode){
			while(_onFallSound == null){
				int _random = Random.Range(1, _finish);
				_onFallSound = Resources.Load("Audio/Sounds/"+_resourcePath+_random) as AudioClip;
				_tries++;
				// The loop gives up after 101 loads and leaves the clip null.
				if (_tries > 100){
					Debug.Log (gameObject.name+" cicle overload");
					break;
				}
			}
		}else{
			while(_onShootSound == null){
				int _random = Random.Range(1, _finish);
				_onShootSound = Resources.Load("Audio/Sounds/"+_resourcePath+_random) as AudioClip;
				_tries++;
				if (_tries > 100){
					Debug.Log (gameObject.name+" cicle overload");
					break;
				}
			}
		}
	}
}
