/*
 * Spawns an explosion at this object on every collision with something on physics layer 10, and
 * plays the hit sound only on the first such collision.
 */
using UnityEngine;

public class CarDestroy : MonoBehaviour
{
    public GameObject Explosion;

    public AudioClip HitSound;

    public AudioSource HitAudioSource;

    public bool oncesound;
    // Start is called before the first frame update
    void Start()
    {
        HitAudioSource = GetComponent<AudioSource>();
        oncesound = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 10)
        {
            Instantiate(Explosion, transform.position, Quaternion.identity);
            // oncesound never becomes true again, so later hits are silent.
            if (oncesound)
            {
                HitAudioSource.PlayOneShot(HitSound);
                oncesound = false;
            }
        }
    }
}
