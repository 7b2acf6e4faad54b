/*
 * Drives one sliding shelf panel that moves along its local Y axis by `scrollShift`. A shift of 0
 * is closed and `scrollShiftMin` is fully open; positive values only occur while the other shelf
 * is open. Each frame, `Update` first runs the handler for the current `shelvesState`, then writes
 * the position, then lets `touchControls` read touches. A swipe on the handle starts a manual
 * drag, and a tap toggles the shelf between open and closed. When a drag is released, the shelf
 * auto-scrolls open or closed. `_isHidden` is read by the opposite shelf, and `_gui._mode` is set
 * on every visible change.
 */
using System.Collections;
using UnityEngine;

public class BokShelves : MonoBehaviour
{
    /// <summary>
    /// Values are stored in the int field `shelvesState`, so every comparison and assignment casts
    /// through this enum.
    /// </summary>
    public enum shelvesStates
    {
        AutoScrollUp,
        AutoScrollDown,
        ManualScroll,
        Active,
        Hidden
    }

    public TouchExtended TouchExtended;
    public TouchesManager TouchesManager;
    private RootScript RootScript;
    private TouchExtended swipeTouch;
    public string _shelfTag = "handle3";
    /// <summary>
    /// Upper limit for the small upward nudge applied while hidden and the opposite shelf is open.
    /// </summary>
    private float scrollShiftHiddenMax = 0.003f;
    /// <summary>
    /// Fully open position; reaching it in a scroll puts the shelf in the Active state.
    /// </summary>
    private float scrollShiftMin = -0.0078f;
    public GUIScript _gui;
    /// <summary>
    /// Added or subtracted once per frame. At 0.05 it is larger than the whole 0.0078 travel, so
    /// one step from 0 reaches -0.05 and is clamped to the open position.
    /// </summary>
    public float shelvesAutoScrollSpeed = 0.05f;
    public float scrollShift;
    /// <summary>
    /// Read in `hiddenUpdate` to push this shelf aside while the other one is shown.
    /// </summary>
    public BokShelves _opositeShelf;
    public int shelvesState;
    public bool _isHidden = true;
    private bool _rewardAction;
    private bool _iscounted;
    private bool _isLevelUpAsked;

    // Use this for initialization
    private void Start()
    {
        // Needs an object named "MainHouses" with a RootScript in the scene; `touchControls` reads
        // its `_control` flag every frame.
        this.RootScript = (RootScript)GameObject.Find("MainHouses").GetComponent("RootScript");
        shelvesState = (int)shelvesStates.Hidden;
        _gui._mode = 1;
    }

    // Update is called once per frame
    public void Update()
    {
        switch (shelvesState)
        {
            case (int)shelvesStates.AutoScrollUp:
                // A positive shift means the shelf was pushed up by `hiddenUpdate`; instead of
                // scrolling, it drops straight to Hidden and keeps that shift.
                if (scrollShift <= 0f)
                {
                    autoScrollUpUpdate();
                }
                else
                {
                    shelvesState = (int)shelvesStates.Hidden;
                    _isHidden = true;
                }
                updateShelvesPos();
                break;

            case (int)shelvesStates.AutoScrollDown:
                if (scrollShift <= 0f)
                {
                    autoScrollDownUpdate();
                }
                else
                {
                    shelvesState = (int)shelvesStates.Hidden;
                    _isHidden = true;
                }
                updateShelvesPos();
                break;

            case (int)shelvesStates.ManualScroll:
                if (scrollShift <= 0f)
                {
                    manualScrollUpdate();
                }
                else
                {
                    shelvesState = (int)shelvesStates.Hidden;
                    _isHidden = true;
                }
                updateShelvesPos();
                break;

            case (int)shelvesStates.Active:
                activeUpdate();
                updateShelvesPos();
                break;

            case (int)shelvesStates.Hidden:
                hiddenUpdate();
                updateShelvesPos();
                break;

            default:
                Debug.LogError("Undefined shelvesState");
                break;
        }
        // Runs after the state handler, so a state set by a touch here takes effect on the next
        // frame.
        touchControls();    
    }

    private void autoScrollUpUpdate()
    {
        // Closing moves toward 0; on reaching it the value is clamped so the shelf never
        // overshoots into the positive range.
        scrollShift += shelvesAutoScrollSpeed;
        if (scrollShift >= 0f)
        {
            scrollShift = 0f;
            shelvesState = (int)shelvesStates.Hidden;
            _isHidden = true;
            _gui._mode = 5;
        }
    }

