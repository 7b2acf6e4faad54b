/*
 * Spawns fly prefabs from _flies around this object's position and gives each one its movement
 * borders. FlyStart builds the opening swarm from the Flies1..Flies18 counts and sets FliesAlive.
 * NewFly and NewFlyBoss add single flies later, and GenerateFly spawns one fly of a given kind.
 * Each spawn moves this transform to the spawn point and then back to _startpos, so that field
 * serves as the home position.
 */
using UnityEngine;

public class FlyStarter : MonoBehaviour
{
    public Transform[] _flies;
    private Transform _fly1;
    public float _Xmin = -600;
    public float _Xmax = 508f;
    public float _Ymin = -420f;
    public float _Ymax = 410f;
    private Vector3 _startpos = Vector3.zero;

    public void FlyStart()
    {
        // Element 0 is a flag sent with the borders (0 here, 2 from NewFly); elements 1 to 4 carry
        // _Xmin, _Xmax, _Ymin and _Ymax.
        float[] _bord = new float[5];
        _bord[0] = 0;
        _bord[1] = _Xmin;
        _bord[2] = _Xmax;
        _bord[3] = _Ymin;
        _bord[4] = _Ymax;
        // Window 13 gets the same swarm plus one fly from _flies[18], so _flies needs 19 entries,
        // and FliesAlive becomes 11 instead of 10.
        if (UniversalPlayerPrefs.GetInt("PrevOpenedWindow") != 13)
        {
            _startpos = transform.position;
            for (int i = 0; i < 18; i++)
            {
                for (int j = 0; j < UniversalPlayerPrefs.GetInt("Flies" + (i + 1)); j++)
                {
                    // The offset is an integer in -150..149 by -100..99, because the int Range
                    // excludes its upper bound.
                    transform.position += new Vector3(UnityEngine.Random.Range(-150, 150), UnityEngine.Random.Range(-100, 100), 0);
                    _fly1 = Instantiate(_flies[i], transform.position, transform.rotation) as Transform;
                    _fly1.gameObject.SendMessage("FlyStart");
                    _bord[0] = 0;
                    _fly1.gameObject.SendMessage("SetXYBorders", _bord);
                    // Moving back to the recorded position stops the random offsets from adding up
                    // across spawns.
                    transform.position = _startpos;
                }

            }
            // Set to a fixed 10, the number of increments InsideTaskGenerator spreads over the
            // Flies keys when MasterMode is not 1.
            UniversalPlayerPrefs.SetInt("FliesAlive", 10);
            UniversalPlayerPrefs.Save();
        }
        else
        {
            _startpos = transform.position;
            for (int i = 0; i < 18; i++)
            {
                for (int j = 0; j < UniversalPlayerPrefs.GetInt("Flies" + (i + 1)); j++)
                {
                    transform.position += new Vector3(UnityEngine.Random.Range(-150, 150), UnityEngine.Random.Range(-100, 100), 0);
                    _fly1 = Instantiate(_flies[i], transform.position, transform.rotation) as Transform;
                    _fly1.gameObject.SendMessage("FlyStart");
                    _bord[0] = 0;
                    _fly1.gameObject.SendMessage("SetXYBorders", _bord);
                    transform.position = _startpos;
                }
            }
            transform.position += new Vector3(UnityEngine.Random.Range(-150, 150), UnityEngine.Random.Range(-100, 100), 0);
            _fly1 = Instantiate(_flies[18], transform.position, transform.rotation) as Transform;
            _fly1.gameObject.SendMessage("FlyStart");
            _bord[0] = 0;
            _fly1.gameObject.SendMessage("SetXYBorders", _bord);
            transform.position = _startpos;
            UniversalPlayerPrefs.SetInt("FliesAlive", 11);
            UniversalPlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Spawns one fly of the 1-based kind _i (e.g. _i = 3 uses _flies[2]) at a random offset from
    /// the current position, then returns to the _startpos that FlyStart records.
    /// </summary>
    public void GenerateFly(int _i)
    {
        float[] _bord = new float[5];
        _bord[0] = 0;
        _bord[1] = _Xmin;
        _bord[2] = _Xmax;
        _bord[3] = _Ymin;
        _bord[4] = _Ymax;
        transform.position += new Vector3(UnityEngine.Random.Range(-150, 150), UnityEngine.Random.Range(-100, 100), 0);
        _fly1 = Instantiate(_flies[_i - 1], transform.position, transform.rotation) as Transform;
        _fly1.gameObject.SendMessage("FlyStart");
        _bord[0] = 0;
        _fly1.gameObject.SendMessage("SetXYBorders", _bord);
        transform.position = _startpos;
    }

    void NewFly()
    {
        float[] _bord = new float[5];
        _bord[0] = 0;
        _bord[1] = _Xmin;
        _bord[2] = _Xmax;
        _bord[3] = _Ymin;
        _bord[4] = _Ymax;
        // The fly starts at x = -_xOffset (between -599 and -50) and y = 450, and the same _xOffset is passed
        // to FlyIn.
        int _xOffset = UnityEngine.Random.Range(50, 600);
        transform.position = new Vector3(0 - _xOffset, 450, transform.position.z);
        // The kind index is 0..17 whatever the LEVEL, and FliesAlive is left unchanged.
        _fly1 = Instantiate(_flies[UnityEngine.Random.Range(0, 18)], transform.position, transform.rotation) as Transform;
        _fly1.gameObject.SendMessage("FlyIn", _xOffset);
        _bord[0] = 2f;
        _fly1.gameObject.SendMessage("SetXYBorders", _bord);
        transform.position = _startpos;
    }

    void NewFlyBoss(Transform _tr)
    {
        float[] _bord = new float[5];
        _bord[0] = 0;
        _bord[1] = _Xmin;
        _bord[2] = _Xmax;
        _bord[3] = _Ymin;
        _bord[4] = _Ymax;
        transform.position = new Vector3(_tr.position.x, _tr.position.y, _tr.position.z);
        // Below level 18 the kind is limited to indices 0..LEVEL-1, e.g. LEVEL 5 gives 0..4; from
        // level 18 up, any of the 18 kinds can appear.
        if (UniversalPlayerPrefs.GetInt("LEVEL") < 18)
        {
            _fly1 = Instantiate(_flies[UnityEngine.Random.Range(0, UniversalPlayerPrefs.GetInt("LEVEL"))], transform.position, transform.rotation) as Transform;
        }
        else
        {
            _fly1 = Instantiate(_flies[UnityEngine.Random.Range(0, 18)], transform.position, transform.rotation) as Transform;
        }
        _fly1.gameObject.SendMessage("FlyStartBoss");
        _bord[0] = 0f;
        _fly1.gameObject.SendMessage("SetXYBorders", _bord);
        transform.position = _startpos;
        // Each fly spawned here adds one to the stored FliesAlive count.
        UniversalPlayerPrefs.SetInt("FliesAlive", UniversalPlayerPrefs.GetInt("FliesAlive") + 1);
        UniversalPlayerPrefs.Save();
    }
}
