using UnityEngine;

/// <summary>
/// A marker that calls for attention: AlertStart shows it, AlertEnd hides it.
/// </summary>
public class Alert : MonoBehaviour
{
	private bool _activated;

	public void AlertStart()
	{
		_activated = true;
		if (renderer)
		{
			renderer.enabled = true;
		}
	}

	public void AlertEnd()
	{
		_activated = false;
		if (renderer)
		{
			renderer.enabled = false;
		}
	}

	public bool IsActivated()
	{
		return _activated;
	}
}
