/*
 * Drives a NavMesh creature that wanders between waypoints found by name, chases the player within
 * 30 units and strikes the player when close, with matching animation and audio. Start gathers
 * components and waypoints. Each frame, Update chooses patrol or chase from the player distance,
 * applies any pending hit and then runs the death sequence once. Hit only raises a flag, which
 * Update turns into one lost health point, while HedDeath kills the creature directly without
 * touching Health.
 */
using UnityEngine;

public class AttackingAI : MonoBehaviour
{
    public NavMeshAgent agent;
    public Animation Anim;

    public AudioSource Audio;

    public AudioClip DinoDeathSound;

    public AudioClip RunSound;

    public AudioClip Attacksound;
    
     public AudioClip IdleSound;

    public AudioClip SpiderDeathSound;

    public GameObject[] WayPoints;

    /// <summary>
    /// Slot in WayPoints being targeted; Random.Range(0, 15) excludes its upper bound, so the value
    /// spans 0 to 14.
    /// </summary>
    public int index;

    public int Health;

    /// <summary>
    /// Patrol timer that rises at half the elapsed time while walking and falls at the full rate
    /// while idling at a waypoint, with 10 as the threshold.
    /// </summary>
    public float AnimTime;

    public float PlayerDistance;

    public TextMesh ShotText;

    public TextMesh ScoreText;

    public GameObject Player;

    public BoxCollider HeadCollider;

    public GameObject BloodFX;

    GameManager _GameManager;

    public bool Dino;

    public bool Spider;

    public bool IsHit;

    public bool EAttack;

