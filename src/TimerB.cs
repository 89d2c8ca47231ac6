/*
 * Counts whole seconds of play at normal time scale in s and shows them on this object's Text as
 * minutes:seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerB : MonoBehaviour {

	private Text txt;
	private float t;
	public int s;

	void Awake ()
	{
		txt = GetComponent<Text>();
	}

	void Update ()
	{
		if (Time.timeScale == 1)
		{
			t += Time.deltaTime;
			if (t > 1)
			{
				t = 0;
				s += 1;
				// Pads single-digit seconds, e.g. s = 65 shows 1:05.
				if (s%60 < 10)
				{
					txt.text = (s/60).ToString () + ":0" + (s%60).ToString ();
				}
				else
				{
					txt.text = (s/60).ToString () + ":" + (s%60).ToString ();
				}
			}
		}
	}
}
