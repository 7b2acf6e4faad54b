/*
 * Represents one selectable game mode on the shelves, identified by _id. Its selection and unlock
 * state live in UniversalPlayerPrefs under "GameMode" and "GameModeUnlocked"+_id. Start restores
 * the highlight and removes the locker for unlocked modes. Selected switches the saved mode when
 * RootScript allows control, and Unlock records the unlock and plays the locker's fall.
 */
using UnityEngine;

public class GameMode : MonoBehaviour {

	public int _id;
	
	public GameObject _locker;
	
	public ShelvesScript _shelves;
		
	void Start () {
		// A stored value of 0, which is what an unset key gives, is replaced by mode 3 so that one
		// mode is selected by default.
		if(UniversalPlayerPrefs.GetInt("GameMode") == 0){
			UniversalPlayerPrefs.SetInt("GameMode", 3);
			UniversalPlayerPrefs.Save();
		}
		if(UniversalPlayerPrefs.GetInt("GameMode") == _id){
			renderer.material.mainTexture = _shelves.gameModeGlow;
		}
		// The locker's renderers are hidden and it is moved away only here; Unlock only animates
		// it, so the removed state appears from the next Start.
		if(UniversalPlayerPrefs.GetInt("GameModeUnlocked"+_id) == 1){
			_locker.transform.GetChild(0).renderer.enabled = false;
			_locker.transform.GetChild(1).renderer.enabled = false;
			_locker.transform.localPosition = new Vector3(_locker.transform.localPosition.x, -1000f, _locker.transform.localPosition.z);
		}
	}
	
	void Update () {
		
	}
	
	public void Selected(){
		if(_shelves.RootScript._control){
			if(UniversalPlayerPrefs.GetInt("GameModeUnlocked"+_id) == 1){ //if mode_n_is_unlock
				transform.GetChild(0).particleSystem.Play();
				GameObject.Find("MainCamera").SendMessage("ModeIsChosenSound");
				// Picking the mode that is already current only plays the particles and sound;
				// nothing is saved.
				if (UniversalPlayerPrefs.GetInt("GameMode") != _id)
				{
					GameObject.Find("Shelves").SendMessage("GameModeTextureReset");
					renderer.material.mainTexture = _shelves.gameModeGlow;
					if (UniversalPlayerPrefs.GetInt("AlkMessMode") == 0){
						UniversalPlayerPrefs.SetInt("AlkMessMode",1);
					}
					UniversalPlayerPrefs.SetInt("GameMode", _id);
					UniversalPlayerPrefs.Save();
				}
			}
			else {
				GameObject.Find("MainCamera").SendMessage("ModeIsLockedSound");
				_locker.animation.CrossFade("LockerLocked");
			}
		}
	}
	
	public void Unlock(){
		UniversalPlayerPrefs.SetInt("GameModeUnlocked"+_id,1);
		if (UniversalPlayerPrefs.GetInt("GameModeUnlockedPrep") == _id){
			UniversalPlayerPrefs.DeleteKey("GameModeUnlockedPrep");		
		}
		UniversalPlayerPrefs.Save();
		_locker.animation.CrossFade("LockerFall");
		GameObject.Find("MainCamera").SendMessage("ModeIsUnlockedSound");
	}
}
