/*
 * Grows the object's uniform scale from 1 to 250, then raises it along y until its height reaches
 * _limit. On start it sends LugaEst to every object tagged potop, which stops any PotopController
 * among them from spawning another.
 */
using UnityEngine;

public class LugaPotopa : MonoBehaviour {

	private bool _scaled = false;
	public Transform _mut;
	private float _ScFactor = 1.0f;
	private float _level = -454.0f;

	public float _speed = 7.0f;
	public int _limit = 1000;

	// Use this for initialization
	void Start () {
		GameObject[] LugPotop = GameObject.FindGameObjectsWithTag("potop");
		foreach (GameObject Luga in LugPotop) {Luga.SendMessage("LugaEst");}

		if (GameObject.Find ("mut")) {_mut = GameObject.Find ("mut").transform;}

		if (UniversalPlayerPrefs.GetInt("PrevOpenedWindow") == 2) 
		{GameObject.Find ("DamaVVannoy").SendMessage ("Voda", transform);}
	}
	
	// Update is called once per frame
	void Update () {

		// If Level set a height at or above _limit, neither phase runs.
		if (_level < _limit) 
		{
			if (!_scaled) 
				{
					_ScFactor += _speed * Time.deltaTime;
					transform.localScale = new Vector3 (_ScFactor, _ScFactor, _ScFactor);

					// At speed 7, growing from 1 to 250 takes about 35.6 seconds.
					if (_ScFactor >= 250.0f) 
					{
						_scaled = true;
						if (_mut) {_mut.parent = transform;}
						if (_mut) {_mut.localPosition = new Vector3 (_mut.localPosition.x, -6.02f, -2.36f);}
					}
				}
			else 
				{
					_level += _speed * Time.deltaTime;
					transform.position = new Vector3 (transform.position.x, _level, transform.position.z);
				}
		}
	}

	public void Level (float _l) 
	{
		_level = _l;
	}
}