    private void autoScrollDownUpdate()
    {
        scrollShift -= shelvesAutoScrollSpeed;
        // Opening moves toward the negative limit; arrival switches to Active and sets the
        // "AlkMessBadge" pref to 1 the first time.
        if (scrollShift <= scrollShiftMin)
        {
            scrollShift = scrollShiftMin;
            shelvesState = (int)shelvesStates.Active;
            
            if (UniversalPlayerPrefs.GetInt("AlkMessBadge")==0)
            {
                UniversalPlayerPrefs.SetInt("AlkMessBadge", 1);
                UniversalPlayerPrefs.Save();
            }

            if (!_iscounted)
            {
                _iscounted = true;
            }
            _isHidden = false;
            _gui._mode = 2;
        }
    }

    private void manualScrollUpdate()
    {
        if (swipeTouch.exists)
        {
            // Adds the touch's horizontal world-space drag since the last update, with the sign
            // flipped for "Rpolka" so both shelves open with an outward swipe. The handle's local
            // z divided by 106 is passed to the conversion.
            scrollShift += ((transform.name == "Rpolka") ? -1 : 1) * swipeTouch.swipeDeltaPosSinceUpdateInWorld(transform.FindChild("HandleParent/Handle").localPosition.z / 106f).x;
            // "Lpolka" opens on swipe direction 1 and closes on 0; the other shelf uses the
            // mirrored directions.
            if (transform.name == "Lpolka")
            {
                if (scrollShift <= scrollShiftMin && swipeTouch.swipeDirection() == 1)
                {
                    scrollShift = scrollShiftMin;
                    shelvesState = (int)shelvesStates.Active;
                    _isHidden = false;
                    _gui._mode = 2;
                }
                else
                {
                    if (scrollShift > 0 && swipeTouch.swipeDirection() == 0)
                    {
                        scrollShift = 0;
                        shelvesState = (int)shelvesStates.Hidden;
                        _isHidden = true;
                        _gui._mode = 5;
                    }
                }
            }
            else
            {
                if (scrollShift <= scrollShiftMin && swipeTouch.swipeDirection() == 0)
                {
                    scrollShift = scrollShiftMin;
                    shelvesState = (int)shelvesStates.Active;
                    if (UniversalPlayerPrefs.GetInt("AlkMessBadge") == 0)
                    {
                        UniversalPlayerPrefs.SetInt("AlkMessBadge", 1);
                        UniversalPlayerPrefs.Save();
                    }
                    _isHidden = false;
                    _gui._mode = 2;
                }
                else
                {
                    if (scrollShift > 0 && swipeTouch.swipeDirection() == 1)
                    {
                        scrollShift = 0;
                        shelvesState = (int)shelvesStates.Hidden;
                        _isHidden = true;
                        _gui._mode = 5;
                    }
                }
            }          
        }
        else
        {
            // On release, a swipe toward opening needs only 1/36 of the travel (shift at or below
            // about -0.000217) to finish opening. A swipe toward closing must still be within 1/36
            // of fully open (at or below about -0.00758) to stay open. Anything else auto-scrolls
            // closed.
            if (transform.name == "Lpolka")
            {
                if (((swipeTouch.swipeDirection() == 1) && (scrollShift <= (scrollShiftMin / 36))) || (swipeTouch.swipeDirection() == 0 && scrollShift <= (scrollShiftMin * 35 / 36)))
                {
                    shelvesState = (int)shelvesStates.AutoScrollDown;
                    _isHidden = false;
                    _gui._mode = 2;
                }
                else
                {
                    shelvesState = (int)shelvesStates.AutoScrollUp;
                    _isHidden = false;
                    _gui._mode = 2;
                }
            }
            else
            {
                if (((swipeTouch.swipeDirection() == 0) && (scrollShift <= (scrollShiftMin / 36))) || (swipeTouch.swipeDirection() == 1 && scrollShift <= (scrollShiftMin * 35 / 36)))
                {
                    shelvesState = (int)shelvesStates.AutoScrollDown;
                    _isHidden = false;
                    _gui._mode = 2;
                }
                else
                {
                    shelvesState = (int)shelvesStates.AutoScrollUp;
                    _isHidden = false;
                    _gui._mode = 2;
                }
            }
        }
    }

    private void activeUpdate()
    {

    }

