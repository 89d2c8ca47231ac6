/*
 * Switches to the scene named Game whenever SetLevel is called.
 */
using UnityEngine;

public class LoadLevel1 : MonoBehaviour {
	
	
	public void SetLevel () {
	
		Application.LoadLevel("Game");
	
	}
}
