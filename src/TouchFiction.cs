using UnityEngine;

public class TouchFiction{
	public Vector3 position;
	//
	// Summary:
	//     Describes touch phase.
	public TouchPhase phase;
	//
	// Summary:
	//     The unique index for touch.
	public int fingerId;
}
