/*
 * Restores normal time speed on wake, undoing any earlier pause or slowdown.
 */
using UnityEngine;

public class SetTimeAt : MonoBehaviour {

	void Awake ()
	{
		Time.timeScale = 1;
	}
}
