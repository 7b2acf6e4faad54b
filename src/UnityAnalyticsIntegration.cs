/*
 * Three seconds after Start, starts the Unity Analytics SDK, but only when the stored
 * AnaliticsAreAvaleble value is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;


public class UnityAnalyticsIntegration : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine ("DelaiedStart");
	}
	
	IEnumerator DelaiedStart(){
		yield return new WaitForSeconds(3f);
		if (UniversalPlayerPrefs.GetInt ("AnaliticsAreAvaleble") == 1) {
			UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_APP_ID");
		}
	}
}
