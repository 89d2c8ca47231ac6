/*
 * On enable, unless scores is set, saves the player's score and reads the survival seconds from
 * TimerB. txtYT shows this run as minutes:seconds, and BTIME keeps the longest run, shown in
 * txtBT. With no stored BTIME, txtBT is cleared and this run becomes the best.
 */
using UnityEngine;
using UnityEngine.UI;

public class pLoseBT : MonoBehaviour {

	public Text txtBT;
	public Text txtYT;
	public bool scores;

	void OnEnable ()
	{
		if (!scores)
		{
			// pPlayer reads SCORES back in Awake, so the score carries into the next scene.
			PlayerPrefs.SetInt ("SCORES", GameObject.Find ("Car_Player").GetComponent<pPlayer>().scores);
			if (!PlayerPrefs.HasKey ("BTIME"))
			{
				txtBT.text = string.Empty;
				PlayerPrefs.SetInt ("BTIME", GameObject.Find ("TimerB").GetComponent<TimerB>().s);
			
				if (GameObject.Find ("TimerB").GetComponent<TimerB>().s%60 < 10)
				{
					txtYT.text = (GameObject.Find ("TimerB").GetComponent<TimerB>().s/60).ToString () + ":0" + (GameObject.Find ("TimerB").GetComponent<TimerB>().s%60).ToString ();
				}
				else
				{
					txtYT.text = (GameObject.Find ("TimerB").GetComponent<TimerB>().s/60).ToString () + ":" + (GameObject.Find ("TimerB").GetComponent<TimerB>().s%60).ToString ();
				}
			}
			else
			{
				// Only a longer run replaces the best, e.g. stored 90 and run 120 gives 2:00.
				if (PlayerPrefs.GetInt ("BTIME") < GameObject.Find ("TimerB").GetComponent<TimerB>().s)
				{
					PlayerPrefs.SetInt ("BTIME", GameObject.Find ("TimerB").GetComponent<TimerB>().s);
				}
				
				if ((PlayerPrefs.GetInt ("BTIME"))%60 < 10)
				{
					txtBT.text = (PlayerPrefs.GetInt ("BTIME")/60).ToString () + ":0" + (PlayerPrefs.GetInt ("BTIME")%60).ToString ();
				}
				else
				{
					txtBT.text = (PlayerPrefs.GetInt ("BTIME")/60).ToString () + ":" + (PlayerPrefs.GetInt ("BTIME")%60).ToString ();
				}
				
				if (GameObject.Find ("TimerB").GetComponent<TimerB>().s%60 < 10)
				{
					txtYT.text = (GameObject.Find ("TimerB").GetComponent<TimerB>().s/60).ToString () + ":0" + (GameObject.Find ("TimerB").GetComponent<TimerB>().s%60).ToString ();
				}
				else
				{
					txtYT.text = (GameObject.Find ("TimerB").GetComponent<TimerB>().s/60).ToString () + ":" + (GameObject.Find ("TimerB").GetComponent<TimerB>().s%60).ToString ();
				}
			}
		}
	}
}
