using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

/// <summary>
/// Drives the player's attacks, fireball, stamina, health and jump crack from CF2 key input and
/// animation events; the static flags are shared with other scripts.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	#region Variables

	public Animator PlayerAnimator;							// Player Animators Component Reference
	[HideInInspector]
	public bool IsKick;										// player Is Kick
	[HideInInspector]
	public bool IsPunch;									// Player Is Punch
	[HideInInspector]
	public bool PlayerHit;									// Player Is Hit
	[HideInInspector]
	public bool ObjectMove;									// To Move Object, return True When Player Pic Up The Object
	[HideInInspector]
	public bool ObjectThrow;								// TO Throw Object , Return true when Player throws The Object
	[HideInInspector]
	public bool CameraPosition;								// For Switching Camera
	[HideInInspector]
	public bool IsHit;										// TO Use This Varibale From Another class
	[HideInInspector]
	public bool DeathCheck;									// Check Whether Player Is Death or not
	[HideInInspector]
	public bool audiocheck;									// to check audio play Happen Only Once When Player Hitted
	[HideInInspector]
	public bool InAir;										// To check Player Is On Air or Not
	[HideInInspector]
	public bool IsCrack;									// to check & Show Crack When Player hits the ground
	[HideInInspector]
	public bool IsPunchSound;								//  To check Sound of Punch
	[HideInInspector]
	public bool IsKickSound;								// To Check Sound of Kick
	[HideInInspector]
	public bool IsJumpMark;									// TO Check jumpsound
	[HideInInspector]
	public bool IsBatSound;									// To check Bat Sound
	public static bool PlayerAttack;						// To Check Player performs Kick and Punch
	public static bool IsBatStrike;							// To Check Bat Attack
	public static bool EmptyHand;							// To Check player does not have Bat
	public static bool PlayerStamnaReduce;					// To check Player Stamna Reduced Completly
	[HideInInspector]
	public bool batcheck;									// To check Player Has bat
	public static bool FireGhola;
	[HideInInspector]
	public bool HasFire;									// To Check Player has Fire
	[HideInInspector]
	public bool IsFire;										// To check Fire released By player
	[HideInInspector]
	public bool buttoncheck;								// To only check onetime function
	public int RunSpeed;									// Running Speed Of Player
	public int RotateSpeed;									// Rotation Speed of Player
	public int WalkSpeed;									// Walking Speed Of Player
	public int jumpforceY;									// Jump Force in Y Of Player
	public int PlayerHealth;								// Player Has Health
	public int ButtonClickCount;							// To take track how many button u Clickced Before complete the 
	public GameObject PickUpPoint, PickUpLocation;			// Gameobject of pick Up Point,PickUp Location
	public GameObject tempenemy;							// TO Drive the Vehicle
	public GameObject CrackImage;							// Crack Image gameobject
	public Rigidbody PlayeRigidbody;						// Rigidbody Of Player
	public GameObject Money;								// Money Gameobject
	public GameObject CrackEffectLocation;					// Crack Effect Location
	public v3rdPersonCamera Camerascript;					// Accessing Camera Script
	public GameObject Bat, PunchButton, BatButton;			// Gameobject Of Bat , PunchButton And BatButton
	public GameObject FireParticle;							// to Instantiate Fire
	public GameObject RightHand;							// PLayer RightHand
	public GameObject Temp,Player;							// Fire Instantiate Variable
	public GameObject FireButton;							// Fire Button 
	public GameObject CrossHairImage;						// Player Cross Hair Image 
	public GameObject EndPos;								// End Position of Fire
	public GameObject Particle;								// Player Stamna Particle
	public float PickUpRange;								// Pick Range
	public float Thrust;									// Apply By Using AddForceObject 
	public float CrackRange;								// Ground To Show the Gameobject Image Radius
	public float Jumpforce;									// JumpForce
	public float timer;										// Used Only For Fire
	public float PlayerStamna;								// To Show the Player Hunger for title
	[HideInInspector]
	public bool IsStamna;									// To check whether player Click Stamna Button Or Not
	public Collider[] Enemies;								// It Return Enemies Collider After an Explosion
	public Collider[] CrackEffectThings;					// It alows to  Generate To poping Effect To the Player Who comes under range
	public AudioClip HitSound,AfterJumpSound,PunchSound,KickSound,PickSound,BatClip,FireMake,FireRelease,Stamna;		// Audio Of Player
	public AudioSource HitAudioSource;						// Audio Source For Playing the sound
	public vThirdPersonController VThirdPersonController;	// 3rd Person Controller 
	public Text TautrialText;								// ToShow Tautrial 
	public Slider PlayerStamnaSlider;						// Player Slider 
	private int count;
	#endregion

	#region Functions
	#region SatndardFunciton

	void Start () 
	{
		// Start resets the shared static flags too, since statics keep their values across scene
		// loads.
		timer=ButtonClickCount=count=0;
		PlayerStamna=PlayerHealth=100;
		PlayerAttack=PlayerHit=IsPunch=IsKick=ObjectMove=buttoncheck=batcheck=IsCrack=InAir=IsHit=CameraPosition=ObjectThrow=EmptyHand=PlayerStamnaReduce=IsStamna=FireGhola=false;
		DeathCheck=IsJumpMark=IsPunchSound=IsKickSound=audiocheck=true;
		PlayerAnimator=GetComponent<Animator>();
		PlayeRigidbody=GetComponent<Rigidbody>();
		Camerascript=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>();
		HitAudioSource=GetComponent<AudioSource>();
		VThirdPersonController=GetComponent<vThirdPersonController>();
		cc=GetComponent<vThirdPersonController>();
	}
	void Update () 
	{
		// The fire button, crosshair and shoulder camera offset are only shown while the animator
		// is strafing; the offset goes back to 0 otherwise.
		if(PlayerAnimator.GetBool("IsStrafing"))
		{
			FireButton.SetActive(true);
			CrossHairImage.SetActive(true);
			Camerascript.rightOffset=0.79f;
		}
		else
		{
			FireButton.SetActive(false);
			CrossHairImage.SetActive(false);
			Camerascript.rightOffset=0;
		}
		#region DecreaseStamna
		// PlayerStamnaReduce is set once a fireball is released; the first matching branch below
		// sets a fixed stamina level and clears the flag.
		if(PlayerStamnaReduce)
		{
			if(PlayerAnimator.GetFloat("InputVertical")>0.9f && !PlayerAnimator.GetBool("IsGrounded"))
			{
				// Forward input above 0.9 while airborne drops stamina straight to 30 and ends the
				// drain.
				PlayerStamna=30;
				PlayerStamnaSlider.value=PlayerStamna;
				PlayerStamnaReduce=false;
			}
		
			if(PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Strafing Movement") ||  PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HasFire") || PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("AttackFire"))
			{
				// Only once the Attack bool is cleared while still in a fire state does stamina
				// drop to 20 and the drain end.
				if(!PlayerAnimator.GetBool("Attack"))
				{
					if(PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HasFire") || PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("AttackFire"))
					{
						PlayerStamna=20;
						PlayerStamnaSlider.value=PlayerStamna;
						PlayerStamnaReduce=false;
					}
				}
			}
			// Gradual drain while grounded, which needs InputVertical above 1 rather than 0.9.
			if(PlayerAnimator.GetFloat("InputVertical")>1 && PlayerAnimator.GetBool("IsGrounded"))
			{
				// At roughly 0.2 per frame and 60 frames a second, 100 stamina would last about 8
				// seconds.
				PlayerStamna-=Random.Range(0.09f,0.3f);
				PlayerStamnaSlider.value=PlayerStamna;
			}
		}
		#endregion
		#region Stamna Increase
		else if(!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("HasFire") )
		{
			if(!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("AttackFire"))
			{
				if(PlayerAnimator.GetFloat("InputVertical")<=1 && PlayerAnimator.GetBool("IsGrounded"))
				{
				
					// Holding the stamina button (IsStamna) refills about ten times faster: 0.5 to
					// 1 per frame instead of 0.05 to 0.1.
					if(PlayerStamna<100 && !IsStamna)
					{
						PlayerStamna+=Random.Range(0.05f,0.1f);
						PlayerStamnaSlider.value=PlayerStamna;					
					}
					else if(PlayerStamna<100 && IsStamna)
					{
						PlayerStamna+=Random.Range(0.5f,1f);
						PlayerStamnaSlider.value=PlayerStamna;	
					}
					else 
					{
						// Clamps to 100, because the random step can overshoot, and turns off the
						// stamina animation and particle.
						PlayerStamna=100;
						PlayerStamnaSlider.value=PlayerStamna;	
						PlayerAnimator.SetBool("stamna",false);
						Particle.SetActive(false);
					}
				}
			}
		}
		#endregion
		#region  Jump Crack on the ground
		// Runs on the first grounded frame after InAir was set; InAir is cleared so it fires once
		// per landing.
		if(!PlayerAnimator.GetBool("IsGrounded")) InAir=true;
		if(PlayerAnimator.GetBool("IsGrounded") && InAir) 
		{
			// IsJumpMark limits the crack and landing sound to one per second; JumpCheckFnc sets
			// it back.
			if(IsJumpMark)
			{
				Instantiate(CrackImage,transform.position,Quaternion.Euler(90,0,0));
				HitAudioSource.PlayOneShot(AfterJumpSound);
				Invoke("JumpCheckFnc",1);
				IsJumpMark=false;
			}
			IsCrack=true;
			InAir=false;
		}
		#endregion

		#region Player Hit Decrease the Player Health
		// IsHit is set by gotHit; each hit costs 5 health, so 20 hits take the player from 100 to
		// 0.
		if(IsHit)
		{
			PlayerHealth=PlayerHealth-5;
			IsHit=false;
		}
		#endregion
		#region Player is Death
		// DeathCheck lets the death animation and the kinematic body happen once.
		if(PlayerHealth<=0 && DeathCheck)
		{
			PlayerAnimator.SetBool("Death",true);
			PlayeRigidbody.isKinematic=true;
			DeathCheck=false;
		}
		#endregion
		#region Bat Attack

		// IsBatStrike stays true only while one of the two strike states is playing.
		if(!(PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("strik")))
		{
			if(!(PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("baseball_strike")))
            {
				IsBatStrike=false;
			}
		}
		 #endregion
		#region Kick
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.L))
		{
			PlayerAttack=true;
			PlayerAnimator.SetTrigger("Kick");
			// The sound flags stop repeat presses from stacking sounds; KickComplete,
			// PunchComplete or SoundEffectOffFnc re-enable them.
			if(IsKickSound)
			{
				HitAudioSource.PlayOneShot(KickSound);
				IsKickSound=false;
			}
		}
		#endregion
		#region punch
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.M))
		{
			PlayerAttack=true;
			PlayerAnimator.SetTrigger("Punch");
			if(IsPunchSound)
			{
				HitAudioSource.PlayOneShot(PunchSound);
				IsPunchSound=false;
			}

		}
		#endregion
		#region ActionButton
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.U))
		{
			PlayerAnimator.SetBool("PickUp",true);
			if(Bat.activeInHierarchy)
			{
				Bat.SetActive(false);
				batcheck=true;
			}
			GameManager.ActionButton=false;
		}
		#endregion
		#region Bat Strike
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.B))
		{
			// A new bat strike is ignored while a hit, kick or strike animation is already
			// playing.
			if(!(PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Hit")))
				if(!(PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("kick")))
					if(!(PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("baseball_strike")))
						if(!(PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("strik")))
						{
				PlayerAnimator.SetTrigger("BatStrike");

		   		}

		}
		#endregion
		#region kickpunch
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.N))
		{
			// Key N alternates kick and punch on each press, using count as a toggle.
			if(count==0)
			{
				PlayerAnimator.SetTrigger("Kick");
				count=1;
				print(count);
			}
			else
			{
				PlayerAnimator.SetTrigger("Punch");
				count=0;
				print (count);
			}
		}
		#endregion
		#region FireParticle

		if(HasFire)
		{
			// HasFire spawns the fireball in an empty right hand; a hand that already has a child
			// loses its FireBall(Clone) instead.
			if(RightHand.transform.childCount==0)
			{
				Temp=Instantiate(FireParticle,RightHand.transform.position,RightHand.transform.rotation);
				Temp.transform.parent=RightHand.transform;
			}
			else if(RightHand.transform.childCount>0)
			{
				print("DestroyChild"+RightHand.transform.GetChild(0));
				if(RightHand.transform.FindChild("FireBall(Clone)"))
				{
					Destroy(RightHand.transform.FindChild("FireBall(Clone)").gameObject);
				}
			}

			HasFire=false;
		}
		// On release the ball gets a trigger collider and a gravity-free rigidbody so it can
		// register hits while flying.
		if(IsFire)
		{
			if(Temp)
			{
				CapsuleCollider Collider=Temp.AddComponent<CapsuleCollider>();
				Collider.isTrigger=true;
				Temp.GetComponent<CapsuleCollider>().radius=0.22f;
				Temp.GetComponent<CapsuleCollider>().height=0.22f;
				Rigidbody FireRigidbody=Temp.AddComponent<Rigidbody>();
				FireRigidbody.useGravity=false;
			}
			IsFire=false;

		}
		// While FireGhola is set, the ball is unparented and moved up to 1 unit per frame toward
		// the last raycast point, for 2.5 seconds.
		if(FireGhola)
		{
   			if(Temp)
			{
				Temp.transform.parent=null;
				Temp.transform.position=Vector3.MoveTowards(Temp.transform.position, Hit.point, 1);
			}
		}
		if(buttoncheck)
		{			
			// While charging, a ray from the screen centre picks the target Hit for the fireball.
			Ray mouseRay = Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f,0));
			Debug.DrawRay(mouseRay.origin,mouseRay.direction*10000,Color.red);
			if(Physics.Raycast(mouseRay,out Hit,10000))
			{
			}
			timer+=Time.deltaTime;

			// In the tutorial, once the charge passes 1.5 seconds the player is told to release
			// the button.
			if(PlayerPrefs.GetInt("MainButtonsTaturial")==1)
			{
				if(timer>1.5f)
				{
					GameManager.oncetext=false;
					TautrialText.text="Now You Release The Button To  release Fire";
				}

			}

		}
		#endregion
	}

	#endregion
	#region AnimationEvents
	public void ActionFnc()
	{
		PlayerAttack=true;
	}
	/// <summary>
	/// Charging needs more than 50 stamina; it starts the charge timer through buttoncheck.
	/// </summary>
	public void HasFirCeFnc()
	{
		if(PlayerStamna>50)
		{
			HasFire=true;
			PlayerAnimator.SetBool("Attack",true);
			PlayerAnimator.SetBool("NotAttack",false);
			HitAudioSource.PlayOneShot(FireMake,1);
			buttoncheck=true;
		}
	}
	public void IsFireFnc()
	{
		if(PlayerStamna>50)
		{
			// A release before 1.5 seconds of charge cancels it: the ball is destroyed and the
			// Attack bool is cleared without any stamina cost.
			if(timer>=1.5f)
			{
				HitAudioSource.Stop();
				HitAudioSource.PlayOneShot(FireRelease);
				PlayerAnimator.SetBool("Attack",false);
				PlayerStamnaReduce=true;
				buttoncheck=false;
				timer=0;

				if(PlayerPrefs.GetInt("MainButtonsTaturial")==1)
				{
					EmptyHand=true;
				}
			
			}
			else 
			{

				if(PlayerPrefs.GetInt("MainButtonsTaturial")==1)
				{
					TautrialText.text="You Should Long Press Until Fire is Complete";
				}


				if(Temp)
				{
					Destroy(Temp.gameObject);
				}
				HitAudioSource.Stop();
				PlayerAnimator.SetBool("Attack",false);
				PlayerAnimator.SetBool("NotAttack",true);

				buttoncheck=false;
				timer=0;

			}
		}
	}
	/// <summary>
	/// Releases the ball and schedules FireFalseFnc to stop the homing after 2.5 seconds.
	/// </summary>
	public void FireThrowFnc()
	{
		IsFire=true;
		FireGhola=true;
		ParticleCollision.FireballDestroy=true;
		Invoke ("FireFalseFnc",2.5f);
	}
	public void FireFalseFnc()
	{
		FireGhola=false;
	}
	public void BatStrike()
	{
		IsBatStrike=true;
		if(IsBatSound)
		{
			HitAudioSource.PlayOneShot(BatClip);
			IsBatSound=false;
		}
	}
	#region StamnaFunction
	/// <summary>
	/// Stamina refill only starts below 100 and also stops any drain still in progress.
	/// </summary>
	public void StamnaFncPointerDown()
	{
		if(PlayerStamna<100)
		{
			PlayerAnimator.SetBool("stamna",true);
			PlayerStamnaReduce=false;
			IsStamna=true;
			Particle.SetActive(true);
			HitAudioSource.PlayOneShot(Stamna);
		}
	}
	public void StamnaFncPointerUp()
	{
		HitAudioSource.Stop();
		PlayerAnimator.SetBool("stamna",false);
		IsStamna=false;
		Particle.SetActive(false);
	}
	#endregion
	public void batstrikecomplete()
	{
		IsBatStrike=false;
		IsBatSound=true;
	}
	void JumpCheckFnc()
	{
		IsJumpMark=true;
	}

	public void SoundEffectOffFnc()
	{
		IsKickSound=true;
		IsPunchSound=true;
	}
	public void HitSoundPlay()
	{
		audiocheck=true;
	}

	public void PunchComplete()
	{
		IsPunch=false;
		IsPunchSound=true;
		PlayerAttack=false;
	}
	public void KickComplete()
	{
		IsKick=false;
		IsKickSound=true;
		PlayerAttack=false;

	}
	public void Throwcomplete()
	{
		PlayerAnimator.SetBool("PickUp",false);
		ObjectThrow=true;
	}
	/// <summary>
	/// Animation event; tempenemy must be set, and only objects with CarStop get CarPick.
	/// </summary>
	public void pickupobjectThrowFnc()      // called in player animation end of PickUp Throw Or PickUp 
	{
		ObjectMove=true;
		CameraPosition=true;
		if(tempenemy.GetComponent<CarStop>())
		{
			tempenemy.GetComponent<CarStop>().CarPick=true;	// As its used by Multiple Object So Chceck Component
		}

	}
	public void PickUpObject()                      
	{
		PlayerAnimator.SetBool("PickUp",true);
	}
	public void OnDrawGizmos()
	{
	}
	#endregion

	#region GotHitFnc
	/// <summary>
	/// HitCheck gives 2 seconds of invulnerability after a hit, and fire animations are not
	/// interrupted; the hit sound is limited to once every 2 seconds on its own.
	/// </summary>
	public void gotHit()
	{
		if (HitCheck) {
			if (!(PlayerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("HasFire"))) {
				if (!(PlayerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("AttackFire"))) {
					PlayerAnimator.SetTrigger ("Hit");
					IsHit = true;
					HitCheck = false;
					Invoke ("HitcheckFnc", 2f);				
				}
			}
		}
			if (audiocheck) 
			{
				HitAudioSource.PlayOneShot (HitSound);
				audiocheck = false;
				Invoke ("HitSoundPlay", 2f);
			}
		}
	#endregion
	public void HitcheckFnc()
	{
		HitCheck=true;
	}
	public void CameraPosFnc()
	{
		CameraPosition=false;
	}
	bool HitCheck=true;
	RaycastHit Hit;
	public vThirdPersonController cc;
	#region BatSwitch
	/// <summary>
	/// Toggles the bat, showing the punch button when the bat is hidden and the bat button when it
	/// is shown.
	/// </summary>
	public void BatSwitchFnc()
	{
		if(Bat.activeInHierarchy)
		{
			Bat.SetActive(false);
			PunchButton.SetActive(true);
			BatButton.SetActive(false);
		}
		else
		{
			Bat.SetActive(true);
			PunchButton.SetActive(false);
			BatButton.SetActive(true);
		}

	}
	#endregion
	#endregion
}
