/*
 * Moves a thrown object from the launcher toward a target, spins it, makes it drop once it is far
 * enough past the launcher, and applies damage on contact. Fly starts a throw by setting _used and
 * _move. Update moves the object only while _used is true. A three-second timeout or a collision
 * ends the throw by clearing _used, and Update then parks the object far off-screen. _destruct
 * counts the hits left in a throw, and DestReload restores it to _StartDestruct.
 */
using System.Collections;
using UnityEngine;

public class Tapok : MonoBehaviour
{
	public int _speed = 1;
	public int _massa = 1;
	public int _destruct = 1;
	public bool _used;
	public bool _udar;
	
	public ParticleSystem _pil;
	private Vector3 _rot = Vector3.zero;
	private Vector3 _move = Vector3.zero;
	private float _grav;
	private Transform _launcer1;
	private bool _inair = true;
	public int _StartDestruct = 1;
	public int _rotCoeff = 10;
	private string _collisionObjName = string.Empty;
	
	private void Start ()
	{
		// Spin speeds scale with _rotCoeff: with 10, the X spin is 500 to 1200 degrees per second.
		_rot = new Vector3(Random.Range(_rotCoeff*50f,_rotCoeff*120f),Random.Range(_rotCoeff*-30f,_rotCoeff*30f),Random.Range(_rotCoeff*-30f,_rotCoeff*30f));
		_launcer1 = GameObject.Find("Launcer").transform;
	}
	
	private void Update ()
	{
		if(!_used)
		{
			// An unused object is held at z = -3000 so it stays out of view until the next Fly.
			transform.position = new Vector3(0,0,-3000);
		}
		if(_used)
		{
			// _move is the full launcher-to-target offset, so at _speed 5 the object covers 1.5
			// times that offset per second.
			transform.position += _move * Time.deltaTime * (1f + _speed / 10f);
			
			if(_inair)
			{
				transform.Rotate(_rot * Time.deltaTime);
			}
			if(transform.position.z < _launcer1.position.z - 600f)
			{
				// _grav grows by 15 per second, but it is added to the position every frame
				// without deltaTime, so the drop speeds up and depends on frame rate.
				_grav += 15f * Time.deltaTime;
				transform.position += Vector3.down * _grav;
			}
		}

	}
	
	private IEnumerator Fly(Vector3 _target)
	{
		_collisionObjName = string.Empty;
		_grav = 0f;
		_used = true;
		Transform _launcer = GameObject.Find("Launcer").transform;
		transform.position = _launcer.position;
		// _move is measured from the launcher's position, which the line above has just copied.
		_move = _target - transform.position;

		yield return new WaitForSeconds(3f);
		
		_used = false;
		_inair = true;
		_udar = false;
		_collisionObjName = string.Empty;
		StopCoroutine("Fly");
	}
	
	private void OnTriggerEnter(Collider other)
	{
		// Skipping the object whose child was hit last prevents one contact from counting twice.
		if (!other.gameObject.CompareTag("tapok")
		&& !other.gameObject.CompareTag("muha")
		&& !other.gameObject.CompareTag("scr")
		&& (!other.transform.parent || _collisionObjName != other.transform.parent.gameObject.name))
		{
			// Detaching the particle system lets it play at the hit point while this object moves
			// on or is parked.
			_pil.transform.parent = null;
			_pil.Stop();
			_pil.Clear();
			_pil.transform.position = transform.position;
			_pil.Play();
			other.gameObject.SendMessage("StrongKick",_destruct);
			other.gameObject.SendMessage("SetMassa",_massa);
			other.gameObject.SendMessage("Shoot",transform.position);
			
			if(other.transform.parent)	
			{
				_collisionObjName = other.transform.parent.gameObject.name;
			}
			// Each hit uses up one unit: with _destruct 2, the second hit reaches 0 and ends the
			// throw.
			_destruct --;
			
			if(other.gameObject.CompareTag("border"))
			{
				other.gameObject.SendMessage("Scratch",transform.position);
			}

			if(_destruct == 0 || other.gameObject.CompareTag("border"))
			{
				_grav = 0f; 
				_used = false;
				_inair = true;
				_udar = false;
				StopCoroutine("Fly");
			}
		}
		else if (other.gameObject.CompareTag("muha"))
		{
			// The receiver gets the remaining hit count, which comes before any decrement.
			other.gameObject.SendMessage("Killed",_destruct);
			_pil.transform.parent = null;
			_pil.Stop();
			_pil.Clear();
			_pil.transform.position = transform.position;
			_pil.Play();
			_grav = 0f; 
			_used = false;
			_inair = true;
			_udar = false;
			_collisionObjName = string.Empty;
			StopCoroutine("Fly");

		}
	}
	
	private void DestReload()
	{
		_destruct = _StartDestruct;
	}
}
