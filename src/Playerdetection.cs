using UnityEngine;

public class Playerdetection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Sends gotHit to the player only while the parent EnemyAI is not dead; DontRequireReceiver
	/// avoids errors when no receiver exists.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player" && !GetComponentInParent<EnemyAI>().Death)
		{
			other.gameObject.SendMessageUpwards("gotHit",SendMessageOptions.DontRequireReceiver);
		}

	}
}
