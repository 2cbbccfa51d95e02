using UnityEngine;

/// <summary>
/// Drives the car along its points, in a loop, at its speed, while enabled.
/// </summary>
public class train2 : MonoBehaviour {

	public Transform[] Points;
	public float Speed;
	public int index;

	void Update () 
	{
		transform.LookAt(Points[index].position);
		transform.position=Vector3.MoveTowards(transform.position,Points[index].position,Speed*Time.deltaTime);
		if(Vector3.Distance(transform.position,Points[index].position)<0.01f)
		{
			index=(index+1)%Points.Length;
		}
	}
}
