/*
 * Sets up a level scene and watches for its completion. Start applies the stored sound and music
 * settings, then uses MainMenuGui.LevelNo to activate one level root, place the player at its
 * spawn point, and set the objective text, enemy count and GameManager timer. Update checks that
 * level's goal each frame, mostly by comparing the shared TotalCash counter with a fixed target.
 * On success it sets GameManager's game-over flags, stores the next level as unlocked and may open
 * a rate-us panel. Background music stays off until OkButonfnc runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour {

	public GameObject L1,L2,L3,L4,L5,L6,L7,L8,L9,L10;
	public GameObject MusicOn,MusicOff,SoundOn,SoundOff,bat,Tutrialpanel,Ok,batposition,arrowimage;
	public Transform P1Point,P2Point,P3Point,P4Point,P5Point,P6Point,P7Point,P8Point,P9Point,P10Point;
	public GameObject player;
	public Text LevelDescriptionText,TutrialText;
	private GameManager gameManager;
	/// <summary>
	/// Static, so these values outlive a scene load; Start resets TotalCash and GameEnd for each
	/// new level.
	/// </summary>
	public  static int TotalEnemies,TotalCash;
	private AudioSource BGAudioSource;
	private bool once,oncebat;

	public int Stagenum,Levelnum;

	public GameObject RateUSPanl;
	/// <summary>
	/// Limits the rate-us panel to one scheduled opening per scene load, even though Update sees
	/// the completed goal again on every later frame.
	/// </summary>
	bool oncerate;
	// Use this for initialization
	public static bool GameEnd,StickPick;
	void Start () 
	{
		GameEnd=false;
		oncebat=true;
		oncerate=true;
		once=true;
		gameManager=GetComponent<GameManager>();
		BGAudioSource=GameObject.FindGameObjectWithTag("AudioSource").GetComponent<AudioSource>();
		// The music source stays disabled until OkButonfnc enables it.
		BGAudioSource.enabled=false;
		// With this set, AudioListener.volume, which holds the sound-effects setting, does not
		// scale the music.
		BGAudioSource.ignoreListenerVolume=true;
		// Music starts at half the stored level, while the music buttons later apply the stored
		// value at full strength.
		BGAudioSource.volume=PlayerPrefs.GetFloat("Music")/2;
		TotalCash=0;
		AudioListener.volume=PlayerPrefs.GetFloat("Sound");
		// When music is on, the MusicOff object is the one shown, and the reverse when it is off.
		// The sound objects below follow the same pattern.
		if(PlayerPrefs.GetFloat("Music")>0)
		{
			MusicOn.SetActive(false);
			MusicOff.SetActive(true);
		}
		else
		{
			MusicOn.SetActive(true);
			MusicOff.SetActive(false);
		}
		if(PlayerPrefs.GetFloat("Sound")>0)
		{
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
		else
		{
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
	// A LevelNo outside 1 to 10 activates no level root and leaves the player where the scene
	// placed it.
	if(MainMenuGui.LevelNo==1)
	{

		L1.SetActive(true);
		player.transform.position=P1Point.position;
		LevelDescriptionText.text="Go to Location, Show in Map With Given ability";
		TotalEnemies=3;
		gameManager.Timer=300;

	}else if(MainMenuGui.LevelNo==2)
	{
			L2.SetActive(true);
		player.transform.position=P2Point.position;
		LevelDescriptionText.text="Kill 2 Dinosaurs With Given Ability";
		TotalEnemies=6;
		gameManager.Timer=300;
	}else if(MainMenuGui.LevelNo==3)
	{
			L3.SetActive(true);
			LevelDescriptionText.text="Destroy 3 Trees with special Given ability";
		player.transform.position=P3Point.position;
		TotalEnemies=6;
		gameManager.Timer=300;
	}else if(MainMenuGui.LevelNo==4)
	{
			L4.SetActive(true);
			LevelDescriptionText.text="Kill 3 Spiders.";
		player.transform.position=P4Point.position;
		TotalEnemies=9;
		gameManager.Timer=300;
	}else if(MainMenuGui.LevelNo==5)
	{
		L5.SetActive(true);
		LevelDescriptionText.text="Kill 2 Dinosaurs and 3 Spiders .";
		player.transform.position=P5Point.position;
		TotalEnemies=6;
		gameManager.Timer=300;
	}else if(MainMenuGui.LevelNo==6)
	{
		L6.SetActive(true);
		LevelDescriptionText.text="Fight with other Hunter in jungle.";
		player.transform.position=P6Point.position;
		TotalEnemies=5;
		gameManager.Timer=500;
	}else if(MainMenuGui.LevelNo==7)
	{
			L7.SetActive(true);
			LevelDescriptionText.text="Kill 1 Dinosaur, 2 spiders and Destroy 3 Trees.";
		player.transform.position=P7Point.position;
		TotalEnemies=6;
		gameManager.Timer=500;
	}else if(MainMenuGui.LevelNo==8)
	{
			L8.SetActive(true);
			LevelDescriptionText.text="Fight with 2 Hunters.";
		player.transform.position=P8Point.position;
		TotalEnemies=6;
		gameManager.Timer=500;
	}
	// This chain starts with its own if, apart from levels 1 to 8, but it matches the same way
	// since only one LevelNo value can hold.
	if(MainMenuGui.LevelNo==9)
	{
		L9.SetActive(true);
		LevelDescriptionText.text="Fight with 2 hunters,Kill 2 Dinosaur and 3 spiders";
		player.transform.position=P9Point.position;
		TotalEnemies=6;
		gameManager.Timer=500;
	}else if(MainMenuGui.LevelNo==10)
	{
		L10.SetActive(true);
		LevelDescriptionText.text="Fight with 2 hunters, Kill 2 Dinosaur and 3 spiders,Destroy 3 Trees";
		player.transform.position=P10Point.position;
		TotalEnemies=7;
		gameManager.Timer=500;
	}
	}
	public void SoundOnButtonFnc()
	{
		PlayerPrefs.SetFloat("Sound",1);
		AudioListener.volume=PlayerPrefs.GetFloat("Sound");
	}
	public void SoundOffButtonFnc()
	{
		PlayerPrefs.SetFloat("Sound",0);
		AudioListener.volume=PlayerPrefs.GetFloat("Sound");
	}
	public void MusicOnButtonFnc()
	{
		PlayerPrefs.SetFloat("Music",1f);
		BGAudioSource.volume=PlayerPrefs.GetFloat("Music");
	}
	public void MusicOffButtonFnc()
	{
		PlayerPrefs.SetFloat("Music",0f);
		BGAudioSource.volume=PlayerPrefs.GetFloat("Music");
	}

	public void ActivePanel()
	{
	}
	// Update is called once per frame
	void Update () 
	{
		// A completed goal keeps matching, so these flags are set again on every frame afterwards.
		if(MainMenuGui.LevelNo==1)
		{
			if(L1Complete.Level1Complete)
			{
				GameManager.GameOver=true;
				GameManager.MissionCompleteCount=100;
				// The unlock only moves forward. For example, playing level 3 with a stored
				// LevelNo of 7 fails 7 <= 3, so 7 is kept.
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",2);
					}
			}
		}else if(MainMenuGui.LevelNo==2)
		{
			// The goal is met only when TotalCash equals the target exactly; a total that skips
			// past 60 never matches.
			if(TotalCash==60)
			{
				GameManager.GameOver=true;
				GameManager.MissionCompleteCount=100;
				// The rate-us check runs only on levels 2, 4, 6, 8 and 10, and only until RateUS
				// is stored as 1. It also waits for GameManager.LevelPassedPanlOn.
				if(PlayerPrefs.GetInt("RateUS")==0 && GameManager.LevelPassedPanlOn && oncerate)
				{
					Invoke("RateUSFnc",0.3f);
					oncerate=false;
				}
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",3);
				}
			}
		}else if(MainMenuGui.LevelNo==3)
		{
			if(TotalCash==90)
			{
				GameManager.GameOver=true;
				GameManager.MissionCompleteCount=100;
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",4);
				}
			}
		}else if(MainMenuGui.LevelNo==4)
		{
			if(TotalCash==90)
			{
				GameManager.GameOver=true;
				GameManager.MissionCompleteCount=100;
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",5);
				}
				if(PlayerPrefs.GetInt("RateUS")==0 && GameManager.LevelPassedPanlOn && oncerate)
				{
					Invoke("RateUSFnc",0.3f);
					oncerate=false;
				}
			}
		}else if(MainMenuGui.LevelNo==5)
		{
			if(TotalCash==150)
			{
				GameManager.GameOver=true;
				GameManager.MissionCompleteCount=100;
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",6);
				}
			}
		}else if(MainMenuGui.LevelNo==6)
		{
			if(TotalCash==30)
			{
				GameManager.GameOver=true;
				GameManager.MissionCompleteCount=100;

				if(PlayerPrefs.GetInt("RateUS")==0 && GameManager.LevelPassedPanlOn && oncerate)
				{
					Invoke("RateUSFnc",0.3f);
					oncerate=false;
				}
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",7);
					}
			}
		}else if(MainMenuGui.LevelNo==7)
		{
				if(TotalCash==180)
			{
				GameManager.GameOver=true;
				GameManager.MissionCompleteCount=100;
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",8);
					}
			}
		}else if(MainMenuGui.LevelNo==8)
		{
			if(TotalCash==60)
			{
				GameManager.GameOver=true;
				GameManager.MissionCompleteCount=100;
				if(PlayerPrefs.GetInt("RateUS")==0 && GameManager.LevelPassedPanlOn && oncerate)
				{
					Invoke("RateUSFnc",0.3f);
					oncerate=false;
				}
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",9);
		}
			}

		}else if(MainMenuGui.LevelNo==9)
		{
				if(TotalCash==210)
				{
					GameManager.GameOver=true;
					GameManager.MissionCompleteCount=100;
				if(PlayerPrefs.GetInt("LevelNo")<=MainMenuGui.LevelNo){
				PlayerPrefs.SetInt("LevelNo",10);
				}
				}
		}else if(MainMenuGui.LevelNo==10)
		{
				// Level 10 stores no further LevelNo unlock.
				if(TotalCash==300)
				{
					GameManager.GameOver=true;
					GameManager.MissionCompleteCount=100;
				if(PlayerPrefs.GetInt("RateUS")==0 && GameManager.LevelPassedPanlOn && oncerate)
				{
					Invoke("RateUSFnc",0.3f);
					oncerate=false;
				}
			}
		}
	}
	public void OkButonfnc()
	{
		BGAudioSource.enabled=true;
	}
	/// <summary>
	/// Called through Invoke 0.3 seconds after completion, so the panel opens a moment later.
	/// </summary>
	void RateUSFnc()
	{
		RateUSPanl.SetActive(true);
	}
	public void NowButtonFnc()
	{
		// Storing 1 stops the rate-us panel from being scheduled in later levels. RateUSLink opens
		// the same page without storing this.
		PlayerPrefs.SetInt("RateUS",1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}
	public void RateUSLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}
}
