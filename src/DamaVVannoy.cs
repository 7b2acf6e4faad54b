/*
 * Drops the object into water. Voda sets the water and Fall turns on surface checking and bubbles.
 * Update then waits until the object sinks to the water's height. Above y -200 it puts its parent
 * under the water at local y -0.75, plays Padenie and the splash; otherwise it swims. _float makes
 * this happen only once.
 */
using UnityEngine;

public class DamaVVannoy : MonoBehaviour
{
	public Transform _voda;
	private bool _surfaceCheck;
	private bool _float;

	public ParticleSystem _brizgi;
	public ParticleSystem _puziri;

	void Start ()
	{
	}

	void Update ()
	{
		if(_surfaceCheck & _voda)
		{
			if(_voda.localPosition.y>-250f)
			{
				if(transform.position.y<=_voda.position.y && !_float)
				{
					if(transform.position.y>=-200)
					{
						transform.parent.parent=_voda;
						transform.parent.localPosition=new Vector3(transform.parent.localPosition.x,-0.75f,transform.parent.localPosition.z);
						animation.CrossFade("Padenie");
						_brizgi.Play();
					}
					else
					{
						Plavanie();
					}
					_float=true;
				}
			}
		}
	}
	public void Voda (Transform _water)
	{
		_voda=_water;
	}

	public void Fall ()
	{
		_surfaceCheck=true;
		_puziri.Play();
	}

	public void Plavanie ()
	{
		transform.parent.parent=_voda;
		animation.CrossFade("Plavanie");
	}
}
