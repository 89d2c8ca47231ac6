/*
 * Steers a car toward Car_Player with a NavMeshAgent and trades damage on Player collisions. Each
 * accepted hit removes 20 of its 80 health and stalls the agent until ft runs out, about a second.
 * At zero health it stops for good, shows both fire objects and adds bonus score. It removes
 * itself once more than 80 units from the player.
 */
using UnityEngine;

public class pAI : MonoBehaviour {

	public int health;
	public GameObject fire;
	public GameObject fire2;
	private NavMeshAgent agent;
	private Transform trpl;
	private int t;
	private float ft;
	private pPlayer pl;
	private bool damage;
	private float ct;

	void Awake ()
	{
		health = 80;
		// A random start staggers the 21-frame distance checks across cars.
		t = Random.Range (0,10);
		trpl = GameObject.Find("Car_Player").transform;
		pl = GameObject.Find("Car_Player").GetComponent<pPlayer>();
		agent = GetComponent<NavMeshAgent>();
	}

	void Update ()
	{
		if (damage)
		{
			agent.speed = 0;
			agent.angularSpeed = 0;
		}
		else
		{
			ft -= Time.deltaTime;
			if (ft < 0)
			{
				ft = 0;
				agent.speed = 20;
				agent.angularSpeed = 5000;
			}

			t += 1;
			if (t > 20)
			{
				t = 0;
				if (Vector3.Distance (trpl.position, transform.position) > 80)
				{
					Destroy (gameObject);
				}
			}
			agent.SetDestination (trpl.position);
		}
	}

	void OnCollisionEnter (Collision col)
	{
		if (!damage)
		{
			if (col.gameObject.CompareTag ("Player"))
			{
				// A hit counts only once ft drops below 0.5, half a second after the last one.
				if (ft < 0.5f)
				{
					ft = 1;
					agent.speed = 0;
					agent.angularSpeed = 0;
					health -= 20;
					pl.scores += 5;
					// Random.Range with ints returns 1 or 2, so the player loses 4 health half the
					// time.
					if (Random.Range (1,3) == 2)
					{
						pl.health -= 4;
						GameObject.Find ("sndDamage").GetComponent<AudioSource>().Play ();
					}
					if (health <= 0)
					{
						damage = true;
						pl.camExpEffect = 1;
						pl.scores += 20;
						GameObject.Find ("sndExp").GetComponent<AudioSource>().Play ();
						fire.SetActive (true);
						fire2.SetActive (true);
					}
				}
			}
		}
	}
}
