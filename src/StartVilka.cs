/*
 * Connects to Google Play in-app billing when told a connection exists and then enables in-app
 * purchases on the scene object named InnApp. Initialization joins the five key fields into one
 * key for GoogleIAB.init and subscribes BillingSupported to the billing-supported event.
 */
using UnityEngine;
using Prime31;

public class StartVilka : MonoBehaviour
{
	public string[] _productList;	
	private string _5 = "YOUR_GOOGLE_PLAY_LICENSE_KEY_PART_1";
	private string _2 = "YOUR_GOOGLE_PLAY_LICENSE_KEY_PART_2";
	private string _1 = "YOUR_GOOGLE_PLAY_LICENSE_KEY_PART_3";
	private string _3 = "YOUR_GOOGLE_PLAY_LICENSE_KEY_PART_4";
	private string _4 = "YOUR_GOOGLE_PLAY_LICENSE_KEY_PART_5";

	private void Initialization(bool internet)
	{
			if (internet == true) {
				Debug.Log("Android");
				// The key is joined in the order _5, _2, _1, _3, _4, so swapping field values
				// changes the key.
				GoogleIAB.init (_5 + _2 + _1 + _3 + _4);
				// Removing the handler before adding it keeps repeated calls from subscribing it
				// twice.
				GoogleIAB.billingSupportedEvent -= BillingSupported;
				GoogleIAB.billingSupportedEvent += BillingSupported;
			}
	}
	static void BillingSupported()
	{
		GameObject.Find("InnApp").SendMessage("ActivateInApps");
	}
	public void LBReport()
	{
	}
}
