/*
 * Turns a single UI press into a punch or kick on the animator of the object tagged Player,
 * depending on how quickly presses follow each other.
 */
using UnityEngine;

public class PointerClick : MonoBehaviour {

	public Animator Playeranimator;
	public float lastClick;
	// Use this for initialization
	void Start () {
		Playeranimator=GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void PunchKick()
	{
		// A press within 0.3 seconds of the last one kicks, e.g. presses at 2.0 and 2.2 give 0.2,
		// so Kick; slower presses punch. Neither trigger is set while its state is already
		// playing.
		if(Time.time-lastClick<0.3f)
		{
			if(!(Playeranimator.GetCurrentAnimatorStateInfo(0).IsName("kick")))
			{
				Playeranimator.SetTrigger("Kick");
			}
		}
		else
		{		
			if(!(Playeranimator.GetCurrentAnimatorStateInfo(0).IsName("punch")))
			{
				Playeranimator.SetTrigger("Punch");
			}
		}
		// Updated on every press, so a third quick press also kicks.
		lastClick=Time.time;
	}
}
