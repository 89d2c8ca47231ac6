using UnityEngine;

/// <summary>
/// 	Main Player Script
/// </summary>

public class pPlayer : MonoBehaviour {

	//  Player Stats
	[Header("Player Stats")]
	public float health;			//  Player Health
	public int scores;		//  Player Score

	//  Player Bool
	public bool gameover;	//  End Game = TRUE

	//  Player Params
	[Header("Player Params")]
	public GameObject cam;				//  Camera
	public pCarInGround carInGround;		//  if player in <<ground>> - carInGround = TRUE
	public float speedMov;				//  Player Move Speed
	public float speedRot;				//  Player Rotate Speed
	public Transform healthBar;			//  Player Health Scale
	public GameObject fader;
	public GameObject pause;
	public GameObject win;
	public GameObject lose;
	public GameObject fxfire;
	public GameObject fxexp;
	public UnityEngine.UI.Text txtScore;	//  Text score

	private Transform trCam;		//  Camera Transform
	private Camera camCam;			//  Camera Component
	private Transform tr;			//  Player Transform
	private Rigidbody rb;			//  Player Rigidbody
	private float fov;				//  Player FOV (Camera Perspective)
	private float t;
	public float camExpEffect;	//  Camera Effect - Player get damage

	//  Player Bool
	public bool KD;				//  KD = TRUE, key <<arrow down>> is pressed (Engine Reverse On)
	public bool KU;				//  KU = TRUE, key <<arrow up>> is pressed (Engine On)
	public bool KL;				//  KL = TRUE, key <<arrow left>> is pressed (Rotation left)
	public bool KR;				//  KR = TRUE, key <<arrow right>> is pressed (Rotation right)
	public bool KX;				//  KX = TRUE, key <<X>> - Drift

	//  Sound Nodes
	private AudioSource au;		//  Engine Sound
	private float fau;

	void Awake ()
	{
		tr = transform;
		au = cam.GetComponent<AudioSource>();
		rb = GetComponent<Rigidbody> ();
		// Lowering the center of mass makes the car less likely to roll.
		rb.centerOfMass = new Vector3 (0,-0.5f,0.5f);
		trCam = cam.GetComponent <Transform> ();
		camCam = cam.GetComponent <Camera> ();
		// Score continues from the value pLoseBT saved at the last game over.
		scores = PlayerPrefs.GetInt ("SCORES");
	}

	/// <summary>
	/// Setters for UI button events; each one maps to one key flag.
	/// </summary>
	public void SetKU (bool b)
	{
		KU = b;
	}

	public void SetKD (bool b)
	{
		KD = b;
	}

	public void SetKL (bool b)
	{
		KL = b;
	}

	public void SetKR (bool b)
	{
		KR = b;
	}

	public void SetKX (bool b)
	{
		KX = b;
	}

	/// <summary>
	/// Any value other than 1 also stops TimerB; SetTimeAt restores 1 on scene load.
	/// </summary>
	public void SetTime (float t)
	{
		Time.timeScale = t;
	}

	public void LoadLevel (string s)
	{
		Application.LoadLevel(s);
	}

	void CamUpdate ()
	{
		if (!gameover)
		{
			// Runs once, since gameover then skips this block and effects spawn a single time.
			if (health <= 0)
			{
				health = 0;
				gameover = true;
				fader.SetActive (true);
				lose.SetActive (true);
				Instantiate (fxexp, transform.position, Quaternion.identity);
				Instantiate (fxfire, transform.position, Quaternion.identity);
				Time.timeScale = 0.4f;
			}
			else
			{
				// Pickups can overshoot, so health is clamped and the bar scale never exceeds 1.
				if (health > 100)
				{
					health = 100;
				}
			}

			// Engine pitch follows camera FOV, which follows speed: FOV 58 gives pitch 1.3.
			au.pitch = 0.3f + ((camCam.fieldOfView - 50)/8);
			healthBar.transform.localScale = new Vector3 (health/100,1,1);
			txtScore.text = "SCORE: " + scores.ToString();
		}
		// Shake still runs after game over; the camera keeps the fixed offset (17, 25, -10).
		if (camExpEffect > 0)
		{
			camExpEffect -= Time.deltaTime;
			if (camExpEffect <= 0)
			{
				camExpEffect = 0;
			}
			trCam.position = new Vector3 (tr.position.x + 17 + Random.Range (-0.7f,0.7f), 25  + Random.Range (-0.7f,0.7f), tr.position.z - 10 + Random.Range (-0.7f,0.7f));
		}
		else
		{
			trCam.position = new Vector3 (tr.position.x + 17, 25, tr.position.z - 10);
		}
	}