    public bool Death;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindWithTag("Player");
        _GameManager = GameObject.Find("GamePlayManager").GetComponent<GameManager>();
        Anim = GetComponent<Animation>();
        agent = GetComponent<NavMeshAgent>();
        Audio = GetComponent<AudioSource>();
        AnimTime = Random.Range(10f,20f);
        // Death starts true to mean the death sequence is still pending, and EAttack starts true
        // so the first attack in range fires at once.
        Death = EAttack = true;
        // Waypoint names use the suffixes 1 to 15; if neither Dino nor Spider is set, all 15
        // entries stay null.
        WayPoints = new GameObject[15];
        if(Dino)
        {
            for (int a = 0; a < WayPoints.Length; a++)
            {
                WayPoints[a] = GameObject.Find("DinoPoint" + (a + 1));
            }
        }
        else if(Spider)
        {
            for (int a = 0; a < WayPoints.Length; a++)
            {
                WayPoints[a] = GameObject.Find("SpiderPoint" + (a + 1));
            }
        }
        index = Random.Range(0, WayPoints.Length);
    }

    // Update is called once per frame
    void Update()
    {
        PlayerDistance = Vector3.Distance(transform.position, Player.transform.position);
        if (PlayerDistance > 30)
        {
            // Walking adds to AnimTime, so idle time grows with walk time: AnimTime 12 plus 8 s of
            // walking gives 16, and then 6 s of idling brings it below 10.
            if ((Vector3.Distance(transform.position, WayPoints[index].transform.position) > 5) && AnimTime > 10)
            {
                agent.SetDestination(WayPoints[index].transform.position);
                walk();
                AnimTime += Time.deltaTime * 0.5f;
            }
            else if ((Vector3.Distance(transform.position, WayPoints[index].transform.position) < 5) && AnimTime > 10)
            {
                agent.SetDestination(transform.position);
                AnimTime -= Time.deltaTime;
                Idle1();
                
            }
            else if ((Vector3.Distance(transform.position, WayPoints[index].transform.position) < 5) && AnimTime < 10)
            {
                // Below 10 a new waypoint is drawn every frame until the half-rate climb passes
                // 10, so the target kept is the one drawn on that crossing frame.
                AnimTime += Time.deltaTime * 0.5f;
                index = Random.Range(0, WayPoints.Length);
                walk();
                agent.SetDestination(WayPoints[index].transform.position);
            }
            else if ((Vector3.Distance(transform.position, WayPoints[index].transform.position) > 5) && AnimTime < 10)
            {
                AnimTime += Time.deltaTime * 0.5f;
                index = Random.Range(0, WayPoints.Length);
                walk();
                agent.SetDestination(WayPoints[index].transform.position);
            }
        }
        else if (PlayerDistance < 30)
        {
            if (Vector3.Distance(transform.position, Player.transform.position) > 5)
            {
                agent.SetDestination(Player.transform.position);
                Run();
            }
            else if (Vector3.Distance(transform.position, Player.transform.position) <= 5)
            {
                agent.SetDestination(Player.transform.position);
                // EAttack allows one attack every 4 seconds: it is cleared here and set again by
                // the delayed AttackAgain.
                if (EAttack)
                {
                    Attack();
                    Invoke("AttackAgain", 4f);
                    EAttack = false;
                }
            }
        }
        // Any number of Hit calls between two frames costs a single health point, because the flag
        // is consumed once here.
        if (IsHit && Health > 0)
        {
            Health--;
            IsHit = false;
        }
        // Clearing Death after BodyDeath keeps the death sequence to one run while Health stays at
        // or below zero.
        if(Health <= 0  && Death)
        {
            BodyDeath();
            Death = false;
        }
    }

    public void AttackAgain()
    {
        EAttack = true;
    }

    public void Idle1()
    {
        Anim.Play("Idle1");
        agent.speed = 0;
        Audio.clip = IdleSound;
        if (!Audio.isPlaying)
        {
            Audio.Play();
        }
    }

    public void Idle2()
    {
        Anim.Play("Idle2");
         agent.speed = 0;
         if (!Audio.isPlaying)
        {
            Audio.clip = IdleSound;
            Audio.Play();
        }
    }

    public void walk()
    {
        Anim.Play("Walk");
        agent.speed = 3;
        if (!Audio.isPlaying)
        {
            Audio.clip = null;
        }
    }

    public void Run()
    {
        Anim.Play("Run");
        Anim["Run"].speed = 1.5f;
        agent.speed = 6;
        Audio.clip = RunSound;
        if (!Audio.isPlaying)
        {
            Audio.Play();
        }
    }

    public void Attack()
    {
        Audio.clip = Attacksound;
        if (!Audio.isPlaying)
        {
            Audio.Play();
        }
        Anim.Play("Attack");
        agent.speed = 0;
        transform.LookAt(Player.transform.position);
        if (Player.GetComponent<PlayerMovement>().PlayerHealth > 0)
        {
            Player.GetComponent<PlayerMovement>().gotHit();
        }
    }

    public void Hit()
    {
        IsHit = true;
    }

    public void BodyDeath()
    {
        Audio.clip = null;
        Anim.Play("Death");
        agent.speed = 0;

        if (Dino)
        {
            Audio.PlayOneShot(DinoDeathSound, 1.0f);
        }

        if (Spider)
        {
            Audio.PlayOneShot(SpiderDeathSound, 1.0f);

        }
            // Disabling this component stops Update and disabling the collider takes the body out
            // of collisions, while the 5 second delay leaves time for the death animation.
            GetComponent<AttackingAI>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<bl_MiniMapItem>().HideItem();
        GameManager.EnemyKillCount++;
        Destroy(gameObject, 5);
    }

    public void HedDeath()
    {
        Audio.clip = null;
        Anim.Play("Death");
        // The referenced TextMesh objects are edited before they are copied, so the spawned copies
        // show the red headshot label and the green +40 at the creature, facing as the player
        // does.
        ShotText.color = Color.red;
        ShotText.text = "Head SHOT";
        Instantiate(ShotText, transform.position, Player.transform.rotation);
        Instantiate(BloodFX, transform.position, transform.rotation);
        ScoreText.color = Color.green;
        ScoreText.text = "+40";
        Instantiate(ScoreText, transform.position, Player.transform.rotation);
        agent.speed = 0;
        // With this component disabled, Update can no longer run BodyDeath, so the kill is not
        // counted a second time.
        GetComponent<AttackingAI>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<bl_MiniMapItem>().HideItem();
        GameManager.EnemyKillCount++;
        Destroy(gameObject, 5);
    }
}
