/*
 * Runs water from one pipe at a time as pipes report falling. PipeCount plays the particle system
 * whose index matches the named pipe, stops the others, and may spawn the _lugaName prefab under
 * that stream. StopWater silences everything here and recursively in _childPotops, after which
 * PipeCount does nothing.
 */
using UnityEngine;

public class PotopController : MonoBehaviour {

	public ParticleSystem[] _particles;
	public AnimDet[] _pipes;
	private int _lastPipe = -1;

	private bool _lugaEst = false;
	public bool _lugaNeNugna = false;
	public string _lugaName = "LugaPotopa";
	public int _heightLuga = -454;

	public PotopController[] _childPotops;

	private bool _netVodi = false;

	public void PipeCount (string _FallenName) 
	{
		// Until some pipe has matched, every call stops the child controllers' water again.
		if (_lastPipe == -1 && _childPotops != null) 
		{
			foreach (PotopController pipa in _childPotops) 
			{
				pipa.StopWater ();
			}
		}

		if (!_netVodi) 
		{
			for (int i = 0; i < _pipes.Length; i++)
			{
				// Only a later pipe index can take over: with pipe 2 flowing, a report for pipe 1
				// is ignored. _particles needs at least as many entries as _pipes.
				if (_FallenName == _pipes [i].gameObject.name && i > _lastPipe)
				{
					_lastPipe = i;
					foreach (ParticleSystem _part in _particles) 
					{
						_part.Stop ();
						if (_part.gameObject.audio && _part.gameObject.audio.clip != null)
						{_part.gameObject.audio.Stop ();}
					}

					_particles [i].Play ();
					if (_particles[i].gameObject.audio && _particles[i].gameObject.audio.clip != null)
					{_particles[i].gameObject.audio.Play ();}

					if (!_lugaEst && !_lugaNeNugna) {SetLuga (_particles [i].transform);}

					break;
				}
			}
		}
	}

	public void LugaEst () {_lugaEst = true;}

	public void SetLuga (Transform _struya)
	{
		GameObject _newLuga = Resources.Load (_lugaName) as GameObject;
		_newLuga = Instantiate (_newLuga, transform.position, transform.rotation) as GameObject;
		_newLuga.transform.parent = _struya;
		// Pushes the spawn 250 units along the stream's local z, then fixes world y at _heightLuga
		// before detaching.
		_newLuga.transform.localPosition = new Vector3 (_newLuga.transform.localPosition.x, _newLuga.transform.localPosition.y, _newLuga.transform.localPosition.z + 250.0f);

		_newLuga.transform.position = new Vector3 (_newLuga.transform.position.x, _heightLuga, _newLuga.transform.position.z);

		_newLuga.transform.parent = null;
		
		_newLuga.SendMessage ("Level", _heightLuga * 1.0f);
	}
	public void StopWater () 
	{
		_netVodi = true;

		foreach (ParticleSystem _part in _particles) 
		{
			_part.Stop ();
			if (_part.gameObject.audio && _part.gameObject.audio.clip != null)
			{_part.gameObject.audio.Stop ();}
		}

		foreach (PotopController pipa in _childPotops) 
		{
			pipa.StopWater();
		}
	}
}
