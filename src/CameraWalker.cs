/*
 * Moves this camera from its current spot to `_endPosition` by building an eased animation clip at
 * run time, and plays it back in reverse to return. `ToPalatka` must run before `OtPalatka`: it
 * stores the start position and registers the "palatka" clip that `OtP` plays in reverse. While
 * the camera is away, the GUI is faded out and root control is off.
 */
using UnityEngine;
using System.Collections;

public class CameraWalker : MonoBehaviour
{
    private bool _toPalatka;
    private Vector3 _ishodnik = Vector3.zero;
    public Vector3 _endPosition = Vector3.zero;

    public GUIScript _gui;
    public AnimationClip _palatka;
    private float _duration = 3f;

    public void ToPalatka()
    {
        // Runs only once per trip and only while the GUI is in mode 1; `_toPalatka` is cleared
        // again at the end of `OtP`.
        if (!_toPalatka && _gui._mode == 1)
        {
            _gui.FadeOut();
            _gui.root._control = false;
            // The local position is saved before detaching. After the parent is removed,
            // `localPosition` is in world space, so the curves start from the world position.
            _ishodnik = transform.localPosition;
            transform.parent = null;
            // On the first call, the "P" clip is copied and its length becomes the duration. Later
            // calls reuse the copy and overwrite its three position curves.
            if (!_palatka)
            {
                _palatka = Instantiate(animation["P"].clip) as AnimationClip;
                _duration = animation["P"].length;
            }
            AnimationCurve curveX = AnimationCurve.EaseInOut(0f, transform.localPosition.x, _duration, _endPosition.x);
            _palatka.SetCurve("", typeof(Transform), "localPosition.x", curveX);
            AnimationCurve curveY = AnimationCurve.EaseInOut(0f, transform.localPosition.y, _duration, _endPosition.y);
            _palatka.SetCurve("", typeof (Transform), "localPosition.y", curveY);
            AnimationCurve curveZ = AnimationCurve.EaseInOut(0f, transform.localPosition.z, _duration, _endPosition.z);
            _palatka.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
            animation.AddClip(_palatka, "palatka");
            animation["palatka"].speed = 1f;
            animation.CrossFade("palatka");
            GameObject.Find("shop").SendMessage("StartLoad");
            GameObject.Find("Statistic").SendMessage("GiviIsVisited");
            _toPalatka = true;
        }
    }

    public void OtPalatka()
    {
        StartCoroutine("OtP");
    }

    private IEnumerator OtP()
    {
        animation.CrossFade("palatka");
        // Starts at the clip's end with speed -1, so the move plays backwards to the start point
        // over one clip length.
        animation["palatka"].time = animation["palatka"].length;
        animation["palatka"].speed = -1;
        yield return new WaitForSeconds(animation["palatka"].length);
        animation.Stop();
        // Reattaches the camera to "Camera001" before restoring the saved local position, so the
        // offset is applied relative to that parent.
        transform.parent = GameObject.Find("Camera001").transform;
        transform.localPosition = _ishodnik;
        _gui.FadeIn();
        _gui.root._control = true;
        _toPalatka = false;
    }
}
