/*
 * Every 5 seconds counts Police-tagged objects and lights a matching number of five stars; star
 * needs at least five entries, since each branch sets indices 0 to 4.
 */
using UnityEngine;

public class pStars : MonoBehaviour {

	public GameObject[] star;
	private float t;
	private int police;

	void Update () 
	{
		t += Time.deltaTime;
		if (t > 5)
		{
			t = 0;
			police = GameObject.FindGameObjectsWithTag ("Police").Length;
			Debug.Log ("X=" + police.ToString ());
			// Above 15 lights 5, above 10 lights 4, above 7 lights 3, above 5 lights 2, above 3
			// lights 1; e.g. 9 lights stars 0 to 2.
			if (police > 15)
			{
				for (int i = 0; i < 5; i++)
				{
					star[i].SetActive (true);
				}
			}
			else if (police > 10)
			{
				for (int i = 0; i < 4; i++)
				{
					star[i].SetActive (true);
				}
				for (int i = 4; i < 5; i++)
				{
					star[i].SetActive (false);
				}
			}
			else if (police > 7)
			{
				for (int i = 0; i < 3; i++)
				{
					star[i].SetActive (true);
				}
				for (int i = 3; i < 5; i++)
				{
					star[i].SetActive (false);
				}
			}
			else if (police > 5)
			{
				for (int i = 0; i < 2; i++)
				{
					star[i].SetActive (true);
				}
				for (int i = 2; i < 5; i++)
				{
					star[i].SetActive (false);
				}
			}
			else if (police > 3)
			{
				for (int i = 0; i < 1; i++)
				{
					star[i].SetActive (true);
				}
				for (int i = 1; i < 5; i++)
				{
					star[i].SetActive (false);
				}
			}
			else
			{
				for (int i = 0; i < 5; i++)
				{
					star[i].SetActive (false);
				}
			}
		}

	}
}
