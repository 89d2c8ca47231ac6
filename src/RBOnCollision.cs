/*
 * Hands this Rigidbody to the physics engine once anything collides with it.
 */
using UnityEngine;

public class RBOnCollision : MonoBehaviour {

	private void OnCollisionEnter(Collision col)
	{
		GetComponent<Rigidbody>().isKinematic = false;
	}
}
