/*
 * Spins 180 degrees per second; a Player touch adds 10 score, plays sndCoin, spawns the text
 * prefab and removes the coin.
 */
using UnityEngine;

public class pCoin : MonoBehaviour {

	public GameObject text;

	void Update () 
	{
		transform.Rotate (0,180 * Time.deltaTime, 0);
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.CompareTag("Player"))
		{
			GameObject.Find ("Car_Player").GetComponent<pPlayer>().scores += 10;
			GameObject.Find ("sndCoin").GetComponent<AudioSource>().Play ();
			Instantiate (text, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
}
