/*
 * Holds true while a collider is inside this trigger, false after one leaves.
 */
using UnityEngine;

public class pCarInGround : MonoBehaviour {

	public bool inGround = false;

	void OnTriggerEnter ()
	{
		inGround = true;
	}

	void OnTriggerExit ()
	{
		inGround = false;
	}
}
