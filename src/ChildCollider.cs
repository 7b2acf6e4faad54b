/*
 * Forwards the collisions and the Shoot, SetMassa and StrongKick messages it receives to the
 * same-named methods on its parent, so hits on this child are handled by the parent.
 */
using UnityEngine;

public class ChildCollider : MonoBehaviour
{
	private void Shoot (Vector3 _source)
	{
		transform.parent.gameObject.SendMessage("Shoot",_source);
	}

	private void SetMassa (int _newMassa)
	{
		transform.parent.gameObject.SendMessage("SetMassa",_newMassa);
	}


	private void StrongKick (int _power)
	{
		transform.parent.gameObject.SendMessage("StrongKick",_power);
	}

	private void OnCollisionEnter (Collision _other)
	{
		transform.parent.gameObject.SendMessage("OnCollisionEnter",_other);
	}
}
