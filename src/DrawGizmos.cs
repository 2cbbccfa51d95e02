using UnityEngine;

public class DrawGizmos : MonoBehaviour
{

    public int num;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnDrawGizmos()
    {
        // num chooses the editor marker: 1 is a small yellow sphere, 2 red and 3 cyan at radius 2;
        // other values draw nothing.
        if(num == 1)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(this.transform.position, 1.0f);
        }
        else if(num == 2)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(this.transform.position, 2.0f);
        }
        else if (num == 3)
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(this.transform.position, 2.0f);
        }
    }
}
