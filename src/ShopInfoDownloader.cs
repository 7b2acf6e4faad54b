/*
 * Fetches shop content for a store screen in two stages. After a 2.5-second delay, LoadFirstData
 * probes the server. If the probe fails, it shows an "internet required" image and notifies other
 * scene objects of the failure. If it succeeds, it reads a data XML for a content marker and two
 * links, and starts an alert animation when the marker differs from the saved one. StartLoad, run
 * at most once, starts LoadData. LoadData downloads six item images into the _items Image slots,
 * saves the marker as seen, and fills _descriptions from a links XML. ClickOnItem opens those
 * descriptions as URLs.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
using UnityEngine.UI;
using System.Net;

public class ShopInfoDownloader : MonoBehaviour {

	public Alert _alert;
	public GameObject[] _items;
	/// <summary>
	/// Slot i holds downloaded image i + 1; a failed download leaves the slot null.
	/// </summary>
	private Texture2D[] _itemTexture;
	public string[] _descriptions;
	private Sprite[] _sprites;
	private TextAsset asset;
	private XmlTextReader reader;
	/// <summary>
	/// Stays true after the first StartLoad call, so LoadData starts only once per component.
	/// </summary>
	private bool _request = false;
	private Stream _stream;
	public Image _internet;
	public Texture2D _russian;
	public Texture2D _english;
	/// <summary>
	/// Set by LoadFirstData from the "Data" attribute and compared against the saved "Data" string
	/// in both coroutines.
	/// </summary>
	public string _data = string.Empty;
	public Animation _zov;


	void Start () {	StartCoroutine("LoadFirstData");	}

	/// <summary>
	/// Reports reachability by whether OpenRead throws a WebException. On failure it moves the
	/// _internet image into view and picks the Russian or English texture from the system language.
	/// The finally block disposes the client and stream on both paths.
	/// </summary>
	private bool CheckForInternetConnection(){
		 WebClient client = new WebClient();
 
		try {
			client = new WebClient();
			_stream = client.OpenRead ("http://www.shop-content.example");
			return true;
		} catch (WebException) {
			
			Debug.Log("интернЭта НЭТ");
		_internet.color = new Color(1f, 1f, 1f, 1f);
		_internet.transform.localPosition = new Vector3(transform.localPosition.x, 150f, -19f);
		if (Application.systemLanguage.ToString() == "Russian"){ _internet.sprite = Sprite.Create(_russian,new Rect(0,0,_russian.width,_russian.height),Vector2.zero, _internet.sprite.pixelsPerUnit);}
		else {_internet.sprite = Sprite.Create(_english,new Rect(0,0,_english.width,_english.height),Vector2.zero, _internet.sprite.pixelsPerUnit);}
			return false;
		} finally {
			if (client != null) { client.Dispose(); }
			if (_stream != null) { _stream.Dispose(); }
			}
	}
 




	/// <summary>
	/// Writes texture indices 0 to 5, so _items needs at least six entries. Images that fail to
	/// load are logged and skipped.
	/// </summary>
	IEnumerator LoadData(){

		_itemTexture = new Texture2D[_items.Length];
		_sprites = new Sprite[_items.Length];
		_descriptions = new string[_items.Length];
			
		string url = "http://www.shop-content.example/ZuZuZuShopContent/itemandroid1.png";
		WWW www = new WWW(url);
		yield return www;
		if(www.error != null) {
			Debug.Log("item1 Texture is not loaded");
		} else {
		if(www.isDone) {
			_itemTexture[0] = www.texture;
		}
		
		// Runs only after the first image loads. It records the marker as seen and undoes the idle
		// animation, sound and alert that LoadFirstData started.
		if(UniversalPlayerPrefs.GetString("Data") != _data){	
				UniversalPlayerPrefs.SetString("Data", _data);
				GameObject.Find("Givi_for_larek").animation.CrossFade("idle");
				_zov.Stop();
				_alert.AlertEnd();
		}
		}
		for(int i = 2; i <= 6; i++){
			
			url = "http://www.shop-content.example/ZuZuZuShopContent/itemandroid" + i + ".png";
			www = new WWW(url);
			yield return www;
			if(www.error != null) {
				Debug.Log("item" + i + " Texture is not loaded");
			} else 
			if(www.isDone) {
				_itemTexture[i - 1] = www.texture;
			}
		}
		
		Image _image = _items[0].GetComponent("Image") as Image;
		
		// Slots without a downloaded texture keep their existing sprite. New sprites reuse the old
		// sprite's pixelsPerUnit so their on-screen size stays the same.
		for(int i = 0; i < _items.Length; i++){
			
			_image = _items[i].GetComponent("Image") as Image;
			
			if(_itemTexture[i] != null){
			_sprites[i] = Sprite.Create(_itemTexture[i],new Rect(0,0,_itemTexture[i].width,_itemTexture[i].height), Vector2.zero, _image.sprite.pixelsPerUnit);
			_image.sprite = _sprites[i];
			}
		}
		string linksUrl = "http://www.shop-content.example/ZuZuZuShopContent/Linksandroid.xml";
		WWW linksWww = new WWW(linksUrl);
		yield return linksWww;
		if(linksWww.error != null ){
		} else {
		reader = new XmlTextReader(new StringReader(linksWww.text));
		// Every node named "text" rewrites all descriptions, so the last such node wins. A missing
		// "ItemDiscriptionN" attribute leaves that entry null.
		while (reader.Read()) {
			if(reader.Name == "text"){
				for(int i = 0; i < _descriptions.Length; i++){
					_descriptions[i] = reader.GetAttribute("ItemDiscription" + (i + 1));
				}
			}
		}
	    }
	}


	IEnumerator LoadFirstData(){
		
		yield return new WaitForSeconds(2.5f);
		// Connectivity decides which messages the other scene objects receive: true and the
		// downloaded links on success, false and the "internet required" texture otherwise.
		if(CheckForInternetConnection())
		{
		Caching.CleanCache();
		
		GameObject.Find("Alkanya (2)").SendMessage("MessageTest", true);
		Vilka.ReportScoresToLeaderboards();
		GameObject.Find("MaykaVilka").SendMessage("Initialization", true);

		string url = "http://www.shop-content.example/ZuZuZuShopContent/Dataandroid.xml";
		WWW www = new WWW(url);
		yield return www;
		if(www.error != null ){
		} else {
		
		string _linkToRate = string.Empty;
		string _linkToFacebook = string.Empty;
		reader = new XmlTextReader(new StringReader(www.text));
		
		// As in LoadData, the last "text" node supplies the marker and both links.
		while (reader.Read()) {
			if(reader.Name == "text"){
				_data = reader.GetAttribute("Data");
				_linkToRate = reader.GetAttribute("Link");
				_linkToFacebook = reader.GetAttribute("FacebookLink");
			}
		}
		www.Dispose();
		Caching.CleanCache();
		
		// A marker different from the saved one means unseen shop content. The saved value is only
		// updated later, in LoadData.
		if(UniversalPlayerPrefs.GetString("Data") != _data){	

				GameObject.Find("Givi_for_larek").animation.CrossFade("new");
				_zov.Play();
				_alert.AlertStart();
		}

   	    GameObject.Find("Alkanya (2)").SendMessage("SetRateString",_linkToRate);
		GameObject.Find("PopUpSystem").SendMessage("SetFacebookLink",_linkToFacebook);
		}
		}else{
			GameObject.Find("Alkanya (2)").SendMessage("MessageTest", false);
			GameObject.Find("MaykaVilka").SendMessage("Initialization", false);
			if (Application.systemLanguage.ToString() == "Russian"){ GameObject.Find("PopUpSystem").SendMessage("SetInternetRequiredTexture", _russian);}
			else GameObject.Find("PopUpSystem").SendMessage("SetInternetRequiredTexture", _english);
		}
	}
	
	public void StartLoad(){ 
		if(!_request){
		_request = true;
		StartCoroutine("LoadData");
		}
	}
	
	/// <summary>
	/// Item numbers are 1-based. Empty or null descriptions are ignored, so items without a link do
	/// nothing when clicked.
	/// </summary>
	public void ClickOnItem(int _itemNum){
		if(_descriptions[_itemNum - 1] != null && _descriptions[_itemNum - 1] != string.Empty){
			Application.OpenURL(_descriptions[_itemNum - 1]);
			GameObject.Find("Statistic").SendMessage("GiviLink",_itemNum);
		}
	}

}
