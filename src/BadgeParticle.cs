/*
 * Shows a badge whose material follows a stored level kept under "Badge" plus the object's name
 * without its first character. SetStartTexture reveals it using the materials that Splash applies
 * one level lower. Splash plays the child particle system and a sound, then applies the current
 * level's material.
 */
using UnityEngine;

public class BadgeParticle : MonoBehaviour {
	
	public Material _ActiveMat1;
	public Material _ActiveMat2;
	public Material _ActiveMat3;
	
	public void SetStartTexture () {
		renderer.enabled=true;
		// Levels 2 and 3 map to the materials Splash uses for 1 and 2. Any other value keeps the
		// current material.
		switch(UniversalPlayerPrefs.GetInt("Badge"+gameObject.name.Remove(0, 1))){
			case 2:
				renderer.material = _ActiveMat1;
				break;
			case 3:
				renderer.material = _ActiveMat2;
				break;
			default:
			break;
		}
	}
	
	public void Splash () {
		transform.GetChild(0).particleSystem.Play();
		GameObject.Find("SoundCareer2").audio.Play();
		switch(UniversalPlayerPrefs.GetInt("Badge"+gameObject.name.Remove(0, 1))){
			case 1:
				renderer.material = _ActiveMat1;
				break;
			case 2:
				renderer.material = _ActiveMat2;
				break;
			case 3:
				renderer.material = _ActiveMat3;
				break;
			default:
			break;
		}
	}
	
	public void TurnRendererOff () {
		renderer.enabled = false;
	}
}
