/*
 * Fades a full-height splash image in and out over the GUI, then loads a scene after a delay. When
 * the ShouldWatchAd preference is 1, it loads AdLevel first and stores the real target under
 * SceneAfterAd. LoadScene turns the fade on and Disappear turns it off.
 */
using UnityEngine;
using System.Collections;

public class FaderLoader : MonoBehaviour
{
    public bool _show;
    public GUIStyle _style;
    public Texture _splash;
    public float _alfaGui = 1f;
    public float _timebeforeLoad = 1f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Alpha changes by the frame time, so a full fade takes about a second and can overshoot
        // slightly, e.g. 0.98 + 0.03 = 1.01.
        if (_show && _alfaGui < 1f)
        {
            _alfaGui += Time.deltaTime;
        }
        if (!_show && _alfaGui > 0f)
        {
            _alfaGui -= Time.deltaTime;
        }
	}

    void OnGUI()
    {
        if (_alfaGui > 0f)
        {
            GUI.backgroundColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _alfaGui);
            GUI.contentColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, _alfaGui);
            if (_splash != null)
            {
                // Integer math keeps the image at 1136:640 and centred; at height 640 it is 1136
                // wide and starts at width/2 - 568.
                GUI.Label(new Rect(Screen.width / 2 - Screen.height * 1136 / 1280, 0, Screen.height * 1136 / 640, Screen.height), _splash, _style);
            }
        }
    }

    void SetTimebeforeLoad(float _time)
    {
        _timebeforeLoad = _time;
    }
    IEnumerator LoadScene(string _name)
    {
        _show = true;
        yield return new WaitForSeconds(_timebeforeLoad);
        if (UniversalPlayerPrefs.GetInt("ShouldWatchAd") != 1)
        {
            Application.LoadLevel(_name);
        }
        else
        {
            UniversalPlayerPrefs.SetString("SceneAfterAd", _name);
            UniversalPlayerPrefs.Save();
            Application.LoadLevel("AdLevel");
        }
    }

    public void Disappear()
    {
        _show = false;
    }

}
