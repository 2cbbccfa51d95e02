using UnityEngine;

/// <summary>
/// The level 1 location: the level is complete once the player enters its trigger.
/// </summary>
public class L1Complete : MonoBehaviour {

	public static bool Level1Complete;

	void Start () 
	{
		Level1Complete=false;
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			Level1Complete=true;
		}
	}
}
