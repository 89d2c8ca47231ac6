/*
 * Spawns one goPolice car from pSpawns facing the player when on is set and the 5-second cooldown
 * has ended, then restarts the cooldown.
 */
using UnityEngine;

public class pSpawn : MonoBehaviour {

	public bool on;
	private Transform trpl;
	private pSpawns spwns;
	private GameObject go;
	private float t;

	void Awake ()
	{
		t = 5;
		trpl = GameObject.Find ("Car_Player").GetComponent<Transform>();
		spwns = GameObject.Find ("SpawnBots").GetComponent<pSpawns>();
		Destroy (GetComponent<MeshRenderer>());
	}

	void Update () 
	{
		t -= Time.deltaTime;
		if (t <= 0)
		{
			t = 0;
		}
		else
		{
			// During cooldown any request is dropped, so on must be set again after t reaches 0.
			on = false;
		}

		if (on)
		{
			if (t == 0)
			{
				go = Instantiate (spwns.goPolice, transform.position + new Vector3 (0,1,0), Quaternion.identity) as GameObject;
				go.transform.LookAt (trpl);
				on = false;
				t = 5;
			}
		}
	}
}
