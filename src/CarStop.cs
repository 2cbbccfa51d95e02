using UnityEngine;

public class CarStop : MonoBehaviour
{

    public bool CarPick;
    // Start is called before the first frame update
    void Start()
    {
        CarPick = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Once CarPick is set, train2 is disabled again every frame, overriding CarPlayerDetection
        // re-enabling it.
        if (CarPick)
        {
            GetComponent<train2>().enabled  = false;
        }
    }
}
