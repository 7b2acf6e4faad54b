/*
 * Builds a ten-fly task from the player's LEVEL and sums the per-kind limits into three
 * destruction thresholds and three time thresholds. ZamenitelKnopkiGo writes the task to
 * preferences and asks the LOADER object to load a random open scene. GenerateTask runs from
 * Start, so the sums and _FliesKinds are ready before the button handler reads them.
 */
using UnityEngine;

public class InsideTaskGenerator : MonoBehaviour
{
    public CameraScr _gui;
    public int _modeNum;
    public int _destPoints = 5000;
    public int _StTime0;
    public int _StTime1;
    public int _StTime2;
    public float _DestLim0;
    public float _DestLim1;
    public float _DestLim2;
    float _alfaGui;
    bool _show;
    public Texture2D _GPStatBack;
    public Texture2D _star;
    GUIStyle _style;
    public Texture2D[] _flies;
    public Texture2D[] _modesT;
    public int[] _FliesKinds;
    public FlyNumbers[] _numbers;
    // Use this for initialization
    void Start()
    {
        // _gui must be assigned in the inspector, because its style is read here.
        _style = _gui._style;
        GenerateTask();
    }
    void Update()
    {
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
    }
    
    public void ZamenitelKnopkiGo()
    {
        UniversalPlayerPrefs.SetInt("TotalFlies", 10);
        UniversalPlayerPrefs.SetInt("CameFromMenu", 0);

        // In master mode the stored limits and fly counts are left as they are, and only the scene
        // choice below runs.
        if (UniversalPlayerPrefs.GetInt("MasterMode") != 1)
        {
            UniversalPlayerPrefs.SetFloat("DestLim0", _DestLim0);
            UniversalPlayerPrefs.SetFloat("DestLim1", _DestLim1);
            UniversalPlayerPrefs.SetFloat("DestLim2", _DestLim2);
            UniversalPlayerPrefs.SetInt("StTime0", _StTime0);
            UniversalPlayerPrefs.SetInt("StTime1", _StTime1);
            UniversalPlayerPrefs.SetInt("StTime2", _StTime2);
            // Flies1..Flies18 are zeroed first so that each kind's count equals the number of the
            // ten slots that drew it, e.g. kinds {2,2,5,...} give Flies2 = 2.
            for (int i = 1; i < 19; i++)
            {
                UniversalPlayerPrefs.SetInt("Flies" + i, 0);
            }
            for (int i = 0; i < 10; i++)
            {
                UniversalPlayerPrefs.SetInt("Flies" + _FliesKinds[i], UniversalPlayerPrefs.GetInt("Flies" + _FliesKinds[i]) + 1);
                UniversalPlayerPrefs.SetInt("FliesNujnoe" + i, _FliesKinds[i]);
            }
        }
        UniversalPlayerPrefs.Save();

        // Only windows 1..13 whose OpenWin key equals 1 are counted; a second pass packs those
        // window numbers into Wins.
        int openCount = 0;
        for (int i = 1; i < 14; i++)
        {
            if (UniversalPlayerPrefs.GetInt("OpenWin" + i) == 1)
                openCount++;
        }
        int j = 0;
        // If no window is open, openCount is 0 and Wins[0] throws.
        int[] Wins = new int[openCount];
        for (int i = 1; i < 14; i++)
        {
            if (UniversalPlayerPrefs.GetInt("OpenWin" + i) == 1)
            {
                Wins[j] = i;
                j++;
            }
        }
        // The int Range excludes its upper bound, so the index stays in 0..openCount-1.
        int rndWin = UnityEngine.Random.Range(0, openCount);
        // FlyStarter reads PrevOpenedWindow and adds an extra fly when it is 13.
        UniversalPlayerPrefs.SetInt("PrevOpenedWindow", Wins[rndWin]);
        GameObject.Find("LOADER").SendMessage("LoadScene", "scene_" + Wins[rndWin]);
    }
    void ShowTask()
    {
        _show = true;
    }
    void GenerateTask()
    {
        int _kind = 0;
        for (int i = 0; i < 10; i++)
        {
           // Up to level 17 the kinds run 1..LEVEL+1, e.g. LEVEL 3 gives 1..4; above that, all of
           // 1..18.
           if (UniversalPlayerPrefs.GetInt("LEVEL") <= 17)
            {
                _kind = UnityEngine.Random.Range(1, UniversalPlayerPrefs.GetInt("LEVEL") + 2);
            }
            else
            {
                _kind = UnityEngine.Random.Range(1, 19);
            }
            _FliesKinds[i] = _kind;
            // The sums are added onto the inspector values, so any starting numbers in these
            // fields carry into the totals; _numbers needs one entry per kind, indexed by kind-1.
            _DestLim0 += _numbers[_kind - 1]._destructionLimits[0];
            _DestLim1 += _numbers[_kind - 1]._destructionLimits[1];
            _DestLim2 += _numbers[_kind - 1]._destructionLimits[2];
            _StTime0 += _numbers[_kind - 1]._timeLimits[0];
            _StTime1 += _numbers[_kind - 1]._timeLimits[1];
            _StTime2 += _numbers[_kind - 1]._timeLimits[2];
        }
    }
}
