/*
 * Sets on for any Spawn-tagged pSpawn this trigger enters; pSpawn acts only after its cooldown.
 */
using UnityEngine;

public class pAIDetect : MonoBehaviour {

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.CompareTag ("Spawn"))
		{
			col.gameObject.GetComponent<pSpawn>().on = true;
		}
	}
}
