/*
 * Holds the game's sound effects and the music track; each effect method plays its source only if
 * one is assigned. The music on/off choice is stored in the "MusicOFF" pref. `Start` applies the
 * stored choice, and `MusicSwitch` flips it, saves it and updates the label sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSoundManager : MonoBehaviour {

    public AudioSource _click;
    public AudioSource _stars;
    public AudioSource _modeIsChosen;
    public AudioSource _shoeIsChosen;
    public AudioSource _modeIsLocked;
    public AudioSource _modeIsUnlocked;
    public AudioSource _jarFlies;
    public AudioSource _shoe;
    public AudioSource _music;
    public Image _musicLabel;
    public Sprite _musON;
    public Sprite _musOFF;

    private void Start()
    {
        // Any stored value other than 1 means music plays. The label then shows the `_musOFF`
        // sprite, so the icon offers the opposite action.
        if (UniversalPlayerPrefs.GetInt("MusicOFF") != 1)
        {
            _musicLabel.sprite = _musOFF;
            _music.Play();
        }
        else _musicLabel.sprite = _musON; 
    }

    /// <summary>
    /// Flips the stored music flag and saves it straight away, so the choice persists. Both
    /// branches also swap the sprite, play the label's particle system and play the click sound.
    /// </summary>
    public void MusicSwitch()
    {
        if (UniversalPlayerPrefs.GetInt("MusicOFF") != 1)
        {
            _music.Stop();
            UniversalPlayerPrefs.SetInt("MusicOFF", 1);
            UniversalPlayerPrefs.Save();
            _musicLabel.sprite = _musON;
            _musicLabel.gameObject.particleSystem.Play();
            ClickSound();
        }
        else
        {
            _music.Play();
            UniversalPlayerPrefs.SetInt("MusicOFF", 0);
            UniversalPlayerPrefs.Save();
            _musicLabel.sprite = _musOFF;
            _musicLabel.gameObject.particleSystem.Play();
            ClickSound();
        }
    }

	/// <summary>
	/// The null checks let unassigned sources stay silent instead of throwing.
	/// </summary>
	public void ClickSound () { if(_click!=null) _click.Play(); }

    public void StarSound () { if(_stars!=null) _stars.Play(); }

    public void ModeIsChosenSound () { if(_modeIsChosen!=null)_modeIsChosen.Play(); }

    public void ShoeIsChosenSound () { if(_shoeIsChosen!=null)_shoeIsChosen.Play(); }

    public void ModeIsLockedSound () { if(_modeIsLocked!=null)_modeIsLocked.Play(); }

    public void JarFliesSound () { if(_jarFlies!=null)_jarFlies.Play(); }

    public void ShoeSound () { if(_shoe!=null)_shoe.Play(); }

    public void ModeIsUnlockedSound () { if(_modeIsUnlocked!=null)_modeIsUnlocked.Play(); }
}
