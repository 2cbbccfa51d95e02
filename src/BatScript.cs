using UnityEngine;

public class BatScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only bat swings the player has flagged as a strike count; merely touching an enemy does
        // nothing.
        if (other.gameObject.tag == "Enemy" && PlayerMovement.IsBatStrike)
        {
            other.gameObject.GetComponentInParent<EnemyAI>().BatStrike();
        }
    }
}
