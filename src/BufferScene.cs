/*
 * Immediately starts loading MainMenu, and meanwhile draws the splash full screen height, centered
 * horizontally.
 */
using UnityEngine;

public class BufferScene : MonoBehaviour
{
	public GUIStyle _style;
	public Texture _splash;
	
	void Start ()
	{
		Application.LoadLevel ("MainMenu");
	}

	void OnGUI () 
	{
		if(_splash != null) GUI.Label(new Rect(Screen.width/2-(Screen.height*1136/1280), 0, Screen.height*1136/640, Screen.height), _splash, _style);
	}
}
