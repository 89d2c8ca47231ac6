/*
 * Keeps this shadow under player at height -0.13, copying only its yaw.
 */
using UnityEngine;

public class pShadow : MonoBehaviour {

	public Transform player;
	
	void Update () 
	{
		transform.position = new Vector3 (player.position.x, -0.13f, player.position.z);
		transform.rotation = Quaternion.Euler (0,player.rotation.eulerAngles.y,0);
	}
}
