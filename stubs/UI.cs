// Stand-in for Unity's UI (UnityEngine.UI Text, Image, Button): written for this project from how
// the game's scripts call it. The state is kept so it can be read back; a Button's click is wired
// by the scene to the method a player triggers, and the host presses it.
using System;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		/// <summary>What a click calls (set by the scene).</summary>
		public Action onClick;

		/// <summary>Host: a player's click.</summary>
		public void Click ()
		{
			if (onClick != null && enabled && gameObject.activeInHierarchy) onClick ();
		}
	}
}
