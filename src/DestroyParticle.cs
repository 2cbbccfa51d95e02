using UnityEngine;

public class DestroyParticle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Calling Destroy every frame is harmless; the object is removed 1.5 seconds after the
        // first call.
        Destroy(gameObject, 1.5f);
    }
}
