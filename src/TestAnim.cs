/*
 * Pushes value into the Animator's integer parameter switch every frame.
 */
using UnityEngine;

public class TestAnim : MonoBehaviour {
	
	public Animator animator;
	public int value = 1;
	
	
	void Start () {
		
	}
	
	void Update () {
		
		animator.SetInteger("switch", value);
		
	}
}
