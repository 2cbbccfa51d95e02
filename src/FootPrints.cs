/*
 * Spawns a footprint prefab when this foot's trigger touches a collider tagged Terrain; if both
 * flags are set, both prefabs spawn.
 */
using UnityEngine;

public class FootPrints : MonoBehaviour
{
    public GameObject LeftFoot;

    public GameObject RightFoot;

    public bool Leftfoot;

    public bool Rightfoot;
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Terrain")
        {
            if (Leftfoot)
            {
                 // The print takes this foot's x and z but the root's height and rotation.
                 Instantiate(LeftFoot, new Vector3(transform.position.x, transform.root.position.y, transform.position.z), transform.root.rotation); 
            }
               
              if (Rightfoot)
            {
                  Instantiate(RightFoot, new Vector3(transform.position.x, transform.root.position.y, transform.position.z), transform.root.rotation);
            }
              
        }
    }

    
}
