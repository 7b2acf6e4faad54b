using UnityEngine;

public class ChildCollider : MonoBehaviour
{
	/// <summary>
	/// Forwards hits and collisions to the parent, so the parent's handlers also receive them from
	/// child colliders.
	/// </summary>
	private void Shoot (Vector3 _source)
	{
		transform.parent.gameObject.SendMessage("Shoot",_source);
	}

	private void SetMassa (int _i)
	{
		transform.parent.gameObject.SendMessage("SetMassa",_i);
	}


	private void StrongKick (int _d)
	{
		transform.parent.gameObject.SendMessage("StrongKick",_d);
	}

	private void OnCollisionEnter (Collision _other)
	{
		transform.parent.gameObject.SendMessage("OnCollisionEnter",_other);
	}
}