	void PlayerControllFUpd ()
	{
		//  if car not flip over -- engine works
		if (transform.position.y < 2)
		{
			if (KX)
			{
				//  Drift function
				rb.velocity = new Vector3 (rb.velocity.x/1.1f, rb.velocity.y/1.1f, rb.velocity.z/1.1f);
			}
			else	if (KU)
			{
				rb.AddRelativeForce (0,0,speedMov);
				//Forward
			}
			else	if (KD)
			{
				rb.AddRelativeForce (0,0,-speedMov/1.2f);
				//Reverse
			}
		}
		//  Speedometr
		speedRot = Mathf.Sqrt (rb.velocity.sqrMagnitude) * 5000;
		// The speed reading is 5000 per unit/s, so 14 units/s and faster read as the cap.
		if (speedRot > 70000)
		{
			speedRot = 70000;
		}

		// FOV target is 55 at rest to 72.5 at the cap; the ±1 band stops jitter.
		fov = 55 + (speedRot/4000);
		if (camCam.fieldOfView < fov - 1)
		{
			camCam.fieldOfView += 12 * Time.deltaTime;
		}
		else if (camCam.fieldOfView > fov + 1)
		{
			camCam.fieldOfView -= 10 * Time.deltaTime;
		}

		// Turning gain shrinks as speed grows, so slow cars turn relatively harder.
		if (speedRot > 60000) 
		{
			speedRot = speedRot * 0.9f;
		}
		else if (speedRot > 50000)
		{
			speedRot = speedRot * 1.2f;
		}
		else if (speedRot > 40000)
		{
			speedRot = speedRot * 1.7f;
		}
		else 
		{
			speedRot = speedRot * 2.2f;
		}

		// key <<arrow left>> is pressed, rotation torque = speed / 2.5
		if (KL)
		{
			// Steering is mirrored while reversing.
			if (KD)
			{
				rb.AddTorque (0,speedRot/2.5f,0);
			}
			else
			{
				rb.AddTorque (0,-speedRot/2.5f,0);
			}
		}
			else if (KR)
		{
			if (KD)
			{
				rb.AddTorque (0,-speedRot/2.5f,0);
			}
			else
			{
				rb.AddTorque (0,speedRot/2.5f,0);
			}
		}
		// Above y 3 a strong downward force pulls the car back to the road.
		if (transform.position.y > 3)
		{
			rb.AddForce (0,-30000,0);
		}
	}

	void InputUpd ()
	{
		//  Controll function - Arrows + X key
		if (Input.GetKey (KeyCode.UpArrow))
		{
			KU = true;
		}
		else
		{
			KU = false;
		}

		if (Input.GetKey (KeyCode.DownArrow))
		{
			KD = true;
		}
		else
		{
			KD = false;
		}

		if (Input.GetKey (KeyCode.LeftArrow))
		{
			KL = true;
		}
		else
		{
			KL = false;
		}

		if (Input.GetKey (KeyCode.RightArrow))
		{
			KR = true;
		}
		else
		{
			KR = false;
		}

		if (Input.GetKey (KeyCode.X))
		{
			KX = true;
		}
		else
		{
			KX = false;
		}
	}

	/// <summary>
	/// Forces are applied per physics step, not per rendered frame.
	/// </summary>
	void FixedUpdate ()
	{
		//  Physics part updating
		PlayerControllFUpd ();
	}

	void Update ()
	{
		//  Camera\Game part updating
		if (!Application.isMobilePlatform)
		{
			InputUpd ();
		}
		CamUpdate ();
	}
}
