/*
 * Spawns a random scratch mark where this wall is hit, plays a random hit sound and sends 25
 * points to the main camera. Fall only turns the collider off.
 */
using UnityEngine;

public class BorderScript : MonoBehaviour {
	public Transform[] _scratches;
	public AudioClip[] _shootSounds;
	private GameObject _camera;
	public bool _backWall;

	void Start () {
		
	}
	
	void Update () {
		
	}
	
	private void Scratch(Vector3 _pos){
		Transform _scratch = Instantiate(_scratches[UnityEngine.Random.Range(0, _scratches.Length)], _pos, transform.rotation) as Transform;
		_scratch.parent = transform;
		_scratch.localPosition = new Vector3(_scratch.localPosition.x, _scratch.localPosition.y, 300f);
		// Integer Random.Range excludes its maximum, so marks are 5 to 19 units square.
		int _size = UnityEngine.Random.Range(5,20);
		_scratch.localScale = new Vector3(_size, _size, 1f);
		_scratch.Rotate(new Vector3(0f, 0f, UnityEngine.Random.Range(-180,180)), Space.Self);
		if (_backWall){
			// Reparenting after placement keeps the position and scale already set against this
			// wall.
			_scratch.parent = GameObject.Find("stena 0-100").transform;
		}
		
		_scratch.renderer.enabled = true;
		if (_shootSounds.Length > 0){
			int _id = UnityEngine.Random.Range(0, _shootSounds.Length);
			audio.clip = _shootSounds[_id];
			audio.Play();
		}
		if (!_camera) _camera = GameObject.Find("Main Camera");
		_camera.SendMessage("IncreasePoints", 25);
	}
	
	public void Fall(){
		if (collider){
			collider.enabled = false;
		}
	}
}
