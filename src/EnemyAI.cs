/*
 * Controls a melee enemy that follows the player on the NavMesh, sets idle, run or kick-punch
 * animator flags by distance, and dies once its health runs out. gotHit and BatStrike only set
 * flags and play a throttled hit sound. Update applies those flags on the next frame, then either
 * chases the player or runs the death sequence once.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public Transform Player;

    public Animator EnemyAnimator;

    public NavMeshAgent agent;

    public Rigidbody EnemyRigdbody;

    public bool IsHit;

    public bool once;

    public bool Death;
    
    public bool follow;

    public bool IsBat;

    public int Health;

    public AudioClip HitSound;

    public AudioSource HitAudioSource;

    public bool audiocheck;

    public GameObject Money;

    public Rigidbody[] ChildernRb;

        // Start is called before the first frame update
    void Start()
    {
        // Child rigidbodies are made kinematic so that physics does not move them.
        ChildernRb = GetComponentsInChildren<Rigidbody>();
        foreach(Rigidbody R in ChildernRb)
        {
            R.isKinematic = true;
        }
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        EnemyAnimator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        EnemyRigdbody = GetComponent<Rigidbody>();
        IsBat = follow = IsHit = Death = false;
        audiocheck = true;
        HitAudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // A bat strike forces Health to -100, so the death branch below runs in this same frame
        // whatever health was left.
        if(IsBat)
        {
            Health = -100;
            IsBat = false;
        }
        if(IsHit && !Death)
        {
            EnemyAnimator.SetTrigger("Hit");
            // once is set by each gotHit call, so each call removes exactly one health point.
            if (once)
            {
                Health -= 1;
                once = false;
            }
            IsHit = false;
        }
        if (Health > 0 && !Death)
        {
            transform.LookAt(Player.position);
            agent.SetDestination(Player.position);
                // Squared distance avoids a square root: 500 is about 22.4 units and 1.5 about
                // 1.22 units, so a player 10 units away gives 100 and the enemy runs at speed 5.
                Vector3 distance = Player.position - transform.position;
                float sqrLen = distance.sqrMagnitude;
                if (sqrLen >= 500)
                {
                    EnemyAnimator.SetBool("Run", false);
                    EnemyAnimator.SetBool("KickPunch", false);
                    agent.speed = 0;
                }
                else if(sqrLen > 1.5f && sqrLen < 500)
                {
                    agent.speed = 5;
                    if (!IsHit)
                    {
                        EnemyAnimator.SetBool("Run", true);
                        EnemyAnimator.SetBool("KickPunch", false);
                    }
                    else
                    {
                        EnemyAnimator.SetBool("Run", false);
                        EnemyAnimator.SetBool("KickPunch", false);
                    }
                }
                else if(sqrLen <= 1.5f)
                {
                    agent.speed = 0;
                    if (!IsHit)
                    {
                        EnemyAnimator.SetBool("Run", false);
                        EnemyAnimator.SetBool("KickPunch", true);
                    }
                    else
                    {
                        EnemyAnimator.SetBool("Run", false);
                        EnemyAnimator.SetBool("KickPunch", false);
                    }
                }
        }
        else if(Health <= 0 && !IsHit &&  !Death)
        {
            // The death branch hides the minimap marker, stops navigation and the capsule
            // collider, retags the object "Dead" and counts the kill; setting Death keeps this
            // branch from repeating before the object is destroyed 3.5 seconds later.
            GetComponent<bl_MiniMapItem>().HideItem();
            EnemyAnimator.SetBool("Run", false);
            EnemyAnimator.SetBool("KickPunch", false);
            EnemyAnimator.SetBool("Death", true);
            Death = true;
            agent.enabled = false;
            GameManager.EnemyKillCount++;
            GetComponent<CapsuleCollider>().enabled = false;
            gameObject.tag = "Dead";
            Destroy(gameObject, 3.5f);
        }
        
    }

    public void gotHit()
    {
        // Hits on an enemy at zero health or below are ignored.
        if (Health > 0)
        {
            IsHit = true;
            once = true;
            // audiocheck lets the hit sound play at most once every 2 seconds, and HitSoundPlay
            // opens it again.
            if (audiocheck)
            {
                HitAudioSource.PlayOneShot(HitSound);
                audiocheck = false;
                Invoke("HitSoundPlay", 2f);
            }
        }
    }

    public void BatStrike()
    {
        if (Health > 0)
        {
            IsBat = true;
            if (audiocheck)
            {
                HitAudioSource.PlayOneShot(HitSound);
                audiocheck = false;
                Invoke("HitSoundPlay", 2f);
            }
        }
    }
    public void HitSoundPlay()
    {
        audiocheck = true;
    }
}
