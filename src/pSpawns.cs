/*
 * Holds car prefabs; pSpawn instantiates goPolice from this shared object.
 */
using UnityEngine;

public class pSpawns : MonoBehaviour {

	public GameObject goPolice;
	public GameObject goAmbulance;
	public GameObject[] CarAI;

}