    /// <summary>
    /// Keeps the shelf clear of the opposite one. If the opposite shelf is open, this shelf rises
    /// in steps of twice the speed until it reaches `scrollShiftHiddenMax`. Otherwise it sinks back
    /// to 0. With speed 0.05, one step from 0 gives 0.1, which is clamped to 0.003 on the next
    /// frame. On the way down, 0.003 - 0.05 is not above 0, so the shift snaps to 0.
    /// </summary>
    private void hiddenUpdate()
    {
        if (_opositeShelf) {
            if (_opositeShelf._isHidden == false)
            {
                if (scrollShift < scrollShiftHiddenMax) 
                {
                    scrollShift += shelvesAutoScrollSpeed * 2;
                }               
                else 
                {
                    scrollShift = scrollShiftHiddenMax;
                }

            }
            else
            {
                if (scrollShift - shelvesAutoScrollSpeed > 0)
                    scrollShift -= shelvesAutoScrollSpeed * 2;
                else
                    scrollShift = 0;
            }
        }
           
    }

    /// <summary>
    /// Switches `TouchesManager` to script 2 whenever the shelf is not hidden, and back to script 0
    /// when it is. The calls are made only on a change of state.
    /// </summary>
    private void stateTouchLayersUpdater()
    {
        if (shelvesState == (int)shelvesStates.Hidden)
        {
            if (this.TouchesManager.scriptIsActive(2)) this.TouchesManager.setActiveScript(0);
        }
        else
        {
            if (!this.TouchesManager.scriptIsActive(2))
                this.TouchesManager.setActiveScript(2);
        }
    }

    public void updateShelvesPos()
    {           
        // X and Z are forced to 0, so the shelf's only local offset is the scroll shift.
        transform.localPosition = new Vector3(0, scrollShift, 0);
    }

    private void touchControls()
    {
        // When the root control flag is off, no touch input reaches the shelf.
        if (this.RootScript._control)
        {
            foreach (TouchExtended touch in this.TouchesManager.touches)
            {
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.currPos), out hit))
                {
                    if (hit.collider.tag == _shelfTag)
                    {
                        // A swipe on the handle takes over the shelf only if it is not already in
                        // ManualScroll. The first swiping touch stays captured in `swipeTouch`
                        // until the state changes.
                        if ((touch.swipeDirection() == 1) || (touch.swipeDirection() == 0))
                        {
                            if (shelvesState != (int)shelvesStates.ManualScroll)
                            {
                                shelvesState = (int)shelvesStates.ManualScroll;
                                _isHidden = false;
                                _gui._mode = 2;
                                swipeTouch = touch;
                            }
                        }
                    }
                }
                RaycastHit hit2;
                // A tap on the handle toggles the shelf. Active starts closing, Hidden starts
                // opening, and the moving states ignore taps.
                if (touch.isTouch())
                {
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(touch.currPos), out hit2))
                    {
                        if (hit2.collider.tag == _shelfTag)
                        {
                            if (shelvesState == (int)shelvesStates.Active)
                            {
                                shelvesState = (int)shelvesStates.AutoScrollUp;
                                _isHidden = false;
                                _gui._mode = 2;
                            }
                            else
                            {
                                if (shelvesState == (int)shelvesStates.Hidden)
                                {
                                    shelvesState = (int)shelvesStates.AutoScrollDown;
                                    _isHidden = false;
                                    _gui._mode = 2;
                                }
                            }
                        }
                    }                                       
                }

            }
        }
    }

    /// <summary>
    /// Counts how many of the 18 levels have a "FliesForLevel" target no greater than the matching
    /// "TotalKilledFly" count, using keys numbered 1 to 18. Only when all 18 pass does it flag the
    /// reward and open the shelf.
    /// </summary>
    private void AskForLevelUp()
    {
        _isLevelUpAsked = true;
        int levelsMet = 0;
        for (int i = 0; i < 18;i++ )
        {
            if (UniversalPlayerPrefs.GetInt("FliesForLevel" + (i+1))<=UniversalPlayerPrefs.GetInt("TotalKilledFly" + (i+1)))
            {
                levelsMet++;
            }
        }
        if (levelsMet==18)
        {
            _rewardAction = true;
            shelvesState = (int)shelvesStates.AutoScrollDown;
            _gui._mode = 2;
        }
    }

    /// <summary>
    /// Waits one second, starts closing the shelf, then waits another second before clearing the
    /// reward flag and sending "LevelReward" to "MainHouses".
    /// </summary>
    private IEnumerator ShowSecondShelf()
    {
        yield return new WaitForSeconds(1f);
        shelvesState = (int)shelvesStates.AutoScrollUp;
        _gui._mode = 2;
        yield return new WaitForSeconds(1f);
        _rewardAction = false;
        GameObject.Find("MainHouses").SendMessage("LevelReward");
    }
}
