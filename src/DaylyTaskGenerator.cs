/*
 * Runs a daily fly-collecting task whose state lives entirely in prefs. On the first menu start of
 * each calendar day, it picks a fly type, a target count and a prize. Catches reported through
 * `FlyCheck` raise the collected count and set a prize request once the target is met.
 * `CheckPrize` then pays out once and marks the task done. The menu instance also loads localized
 * texts from an XML resource and shows the progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml;
using System.IO;

public class DaylyTaskGenerator : MonoBehaviour {

    public Alert _alert;
    public bool _menu;
    private int _prize;
    private int _flyCount;
    private int _flyType;
    public Text _flyPogessionText;
    public Transform _progression;
    private float _progLength;
    public int[] _flyCost;
    public Text _number;
    public Text _shownPrize;
    public Text _zagolovok;
    public Text _Za;
    public Text _poluchite;
    [Space(10)]
    public Text _adText1;
    public Text _adText2;
    public Text _adText3;
    public Text _lanlabex;
    public Text _velnetec;
    public Text _quasavan;
    public Text _zenralix;
    public Text _dorrevo;
    [Space(10)]
    public Text _ur3;
    public Text _ur9;
    public Text _ur17;
    public Text _uroven;
    [Space(10)]
    public Text[] _LBtexts;

    public Image _flyLabel;
    public ParticleSystem _particle;

    private XmlTextReader reader;
    private string _lastGeneration = string.Empty;
    public Sprite[] _fly;

    private void Start()
    {
        // Only the instance flagged as menu runs the delayed setup; other instances just serve
        // `FlyCheck` and `CheckPrize`.
        if (_menu)
        {
            StartCoroutine("DelaiedStart");
        }
    }

    private IEnumerator DelaiedStart()
    {
        yield return new WaitForSeconds(0.17f);
        // Today's date is compared as a string with the stored one, so the first start on a new
        // day regenerates the task.
        if (UniversalPlayerPrefs.GetString("DaylyTData") != string.Empty + System.DateTime.Today)
        {
            UniversalPlayerPrefs.SetString("DaylyTData", string.Empty + System.DateTime.Today);
            UniversalPlayerPrefs.Save();
            GenerateTask();
        }

        // A Russian system language loads "RussianText"; any other language loads "EnglishText".
        TextAsset _commonText = Application.systemLanguage.ToString() == "Russian" ?
                Resources.Load("Text/" + Application.systemLanguage.ToString() + "Text") as TextAsset :
                Resources.Load("Text/" + "EnglishText") as TextAsset;


        reader = new XmlTextReader(new StringReader(_commonText.text));
        // Every element named "text" overwrites the fields, so the last such element in the file
        // wins.
        while (reader.Read())
        {
            if (reader.Name == "text")
            {
                _Za.text = reader.GetAttribute("za");
                _zagolovok.text = reader.GetAttribute("zagolovok");
                _poluchite.text = reader.GetAttribute("poluchite");
                _adText1.text = reader.GetAttribute("adText1");
                _adText2.text = reader.GetAttribute("adText2");
                _adText3.text = reader.GetAttribute("adText3");
                _lanlabex.text = reader.GetAttribute("lanlabex");
                _velnetec.text = reader.GetAttribute("velnetec");
                _quasavan.text = reader.GetAttribute("quasavan");
                _zenralix.text = reader.GetAttribute("zenralix");
                _dorrevo.text = reader.GetAttribute("dorrevo");
                _ur3.text = reader.GetAttribute("ur3");
                _ur9.text = reader.GetAttribute("ur9");
                _ur17.text = reader.GetAttribute("ur17");
                _uroven.text = reader.GetAttribute("uroven");
                _LBtexts[0].text = reader.GetAttribute("lbLocker0");
            }
        }
        _number.text = string.Empty + UniversalPlayerPrefs.GetInt("DaylyTNumber");
        _shownPrize.text = string.Empty + UniversalPlayerPrefs.GetInt("DaylyTPrize");
        // Fly IDs are stored 1-based, hence the -1 when indexing the sprite array.
        _flyLabel.sprite = _fly[UniversalPlayerPrefs.GetInt("DaylyTFlyID") - 1];
        if (UniversalPlayerPrefs.GetInt("DailyTDone") == 1)
        {
            DisAppear();
        }
        _flyPogessionText.text = UniversalPlayerPrefs.GetInt("DaylyTCollected") + "/" + UniversalPlayerPrefs.GetInt("DaylyTNumber");
        // The bar shrinks as flies are collected. For example, 10 of 30 gives a scale of 1 - 0.333
        // = 0.667, and 30 of 30 gives 0.
        _progLength = 1f - (UniversalPlayerPrefs.GetInt("DaylyTCollected") * 1f / UniversalPlayerPrefs.GetInt("DaylyTNumber"));
        _progression.localScale = new Vector3(_progLength, 1f, 1f);
        GameObject.Find("GUILayout").SendMessage("LevelString", _uroven.text);
    }

    public void OnClick()
    {
        if (_alert.IsActivated())
        {
            _alert.AlertEnd();
        }
    }

    public void AlertStart()
    {
        _alert.AlertStart();
    }

    /// <summary>
    /// The payout happens only if the task is not done and `FlyCheck` has set "DaylyTPrizeAsk". It
    /// clears the request, marks the task done and sends the prize to "KartinkaMenu". In every
    /// other case, the request is cleared where needed and control is handed back to "MainHouses".
    /// </summary>
    public void CheckPrize()
    {
        if(UniversalPlayerPrefs.GetInt("DailyTDone")!=1)
        {
            if (UniversalPlayerPrefs.GetInt("DaylyTPrizeAsk")==1)
            {
                UniversalPlayerPrefs.DeleteKey("DaylyTPrizeAsk");
                UniversalPlayerPrefs.SetInt("DailyTDone", 1);
                UniversalPlayerPrefs.Save();
                GameObject.Find("KartinkaMenu").SendMessage("DaylyPrize", UniversalPlayerPrefs.GetInt("DaylyTPrize"));
                DisAppear();
            }
            else
            {
                GameObject.Find("MainHouses").SendMessage("ControlTrue");
            }
        }
        else 
        { 
            UniversalPlayerPrefs.DeleteKey("DaylyTPrizeAsk"); 
            GameObject.Find("MainHouses").SendMessage("ControlTrue");
            UniversalPlayerPrefs.Save();
        }
    }

    private void DisAppear()
    {
        _particle.Play();
        // Hides the task panel by moving it to a far-off position after starting the particle
        // effect.
        transform.position = new Vector3(100, 100, 100);
    }

    private void GenerateTask()
    {
        // All task keys are deleted first, so yesterday's count, done flag and prize request
        // cannot carry over.
        UniversalPlayerPrefs.DeleteKey("DaylyTFlyID");
        UniversalPlayerPrefs.DeleteKey("DaylyTPrize");
        UniversalPlayerPrefs.DeleteKey("DaylyTNumber");
        UniversalPlayerPrefs.DeleteKey("DaylyTCollected");
        UniversalPlayerPrefs.DeleteKey("DailyTDone");
        UniversalPlayerPrefs.DeleteKey("DaylyTPrizeAsk");
        // Random.Range with ints excludes the upper bound. Below level 18, the fly ID is 1 to
        // LEVEL; from level 18 on, it is 1 to 17.
        if (UniversalPlayerPrefs.GetInt("LEVEL")<18)
        UniversalPlayerPrefs.SetInt("DaylyTFlyID", Random.Range(1, UniversalPlayerPrefs.GetInt("LEVEL") + 1));
        else 
        UniversalPlayerPrefs.SetInt("DaylyTFlyID", Random.Range(1, 18));
        // Random.Range(1, 3) yields 1 or 2, so the target is 20 or 30 flies.
        UniversalPlayerPrefs.SetInt("DaylyTNumber", 10 + Random.Range(1, 3) * 10);
        // Prize = floor(count × fly cost × (1.5 + 0.2 × LEVEL)). For example, 20 flies at cost 3
        // on level 5 give 20 × 3 × 2.5 = 150.
        UniversalPlayerPrefs.SetInt("DaylyTPrize", Mathf.FloorToInt(UniversalPlayerPrefs.GetInt("DaylyTNumber") * _flyCost[UniversalPlayerPrefs.GetInt("DaylyTFlyID") - 1] * (1.5f + 0.2f * UniversalPlayerPrefs.GetInt("LEVEL"))));
        UniversalPlayerPrefs.Save();
    }

    /// <summary>
    /// Only catches of today's fly type count. Reaching the target sets "DaylyTPrizeAsk", which
    /// `CheckPrize` consumes later.
    /// </summary>
    public void FlyCheck(int _flyID)
    {
        if (_flyID == UniversalPlayerPrefs.GetInt("DaylyTFlyID"))
        {
            UniversalPlayerPrefs.SetInt("DaylyTCollected", UniversalPlayerPrefs.GetInt("DaylyTCollected") + 1);
            if (UniversalPlayerPrefs.GetInt("DaylyTCollected") >= UniversalPlayerPrefs.GetInt("DaylyTNumber"))
            {
                UniversalPlayerPrefs.SetInt("DaylyTPrizeAsk", 1);
            }
            UniversalPlayerPrefs.Save();
        }
    }
}
