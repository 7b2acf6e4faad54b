/*
 * Opens a mail link on click, but only when the GUI's previous mode is 1.
 */
using UnityEngine;

public class MailAgent : MonoBehaviour 
{
	public GUIScript _gui;



	public void OnClick()
	{
		if (_gui._prevmode == 1)
			Application.OpenURL("mailto:info@studio.example");
	}	

}
