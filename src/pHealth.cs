/*
 * Bobs around its start point and gives Car_Player 10 health when a Player touches it.
 */
using UnityEngine;

public class pHealth : MonoBehaviour {

	private Transform tr;
	private float dy;
	private float yy, xx, zz;

	void Awake ()
	{
		tr = transform;
		yy = tr.position.y + 1.5f;
		xx = tr.position.x;
		zz = tr.position.z;
	}

	void Update () 
	{
		// Swings ±0.7 around 1.5, so height runs 0.8 to 2.2 above placement.
		dy = Mathf.Sin (Time.time * 5) * 0.7f;
		tr.position = new Vector3 (xx,yy + dy,zz);
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.CompareTag("Player"))
		{
			GameObject.Find ("sndHealth").GetComponent<AudioSource>().Play ();
			GameObject.Find ("Car_Player").GetComponent<pPlayer>().health += 10;
			Destroy (gameObject);
		}
	}
}
