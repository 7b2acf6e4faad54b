using UnityEngine;
using System.Collections;

public class ReleasedFlies : MonoBehaviour
{
	public Texture2D[] _textures;

	void Start ()
	{		
	}

	void Update ()
	{	
	}

	/// <summary>
	/// countAndId.x is the number of flies to animate, rounded up. countAndId.y, also rounded up, is a 1-based
	/// index into _textures, so it must be at least 1.
	/// </summary>
	public IEnumerator ReleaseFlies (Vector2 countAndId)
	{
		// Moving out from under "Shelves" keeps the flies from following that parent's transform.
		if (transform.parent.name == "Shelves") {
			transform.parent = transform.parent.parent;	
		}

		yield return new WaitForSeconds (1.3f);
		int _i = 0;
		while (_i < Mathf.CeilToInt(countAndId.x)) {
			transform.GetChild (_i).GetChild (0).renderer.material.mainTexture = _textures [Mathf.CeilToInt(countAndId.y) - 1];
			transform.GetChild (_i).animation.Play ();	
			_i++;
		}
	}
}
